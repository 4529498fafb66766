using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// Stores HCP records in table HCP and their requests in HCPRequests, holding loaded HCPs in an
    /// LRU cache.
    /// </summary>
    internal class HCPRepository : ARBaseRepository<IHCP, DiffBase>, IHCPRepository
    {
        #region member variables

        /// <summary>
        /// the types of different subclasses of HCPRequestBase
        /// the id is the index of requestFuncs
        /// </summary>
        private enum RequestType
        {
            /// <summary>
            /// -1
            /// </summary>
            Invalid = -1,

            /// <summary>
            /// 0
            /// </summary>
            PostQcResult = 0
        }

        /// <summary>
        /// the function of filling the update parameters of different subclass of HCPRequestBase
        /// </summary>
        /// <param name="request">the request that will be filled</param>
        /// <param name="parameters">the parameters that we will fill</param>
        private delegate void FillRequestUpdateParamFunc(HCPRequestBase request, Dictionary<string, DbParameter> parameters);

        /// <summary>
        /// the function which can transfer different rows into different requests
        /// </summary>
        /// <param name="row">the row which will be transfered</param>
        /// <returns>the request transfered from the row</returns>
        private delegate HCPRequestBase ToRequestFunc(DataRow row);

        /// <summary>
        /// Keyed by the exact runtime type of the request. Only HCPPostQCResultRequest is
        /// registered, so adding any other request type throws KeyNotFoundException inside
        /// AddRequest. That request is then logged and reported as false unless the exception is
        /// critical.
        /// </summary>
        private Dictionary<Type, FillRequestUpdateParamFunc> requestUpdateFuncs;
        /// <summary>
        /// One row-to-request converter per RequestType.
        /// </summary>
        private readonly Dictionary<RequestType, ToRequestFunc> torequestFuncs;

        private readonly string classFullName = "Quavito.Hematology.CoreDomains.HCP";
        private readonly string tableName = "HCP";
        private readonly string identifierColumn = "Identifier";
        private readonly string requestsTableName = "HCPRequests";
        private readonly string requestHCPKeyColumnName = "HCPKey";
        private readonly string requestIdentifierColumnName = "Identifier";
        private readonly string requestResultMajorIdentiferColumnName = "ResultMajorIdentifier";
        private readonly string requestResultMinorIdentiferColumnName = "ResultMinorIdentifier";
        private readonly string requestQcTypeColumnName = "QcType";
        private readonly string requestCountChnannelColumnName = "CountChannel";
        private readonly Dictionary<Type, RequestType> requestTypes =
            CollectionAdditory.CreateDictionary<Type, RequestType>(
                typeof(HCPPostQCResultRequest), RequestType.PostQcResult);

        #endregion

        /// <summary>
        /// Constructor of HCPRepository
        /// </summary>
        /// <param name="cacheSize">the cachesize of LRU cache, which contains the hcps</param>
        /// <param name="conStr">database connection string</param>
        /// <param name="dataPath">the file path for .dat file</param>
        public HCPRepository(int cacheSize, string conStr, string dataPath) : base(conStr, dataPath)
        {
            // The same value is passed for both LruCache arguments.
            this.BufferPool = new LruCache(cacheSize, cacheSize);

            this.requestUpdateFuncs = CollectionAdditory.CreateDictionary<Type, FillRequestUpdateParamFunc>(
                typeof(HCPPostQCResultRequest), new FillRequestUpdateParamFunc(this.FillPostQCResultRequestUpdateParam));

            this.torequestFuncs = CollectionAdditory.CreateDictionary<RequestType, ToRequestFunc>(
                RequestType.PostQcResult, new ToRequestFunc(this.ToPostQCResultRequest));
        }

        #region IHCPRepository members

        /// <summary>
        /// query all HCPs from database
        /// </summary>
        /// <returns>all hcps from database</returns>
        public IHCP[] QueryAll()
        {
            // get start time
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // the hcp list which wills be queried
            List<HCP> list = new List<HCP>();

            // Only identifiers are read here, and each HCP is then taken through the cache. Ids
            // not cached cost one GetHCP query each. A non-critical failure returns the HCPs
            // collected so far.
            try
            {
                // get the main field
                DBFieldInfo fieldInfo = this.GetMainField();

                // compose sentence for query the identifier column
                QuerySentence sentence = new QuerySentence(this.identifierColumn, fieldInfo.Table);

                // query the identifier rows
                DataTable identifierRows = DBOptService.SingleFind(this.ConStr, sentence, (DbParameter[])null);

                // if identifier rows is not null
                if (identifierRows != null)
                {
                    // process the identifier column rows
                    foreach (DataRow row in identifierRows.Rows)
                    {
                        // get the hcp
                        HCP hcp = (HCP)this.BufferPool.GetObject(row[this.identifierColumn], this.GetHCP);

                        // if not null
                        if (hcp != null)
                        {
                            // add the hcp to the list
                            list.Add(hcp);
                        }
                    }
                }

                // return
                return list.ToArray();
            }
            catch (Exception ex)
            {
                // record exception log
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                // if the exception is critical
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // return
                return list.ToArray();
            }
            finally
            {
                // stop sw
                sw.Stop();

                // record trace log
                if (sw.ElapsedMilliseconds >= LongOptTimeThreshold)
                {
                    // A trace entry is written only when the call took 2000 ms or more.
                    GenericLogger<TraceLogger>.RecordInfo("HCPRepository.QueryAll : sw = {0}, list.Count = {1}", sw.ElapsedMilliseconds, list.Count);
                }
            }
        }

        /// <summary>
        /// add the request to database
        /// </summary>
        /// <param name="hcp">the hcp which the request will be added to</param>
        /// <param name="request">the request which will be added</param>
        /// <returns>is adding the request  to the database successful</returns>
        public bool AddRequest(IHCP hcp, HCPRequestBase request)
        {
            // check the arguments
            if (hcp == null)
            {
                throw new ArgumentNullException("hcp");
            }
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // get start time
            Stopwatch sw = new Stopwatch();

            // the handle
            DBOptHandle handle = null;

            // the return value
            bool res = false;

            // the value for the operation
            bool isSuccess = false;

            // handle is still null if BeginOperating itself throws, and it is passed to
            // ProcessException in that state.
            try
            {
                // start sw
                sw.Start();

                // create db handle
                handle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, this.ConStr);

                // add request
                res = this.AddRequest(handle, (HCP)hcp, request);

                // finish oper
                DBOptService.FinishOperated(handle);

                // operation successful
                isSuccess = res;

                // return
                return isSuccess;
            }
            catch (Exception ex)
            {
                // record exception log
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                // process the exception
                DBOptService.ProcessException(handle);

                // if exception is critical
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                // stop sw
                sw.Stop();

                // if fail or sw is too long record trace log
                bool isLong = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                // Written for every failure and for successful calls of 2000 ms or more.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess || isLong,
                    "HCPRepository.AddRequest:fail or unexpected, hcp is {0}, request is {1}, sw is {2}, handle is {3}, addRequestRes is {4}, isSuccess is {5}.",
                    hcp, request, sw.ElapsedMilliseconds, handle, res, isSuccess);
            }
        }

        /// <summary>
        /// delete the request from the database
        /// </summary>
        /// <param name="hcp">the hcp which the request will be deleted from</param>
        /// <param name="request">the request which will be deleted</param>
        /// <returns>is deleting the request from the database successful</returns>
        public bool DeleteRequest(IHCP hcp, HCPRequestBase request)
        {
            // check the arguments
            if (hcp == null)
            {
                throw new ArgumentNullException("hcp");
            }
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // get start time
            Stopwatch sw = new Stopwatch();

            // the operation result value
            bool res = false;

            // the value for the operation
            bool isSuccess = false;

            // The delete matches both HCPKey and request Identifier, so only this HCP's request
            // with that identifier is removed. It runs on its own connection, without a handle.
            try
            {
                // start sw
                sw.Start();

                // compose query sentece
                QuerySentence sentence = new QuerySentence();

                // delete the request
                res = DBOptService.SingleDelete(
                    this.ConStr,
                    sentence,
                    this.requestsTableName,
                    sentence.AddCondition(
                        LogicOptType.And,
                        DBCompareOpt.Equal,
                        new DBFieldInfo { Column = this.requestHCPKeyColumnName, DataType = DbType.String, Table = this.requestsTableName },
                        hcp.Identifier),
                    sentence.AddCondition(
                        LogicOptType.And,
                        DBCompareOpt.Equal,
                        new DBFieldInfo { Column = this.requestIdentifierColumnName, DataType = DbType.String, Table = this.requestsTableName },
                        request.Identifier));

                // operation successful
                isSuccess = res;

                // return
                return isSuccess;
            }
            catch (Exception ex)
            {
                // record exception log
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                // if exception is critical
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                // stop sw
                sw.Stop();

                // if fail or sw is too long record trace log
                bool isLong = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess || isLong,
                    "HCPRepository.DeleteRequest:fail or unexpected, hcp is {0}, request is {1}, sw is {2}, deleteRes is {3}, isSuccess is {4}.",
                    hcp, request, sw.ElapsedMilliseconds, res, isSuccess);
            }
        }

        /// <summary>
        /// update the hcp to the database
        /// </summary>
        /// <param name="hcp">the hcp which will be updated</param>
        /// <returns>is updating the hcp to the database successful</returns>
        public bool Update(IHCP hcp)
        {
            return this.UpdateSerial(hcp);
        }

        #endregion

        #region private funcs

        /// <summary>
        /// get the hcp from database by the identifier
        /// </summary>
        /// <param name="id">the identifier which is the key for clinical database table [HCP]</param>
        /// <returns>the hcp gotten from the database</returns>
        private IHCP GetHCP(object id)
        {
            // get start time
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // hcp which wll be get
            HCP hcp = null;

            // the value for the operation
            bool isSuccess = false;

            // id must be a string, because it is cast with (string) below. Exactly one matching
            // row is required; zero or several rows give null, which QueryAll skips.
            try
            {
                // the db field info of main table
                DBFieldInfo info = this.GetMainField();

                // the query sentece to query the hcp
                QuerySentence sentence = new QuerySentence("*", info.Table);

                // the parameter for the sentece
                DbParameter[] pmss = new DbParameter[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, info, id.ToString()) };

                // query the main table
                DataTable dtHCP = DBOptService.SingleFind(this.ConStr, sentence, pmss);

                // if dt is not null and rows count == 1
                if ((dtHCP != null) && (1 == dtHCP.Rows.Count))
                {
                    // create hcp via the string id
                    hcp = new HCP((string)id, Path.Combine(RepositoryFactory.DatPath, "MQIFILE"));

                    // setting the hcp's values
                    OrmMapService.SetObjectValues(typeof(HCP), this.classFullName, hcp, dtHCP.Rows[0]);
                }

                // operation successful
                isSuccess = null != hcp;

                // return hcp
                return hcp;
            }
            catch (Exception ex)
            {
                // record exception log
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                // if exception is critical
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // return
                return hcp;
            }
            finally
            {
                // stop sw
                sw.Stop();

                // if fail or sw is too long record trace log
                bool isLong = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess || isLong,
                    "HCPRepository.GetHCP:fail or unexpected id is {0}, sw is {1}, hcp is {2}, isSuccess is {3}.",
                    id, sw.ElapsedMilliseconds, hcp, isSuccess);
            }
        }

        /// <summary>
        /// get the main field of the hcp
        /// </summary>
        /// <returns>the main field of the hcp</returns>
        private DBFieldInfo GetMainField()
        {
            return new DBFieldInfo()
            {
                Column = this.identifierColumn,
                DataType = DbType.String,
                Table = this.tableName
            };
        }

        /// <summary>
        /// fill the update paramter of the PostQCResultRequest
        /// </summary>
        /// <param name="request">the request</param>
        /// <param name="parameters">the parameters which will be filled</param>
        private void FillPostQCResultRequestUpdateParam(HCPRequestBase request, Dictionary<string, DbParameter> parameters)
        {
            // Only reached through requestUpdateFuncs, which maps this method to
            // HCPPostQCResultRequest alone.
            HCPPostQCResultRequest castedRequest = request as HCPPostQCResultRequest;
            // Keys are column names and parameter names are "@" plus the column. Dictionary.Add
            // throws on a duplicate key, so a fill function must not add HCPKey or Identifier
            // again.
            parameters.Add(this.requestResultMajorIdentiferColumnName,
                DataAccess.CreateParameter(@"@" + this.requestResultMajorIdentiferColumnName, DbType.String, castedRequest.ResultMajorIdentifier));
            parameters.Add(this.requestResultMinorIdentiferColumnName,
                DataAccess.CreateParameter(@"@" + this.requestResultMinorIdentiferColumnName, DbType.String, castedRequest.ResultMinorIdentifier));
            // Enum values are stored as Int32.
            parameters.Add(this.requestQcTypeColumnName,
                DataAccess.CreateParameter(@"@" + this.requestQcTypeColumnName, DbType.Int32, (int)castedRequest.QCType));
            parameters.Add(this.requestCountChnannelColumnName,
                DataAccess.CreateParameter(@"@" + this.requestCountChnannelColumnName, DbType.Int32, (int)castedRequest.Channel));
        }

        /// <summary>
        /// convert the datarow to the PostQCResultRequest
        /// </summary>
        /// <param name="row">the row in database</param>
        /// <returns>the request object</returns>
        private HCPRequestBase ToPostQCResultRequest(DataRow row)
        {
            // Each (int) unboxing needs the cell to hold a boxed Int32; any other numeric type or
            // DBNull throws InvalidCastException. The string columns must not be DBNull either.
            return new HCPPostQCResultRequest(
                (string)row[this.requestIdentifierColumnName],
                (string)row[this.requestResultMajorIdentiferColumnName],
                (string)row[this.requestResultMinorIdentiferColumnName],
                (QCType)(int)(row[this.requestQcTypeColumnName]),
                (CountChannelType)(int)(row[this.requestCountChnannelColumnName]));
        }

        /// <summary>
        /// add the request to the database
        /// </summary>
        /// <param name="handle">the handle of the operation</param>
        /// <param name="hcp">the HCP which will add the request to</param>
        /// <param name="request">the request which will be added</param>
        /// <returns>is adding the request  to the database successful</returns>
        private bool AddRequest(DBOptHandle handle, HCP hcp, HCPRequestBase request)
        {
            bool value = false, isSuccess = false;
            try
            {
                // get the type of the request
                Type requestType = request.GetType();

                // get the insert paramters for the request
                Dictionary<string, DbParameter> parameters = new Dictionary<string, DbParameter>();
                parameters.Add(this.requestHCPKeyColumnName,
                    DataAccess.CreateParameter(@"@" + this.requestHCPKeyColumnName, DbType.String, hcp.Identifier));
                parameters.Add(this.requestIdentifierColumnName,
                    DataAccess.CreateParameter(@"@" + this.requestIdentifierColumnName, DbType.String, request.Identifier));

                // fill the update param
                this.requestUpdateFuncs[requestType].Invoke(request, parameters);

                // add the request to database
                value = DBOptService.Insert(handle, parameters, this.requestsTableName);

                // return value
                isSuccess = value;
                // FinishOperated is not called here; the caller owns the handle and finishes it.
                return value;
            }
            catch (Exception ex)
            {
                // record exception log
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                // if exception is critical
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                // if fail, record trace log
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "HCPRepository.AddRequest:fail, handle is {0}, hcp is {1}, request is {2}, insertRes is {3}, isSuccess is {4}.",
                    handle, hcp, request, value, isSuccess);
            }
        }

        /// <summary>
        /// update the hcp to the database
        /// </summary>
        /// <param name="hcp">the hcp which will be updated</param>
        /// <param name="handle">the value of database operation handle</param>
        /// <returns>is updating the hcp to the database successful</returns>
        protected override bool DoUpdateSerial(IHCP hcp, DBOptHandle handle)
        {
            // check the sample arguments 
            if (hcp == null)
            {
                throw new ArgumentNullException("hcp");
            }

            // the result of the update
            bool value = false;

            // the needed information for database operation
            DBFieldInfo mainFieldInfo = this.GetMainField();
            Dictionary<string, DBFieldInfo> propertyMapInfo = OrmMapService.GetPropertyMapInfo(this.classFullName, mainFieldInfo.Table);
            // The SET values come from the ORM property map for HCP on table HCP.
            Dictionary<string, DbParameter> sentencePara = OrmMapService.GetUpdateParams(typeof(HCP), propertyMapInfo, hcp);
            QuerySentence sentence = new QuerySentence();
            // Only the row whose Identifier equals this HCP's identifier is updated.
            DbParameter[] pmss = new DbParameter[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, mainFieldInfo, hcp.Identifier) };

            // update the hcp to database
            // update the hcp
            value = DBOptService.Update(handle, sentencePara, sentence, mainFieldInfo.Table, pmss);

            // return the update result
            return value;
        }


        #endregion
    }
}
