/*
 * Looks up the newest stored patient details for a patient ID in a sample database. A single
 * instance, reached through Instance, builds its query text once at construction. Initialize must
 * then set the connection string before queries can reach the database, and Uninitialize clears
 * it. Each query reads the first row of the result into a PatientInfo. Non-critical errors are
 * logged and returned as a null result, and any call slower than the threshold is logged.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class PatientQuerier : IPatientQuerier
    {
        private string connectionString = string.Empty;
        /// <summary>
        /// Queries taking longer than this many milliseconds are logged; for example, 1500 ms is
        /// logged and 800 ms is not.
        /// </summary>
        private int longOptTimeThreshold = 1000; //ms
        /// <summary>
        /// Filled once by the private constructor and not changed afterwards.
        /// </summary>
        private string queryPatientInfoSql = string.Empty;

        internal string ConnectionString
        {
            get
            {
                lock (this)
                {
                    return this.connectionString;
                }
            }
        }

        /// <summary>
        /// A null or empty dbpath and a null password throw; an empty password is allowed.
        /// </summary>
        public bool Initialize(string dbpath, string password)
        {
            if (string.IsNullOrEmpty(dbpath))
            {
                throw new ArgumentNullException("dbpath");
            }

            if (null == password)
            {
                throw new ArgumentNullException("password");
            }

            bool isAlreadyInitialized = false;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // A non-empty connection string means a previous Initialize succeeded. A
                    // second call returns false and keeps the first settings until Uninitialize
                    // clears them.
                    isAlreadyInitialized = !string.IsNullOrEmpty(this.connectionString);
                    if (isAlreadyInitialized)
                    {
                        return false;
                    }

                    this.connectionString = this.GenerateConnectionString(dbpath, password);
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // Runs on every exit and logs dbpath and both flags, never the password.
                GenericLogger<TraceLogger>.RecordInfo("PatientQuerier.Initialize:finished, dbpath is {0}, isAlreadyInitialized is {1}, isSuccess is {2}.", dbpath, isAlreadyInitialized, isSuccess);
            }
        }

        public void Uninitialize()
        {
            bool isInitialized = false;
            try
            {
                lock (this)
                {
                    isInitialized = !string.IsNullOrEmpty(this.connectionString);
                    // Clearing the string lets a later Initialize succeed again.
                    this.connectionString = string.Empty;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("PatientQuerier.Uninitialize:finished, isInitialized is {0}.", isInitialized);
            }
        }

        /// <summary>
        /// Returns null for a null or empty ID, for no matching row, and for any non-critical
        /// exception; otherwise returns a PatientInfo filled from the newest row.
        /// </summary>
        public PatientInfo QueryLatestPatientInfoByPatientID(string patientID)
        {
            if (string.IsNullOrEmpty(patientID))
            {
                return null;
            }

            PatientInfo info = new PatientInfo();
            Stopwatch sw = new Stopwatch();
            DataTable table = null;
            try
            {
                sw.Start();

                // The ID goes in as the @PatientID parameter rather than being placed in the SQL
                // text.
                table = DBOptService.SingleFind(
                    this.connectionString,
                    this.queryPatientInfoSql,
                    new DbParameter[] { DataAccess.CreateParameter("@PatientID", DbType.String, patientID) });

                if ((null == table) || (table.Rows.Count <= 0))
                {
                    return null;
                }

                // The query limits the result to one row, the newest by CreateTime, so row 0 is
                // the only candidate.
                DataRow row = table.Rows[0];
                // These columns are cast directly; a DBNull in any of them makes the cast throw,
                // and the catch below turns that into a null result.
                info.PatientType = (string)row["PatientType"];
                info.PatientName = (string)row["PatientName"];
                info.PatientLastName = (string)row["PatientLastName"];
                info.Gender = (string)row["Gender"];
                // Birthday and Age may be DBNull, in which case they map to null instead of
                // throwing.
                info.Birthday = (row["Birthday"] == DBNull.Value) ? null : (DateTime?)row["Birthday"];
                info.Age = (row["Age"] == DBNull.Value) ? null : (double?)row["Age"];
                // AgeType is stored as an integer and cast to the enum without a range check.
                info.AgeType = (AgeType)(int)row["AgeType"];
                info.ChargeType = (string)row["ChargeType"];
                info.Department = (string)row["Department"];
                info.PatientArea = (string)row["PatientArea"];
                info.BedNo = (string)row["BedNo"];
                info.AnimalSpecies = (string)row["AnimalSpecies"];
                info.AnimalType = (string)row["AnimalType"];
                info.OwnerName = (string)row["OwnerName"];

                return info;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions, as judged by ExceptionHelper, are rethrown after logging;
                // all others give null.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so slow failed
                // queries are logged too.
                sw.Stop();
                if (sw.ElapsedMilliseconds > longOptTimeThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("PatientQuerier.QueryLatestPatientInfoByPatientID: sw is {0}ms, patientID is {1}", sw.ElapsedMilliseconds, patientID);
                }
            }
        }

        private string GenerateConnectionString(string dbpath, string password)
        {
            return DataAccess.CreateConnStr(dbpath, password, true, SynchronizationModes.Full);
        }

        /// <summary>
        /// Builds a query that selects fourteen patient columns from Sample for one PatientID,
        /// orders by CreateTime newest first and limits the result to one row. The column order
        /// here does not matter because rows are read by name.
        /// </summary>
        private string GenerateQueryPatientInfoByPatientIDSql()
        {
            string[] columns =
            {
                "PatientType",
                "PatientName",
                "PatientLastName",
                "Gender",
                "Birthday",
                "Age",
                "AgeType",
                "ChargeType",
                "Department",
                "PatientArea",
                "AnimalType",
                "AnimalSpecies",
                "OwnerName",
                "BedNo"
            };

            string select = "SELECT " + string.Join(",", columns);
            string sql = select + " FROM Sample WHERE (PatientID == @PatientID) ORDER BY CreateTime DESC Limit 1";

            return sql;
        }

        /// <summary>
        /// Private, so the static instance below is the only one; it prepares the query text before
        /// any call.
        /// </summary>
        private PatientQuerier()
        {
            queryPatientInfoSql = this.GenerateQueryPatientInfoByPatientIDSql();
        }

        private static PatientQuerier instance = new PatientQuerier();

        public static IPatientQuerier Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
