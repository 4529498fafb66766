namespace Quavito.Hematology.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;

    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.DataBaseService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.XpertOperation;

    /// <summary>
    /// Represents Licence of current system.
    /// if licence is exsit, can check it's expiration.
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class Licence
    {
        /// <summary>
        /// No enough. The default value is 30 days.
        /// </summary>
        private const int NoEnoughDays = 30;

        /// <summary>
        /// Forever flag.
        /// </summary>
        private const string ForeverFlag = "1";

        /// <summary>
        /// Encapsulates the singleton Licence.
        /// </summary>
        private static Licence instance = new Licence();

        /// <summary>
        /// Licence is forever.
        /// </summary>
        private bool isForever;

        /// <summary>
        /// When licence will expiry.
        /// </summary>
        private DateTime expiryDate;

        /// <summary>
        /// hospital's certificates.
        /// </summary>
        private List<string> certificates;

        /// <summary>
        /// Separators of the licence credential.
        /// </summary>
        private readonly char[] Splits = new char[] { '\u0001' };

        /// <summary>
        /// Local copy of the licence file.
        /// </summary>
        private readonly string localLicencePath = FileSystemOperator.CombinePath(ServerAppEnvironment.UserDataRootDir, "LabXpertServer.license");

        /// <summary>
        /// Name of the licence table.
        /// </summary>
        private readonly string tableName = "Licence";

        /// <summary>
        /// Name of the certificate column.
        /// </summary>
        private readonly string colName = "Certificate";

        /// <summary>
        /// Prevents a default instance of the Licence class from being created.
        /// </summary>
        private Licence()
        {
            isForever = false;
            expiryDate = DateTime.MinValue;
        }

        /// <summary>
        /// Gets singleton instance.
        /// </summary>
        public static Licence Instance 
        {
            get { return instance; }
        }

        [DataMember]
        public string Certificate
        {
            get
            {
                if (certificates.Count > 0)
                {
                    return certificates[0];   
                }

                return string.Empty;
            }

            set { }
        }

        /// <summary>
        /// Gets or sets a value indicating whether licence is valid.
        /// </summary>
        [DataMember]
        public bool IsValid
        {
            get { return isForever ? true : this.ExpiryDate.Date >= DateTimeHelper.Now.Date; }
            set { }
        }

        /// <summary>
        /// Gets or sets a value indicating whether licence is forever.
        /// </summary>
        [DataMember]
        public bool IsForever
        {
            get { return isForever; }
            set { }
        }

        [DataMember]
        public bool IsEnough
        {
            get 
            { 
                return isForever ? true : (this.ExpiryDate.Date - DateTimeHelper.Now.Date).Days >= NoEnoughDays; 
            }

            set { }
        }

        /// <summary>
        /// Gets or sets expire date of LabXpert.license.
        /// </summary>
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { }
        }

        /// <summary>
        /// Gets the licence file extension.
        /// </summary>
        public string LicenceFileExtension
        {
            get { return Path.GetExtension(localLicencePath); }
        }

        /// <summary>
        /// Make a crypt string from password.
        /// </summary>
        /// <param name="password">the password of login.</param>
        /// <returns>Crypt string.</returns>
        public static string MakeCryptString(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                password = string.Empty;
            }

            int needCount = 8 - password.Length;

            for (int i = 0; i < needCount; i++)
            {
                password += "v";
            }

            byte[] utf8 = Encoding.UTF8.GetBytes(password);
            byte[] ascii = Encoding.ASCII.GetBytes(password);

            byte[] reKey = new byte[8]; 
            byte[] reIV = new byte[8]; 
            Array.Copy(utf8, 0, reKey, 0, 8);
            Array.Copy(ascii, 0, reIV, 0, 8);

            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                ICryptoTransform desEn = des.CreateEncryptor(reKey, reIV);

                byte[] sca = Encoding.Unicode.GetBytes(password);
                byte[] dca = desEn.TransformFinalBlock(sca, 0, sca.Length);
                return Convert.ToBase64String(dca);
            }
        }

        /// <summary>
        /// Initialize Licence.
        /// </summary>
        public void Init()
        {
            certificates = AuthorizeHelper.ReadCertificates();
            LoadAuthorize();
        }

        /// <summary>
        /// Uninitalize Licence.
        /// </summary>
        public void Uninit()
        {
        }

        /// <summary>
        /// Authorize from local file.
        /// if authorize success, save it to database.
        /// </summary>
        public void Authorize()
        {
            DBOptHandle handle = null;
            try
            {
                isForever = true;
                handle = DBOptService.BeginOperating(DBOptType.ReadAndWirte, RepositoryFactory.BasicConnStr);
                DBOptService.Delete(handle, new QuerySentence(), this.tableName);

                foreach (string item in certificates)
                {
                    string cryptString = MakeCryptString(item);

                    Dictionary<string, DbParameter> dic = new Dictionary<string, DbParameter>();
                    dic.Add(this.colName, DataAccess.CreateParameter("@" + this.colName, DbType.String, cryptString));
                    DBOptService.Insert(handle, dic, this.tableName);
                }

                DBOptService.FinishOperated(handle);
            }
            catch (Exception e)
            {
                GenericLogger<TraceLogger>.RecordInfo(e);
                DBOptService.ProcessException(handle);

                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Licence.Authorize:finished.");
            }
        }

        /// <summary>
        /// Does authorize from local file.
        /// if authorize success, save it to database.
        /// </summary>
        /// <param name="licencePath">file path.</param>
        /// <returns>true if licence file is authorized successfully, or false.</returns>
        public bool Authorize(string licencePath)
        {
            return this.Authorize(licencePath, true);
        }

        /// <summary>
        /// Determines whether licence is exsit.
        /// </summary>
        private void LoadAuthorize()
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                isForever = true;
                return;
            }

            if (!this.AuthorizeFromDB())
            {
                this.Authorize(localLicencePath, false);
            }
        }

        /// <summary>
        /// Authorize from Database.
        /// </summary>
        /// <returns>true if licence is exists in database, or false.</returns>
        private bool AuthorizeFromDB()
        {
            bool isSuccess = false;

            try
            {
                QuerySentence sql = new QuerySentence("*", this.tableName);
                DataTable table = DBOptService.SingleFind(RepositoryFactory.BasicConnStr, sql);
                if (table != null)
                {
                    IEnumerable<string> encryCerts = certificates.Select((string c)=>MakeCryptString(c)).ToList();
                    foreach (DataRow row in table.Rows)
                    {
                        if (encryCerts.Contains((string)row[this.colName]))
                        {
                            isForever = true;
                            isSuccess = true;
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);

                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Licence.AuthorizeFromDB:finished, isSuccess is {0}.", isSuccess);
            }
        }

        /// <summary>
        /// Authorize from local licenceFile.
        /// </summary>
        /// <param name="licencePath">the full path of license file.</param>
        /// <param name="needCopy">need copy it to localfile or not.</param>
        /// <returns>true if license is valid, or false.</returns>
        private bool Authorize(string licencePath, bool needCopy)
        {
            if (licencePath == null) 
            {
                throw new ArgumentNullException("licencePath"); 
            }

            string cred = string.Empty;
            bool isSuccess = false;

            bool saveRes = false;
            bool isLicForever = false;
            DateTime licExpiryDate = DateTime.MinValue;

            try
            {
                if (!File.Exists(licencePath))
                {
                    return false;
                }

                byte[] credenceBytes = File.ReadAllBytes(licencePath);

                cred = AuthorizeHelper.GetLicenceCred(credenceBytes);
                if (string.IsNullOrEmpty(cred))
                {
                    return false;
                }

                foreach (string cert in certificates)
                {
                    if (cred.StartsWith(cert, true, null))
                    {
                        string[] certContent = cred.Split(this.Splits, StringSplitOptions.None);
                        if (certContent.Length >= 2)
                        { 
                            isLicForever = (certContent[1] == ForeverFlag);
                            if (isLicForever)
                            {
                                break;  // forever license. 
                            }

                            licExpiryDate = DateTimeHelper.Parse(certContent[2]);
                            break;
                        }
                    }
                }

                if (!isLicForever)
                {
                    if (licExpiryDate.Date < DateTimeHelper.Now.Date)
                    {
                        return false;   //license expired.
                    }
                }

                if (needCopy)
                {
                    saveRes = FileSystemOperator.CopyFile(licencePath, localLicencePath, true, true);
                    if (!saveRes)
                    {
                        return false;
                    }
                }

                this.isForever = isLicForever;
                this.expiryDate = licExpiryDate;

                isSuccess = true;
                return true;
            }
            catch (ArgumentException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (IOException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (NotSupportedException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (SecurityException e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;                
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Licence.Authorize:fail, licencePath is {0},needCopy is {1}," + 
                        " cred is {2}, isForever is {3}, expiryDate is {4}, saveRes is {5}, isSuccess is {6}.",
                        licencePath,
                        needCopy,
                        cred,
                        isLicForever,
                        licExpiryDate,
                        saveRes,
                        isSuccess);
                }
            }
        }
    }
}
