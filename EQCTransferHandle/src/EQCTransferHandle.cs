/*
 * Wraps one native channel handle and offers one method per query kind. Open must create the
 * channel before any query succeeds; Close deletes it and zeroes the handle, so a repeated Close
 * does nothing. Each Ivd method validates its arguments and builds a request struct. It then sends
 * it through EQCQuery (JSON, unmanaged copy, native Request, free), copies the reply out as UTF-8
 * text with GetResponseStr, and hands the native buffer back with ReleaseResponseData. Some
 * methods parse the text, others return it raw. A stopwatch around each query logs failed calls
 * and calls lasting COMM_TIMEOUT or longer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Diagnostics;

namespace EQCTransferHandle
{
    public class EQCTransferHandle
    {
        /// <summary>
        /// Zero means no open channel; EQCQuery refuses to send while it is zero.
        /// </summary>
        private IntPtr commPtr = IntPtr.Zero;

        public EQCTransferHandle()
        {
        }

        /// <summary>
        /// Passes null as the request callback, so no handler for incoming requests is registered.
        /// Returns false when native creation yields a null handle.
        /// </summary>
        public bool Open()
        {
            commPtr = EQCChannelNativeMethods.CreateICommunicationChannel(
                EQCChannelDataDefine.COMM_CHANNELID,
                EQCChannelDataDefine.LABXPERT_NAME,
                null);

            return commPtr != IntPtr.Zero;
        }

        public void Close()
        {
            if (commPtr != IntPtr.Zero)
            {
                EQCChannelNativeMethods.DeleteICommunicationChannel(commPtr);
                commPtr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns true only when the exchange succeeded, the reply parses as RespQueryTarget and
        /// its Result is true. data holds the reply's UTF-8 bytes whenever it parses, so a reply
        /// with Result false gives non-null data and a false return.
        /// </summary>
        public bool IvdQueryTarget(string lotNo, bool isAbroad, out byte[] data)
        {
            // Returns before the try block, so an empty lot number is rejected without any log
            // entry.
            if (string.IsNullOrEmpty(lotNo))
            {
                data = null;
                return false;
            }

            var watch = new Stopwatch();
            var currentHandler = IntPtr.Zero;
            var isSuccess = false;
            try
            {
                watch.Start();
                var queryTarget = new EQCChannelDataDefine.CmdQueryTarget
                {
                    IsAbroad = isAbroad,
                    LotNo = lotNo,
                    RequestType = EQCChannelDataDefine.CMD_QUERY_TARGET,
                    Ver = EQCChannelDataDefine.COMM_VER
                };

                var queryResult = EQCQuery(queryTarget);
                // GetResponseStr sets isSuccess to true whenever EQCQuery returned a result, and
                // to false with an empty string otherwise.
                var queryResultStr = GetResponseStr(queryResult,ref isSuccess);

                // Must follow GetResponseStr, which reads through pResponse; the string already
                // holds a managed copy, so the native buffer can go back now.
                ReleaseResponseData(queryResult);

                // An empty or unparsable reply gives null here, which drives both data and the
                // return value to their failure values.
                var response = JsonSerializer<EQCChannelDataDefine.RespQueryTarget>.GetObject(queryResultStr);
                if (isSuccess && response!=null)
                {
                    data= Encoding.UTF8.GetBytes(queryResultStr);
                }
                else
                {
                    data = null;
                }
                return isSuccess && response != null && response.Value.Result;
            }
            finally
            {
                watch.Stop();
               
                var usedTime = watch.ElapsedMilliseconds;
                // Example: a call finishing after 15000 ms sets unexpected to true and is logged
                // even though isSuccess is true.
                var unexpected = usedTime >= EQCChannelDataDefine.COMM_TIMEOUT;
                if (!isSuccess || unexpected)
                {
                    string errorDetails = string.Format(
                           "EQCTransfer.IvdQueryTarget:fail or unexpected, lotNo is {0}, " +
                           "currentHandler is {1}, isSuccess is {2}, usedTime is {3}, unexpected is {4}.",
                           lotNo, currentHandler, isSuccess, usedTime, unexpected);
                    GenericLogger<TraceLogger>.RecordInfo(errorDetails);
                }             
                
            }

        }

        /// <summary>
        /// Returns null for an empty serial, a failed exchange or a reply that does not parse as
        /// RespQueryGroups; otherwise the parsed groups.
        /// </summary>
        public EQCChannelDataDefine.RespQueryGroups? IvdQueryLabGroup(string serial)
        {
            if (string.IsNullOrEmpty(serial))
                return null;

            var watch = new Stopwatch();
            var currentHandler = IntPtr.Zero;
            var isSuccess = false;           
            try
            {
                watch.Start();

                var queryGroup = new EQCChannelDataDefine.CmdQueryGroups
                {
                    RequestType = EQCChannelDataDefine.CMD_QUERY_LABGROUP,
                    Serial = serial,
                    Ver = EQCChannelDataDefine.COMM_VER,
                };

                var queryResult = EQCQuery(queryGroup);
                var queryResultStr = GetResponseStr(queryResult, ref isSuccess);

                ReleaseResponseData(queryResult);

                var response = JsonSerializer<EQCChannelDataDefine.RespQueryGroups>.GetObject(queryResultStr);

                return (!isSuccess || response == null) ? null : response;
            }
            finally
            {
                watch.Stop();
                          
                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= EQCChannelDataDefine.COMM_TIMEOUT;
                if (!isSuccess || unexpected)
                {
                    string errorDetails = string.Format(
                           "EQCTransfer.IvdQueryLabGroup:fail or unexpected, serial is {0}, " +
                           "currentHandler is {1}, usedTime is {2}, unexpected is {3}.",
                           serial,currentHandler, usedTime, unexpected);
                    GenericLogger<TraceLogger>.RecordInfo(errorDetails);
                }
            }
        }

        /// <summary>
        /// Returns the reply JSON unparsed. data stays empty on missing arguments or a failed
        /// exchange, and true only means the channel reported COMM_OK, not that the text is well
        /// formed.
        /// </summary>
        public bool IvdQueryGroupSdi(string serial,string lotNo,string groupId, out string data)
        {
            data = string.Empty;

            if (string.IsNullOrEmpty(serial)
                || string.IsNullOrEmpty(lotNo)
                || string.IsNullOrEmpty(groupId))
            {
                return false;
            }

            var watch = new Stopwatch();
            var isSuccess = false;
            try
            {
                watch.Start();

                var queryGroupSdi = new EQCChannelDataDefine.CmdQuerySDI
                {
                    LotNo = lotNo,
                    Serial = serial,
                    GroupID = groupId,
                    RequestType = EQCChannelDataDefine.CMD_QUERY_GROUPSDI,
                    Ver = EQCChannelDataDefine.COMM_VER,
                };
                var queryResult = EQCQuery(queryGroupSdi);
                var queryResultStr = GetResponseStr(queryResult, ref isSuccess);

                ReleaseResponseData(queryResult);

                data = queryResultStr;
                return isSuccess;
            }
            finally
            {
                watch.Stop();
                
                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= EQCChannelDataDefine.COMM_TIMEOUT;
                if (!isSuccess || unexpected)
                {
                    string errorDetails = string.Format(
                        "EQCTransfer.IvdQueryGroupSdi:fail or unexpected, serial is {0}, lotNo is {1}, groupId is {2}, " +
                        "currentHandler is {3}, usedTime is {4}, unexpected is {5}.",
                         serial, lotNo, groupId, "currentHandler", usedTime, unexpected);
                    
                    GenericLogger<TraceLogger>.RecordInfo(errorDetails);
                }
             
            }

        }

        /// <summary>
        /// Same flow as IvdQueryGroupSdi with a level instead of a lot number. The level is sent as
        /// given, without a check.
        /// </summary>
        public bool IvdQueryGroupPi(string serial, EQCChannelDataDefine.QualityControlLevel level, string groupId, out string data)
        {
            data = string.Empty;
            if (string.IsNullOrEmpty(serial)
            || string.IsNullOrEmpty(groupId))
            {
                return false;
            }          

            var watch = new Stopwatch();
            var isSuccess = false;
            try
            {
                watch.Start();

                var queryGroupPi = new EQCChannelDataDefine.CmdQueryPI
                {
                    Serial = serial,
                    Level = level,
                    GroupID=groupId,
                    RequestType = EQCChannelDataDefine.CMD_QUERY_GROUPPI,
                    Ver = EQCChannelDataDefine.COMM_VER,             
                };


                var queryResult = EQCQuery(queryGroupPi);
                var queryResultStr = GetResponseStr(queryResult, ref isSuccess);

                ReleaseResponseData(queryResult);

                data = queryResultStr;
                return isSuccess;
            }
            finally
            {
                watch.Stop();             

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= EQCChannelDataDefine.COMM_TIMEOUT;
                if (!isSuccess || unexpected)
                {
                    string errorDetails = string.Format(
                      "EQCTransfer.IvdQueryGroupPi:fail or unexpected, serial is {0}, level is {1}, groupId is {2}, " +
                      "currentHandler is {3}, " + "usedTime is {4}, unexpected is {5}.",                      
                      serial,level,groupId, "currentHandler", usedTime, unexpected);
                    
                    GenericLogger<TraceLogger>.RecordInfo(errorDetails);
                }
                
            }
        }

        /// <summary>
        /// The change flag comes back as the return value, so false covers both failure and no
        /// change; the out parameter is left at false. revision is sent without a null or empty
        /// check.
        /// </summary>
        public bool IvdPollGroupSdi(string serial,string lotNo,string revision, out bool isChanged)
        {
            isChanged = false;
            if (string.IsNullOrEmpty(serial)
                || string.IsNullOrEmpty(lotNo))
            {
                return false;
            }                                   

            var watch =new Stopwatch();
            var isSuccess = false;
            try
            {
                watch.Start();

                var pollGroupSdi = new EQCChannelDataDefine.CmdQuerySDIUpdate
                {
                     LotNo=lotNo,
                     RequestType= EQCChannelDataDefine.CMD_POLL_GROUPSDI,
                      Revision=revision,
                      Serial=serial,
                      Ver=EQCChannelDataDefine.COMM_VER,
                };

                var queryResult = EQCQuery(pollGroupSdi);
                var queryResultStr = GetResponseStr(queryResult, ref isSuccess);

                ReleaseResponseData(queryResult);

                var response = JsonSerializer<EQCChannelDataDefine.RespSDIUpdate>.GetObject(queryResultStr);

                // Example: a successful reply whose Changed field is true returns true; a failed
                // exchange yields an empty string, then a null parse, then false.
                return isSuccess && response != null ? response.Value.Changed : false;
            }
            finally
            {
                watch.Stop();
            
                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= EQCChannelDataDefine.COMM_TIMEOUT;
                if (!isSuccess || unexpected)
                {
                    string errorDetails = string.Format(
                      "EQCTransfer.IvdPollGroupSdi:fail or unexpected, serial is {0}, lotNo is {1}, revision is {2}, " +                     
                      "usedTime is {3}, unexpected is {4}.",
                       serial, lotNo, revision, usedTime, unexpected);
                    
                    GenericLogger<TraceLogger>.RecordInfo(errorDetails);
                }
                
            }

        }

        /// <summary>
        /// Copies the UTF-8 bytes of the string into AllocHGlobal memory that the caller owns and
        /// must free. Example: "{}" gives a 2-byte buffer with nLength 2. An empty string allocates
        /// nothing and returns Empty.
        /// </summary>
        private EQCChannelDataDefine.BinaryData GenerateReqestData(string dataStr)
        {
            EQCChannelDataDefine.BinaryData req = EQCChannelDataDefine.BinaryData.Empty;
            var bytes = Encoding.UTF8.GetBytes(dataStr);
            var length = bytes == null ? 0 : bytes.Length;
            var buffer = length <= 0 ? IntPtr.Zero : Marshal.AllocHGlobal(length);
            if (length > 0)
            {
                Marshal.Copy(bytes, 0, buffer, length);
                req.nLength = length;
                req.pData = buffer;
                return req;
            }
            return req;
        }

        /// <summary>
        /// Null means EQCQuery handed back no response, so there is nothing to release. The value
        /// is copied to a local because the native call takes it by reference.
        /// </summary>
        private void ReleaseResponseData(EQCChannelDataDefine.ResponseResult? response)
        {
            if (response != null)
            {
                var rsp = response.Value;
                EQCChannelNativeMethods.ReleaseRspBuffer(commPtr, ref rsp);
            }
        }

        /// <summary>
        /// Treats pResponse as a pointer to a BinaryData block, copies its nLength bytes into a
        /// managed array and decodes them as UTF-8. Example: nLength 5 gives a 5-byte array and a
        /// string of at most 5 characters.
        /// </summary>
        private string GetResponseStr(EQCChannelDataDefine.ResponseResult? response, ref bool isSuccess)
        {
            if (response == null)
            {
                isSuccess = false;
                return string.Empty;
            }
            else
            {
                isSuccess = true;             
                var bTempBinaryData = (EQCChannelDataDefine.BinaryData)Marshal.PtrToStructure(response.Value.pResponse, typeof(EQCChannelDataDefine.BinaryData));
                var bytes = new byte[bTempBinaryData.nLength];
                Marshal.Copy(bTempBinaryData.pData, bytes, 0, bTempBinaryData.nLength);

                var responseStr = Encoding.UTF8.GetString(bytes);
   
                return responseStr;
            }
        }

        /// <summary>
        /// Returns the native ResponseResult only when commResult equals COMM_OK, and the caller
        /// must then release it. It returns null when no channel is open, on any other result code,
        /// or on a non-critical exception. Critical exceptions are logged and rethrown.
        /// </summary>
        private EQCChannelDataDefine.ResponseResult? EQCQuery<T>(T query) where T : struct
        {
            
            var queryStr = string.Empty;
            // Starting from Empty means a commResult the native side never writes stays 0 and
            // fails the COMM_OK check.
            var response = EQCChannelDataDefine.ResponseResult.Empty;

            try
            {
                if (commPtr == IntPtr.Zero)
                {
                    GenericLogger<TraceLogger>.RecordInfo("EQCTransfer.EQCQuery<T> failed,commPtr is null!");
                    return null;
                }

                queryStr = JsonSerializer<T>.GetString(query);

                GenericLogger<TraceLogger>.RecordInfo(
                    "EQCTransfer.EQCQuery<T>: T is {0}, queryStr is {1}", query.GetType(), queryStr);

                EQCChannelDataDefine.BinaryData req = GenerateReqestData(queryStr);

                // Blocks for up to COMM_TIMEOUT milliseconds; the bool result is not consulted,
                // and commResult below decides the outcome.
                var nReturn = EQCChannelNativeMethods.Request(commPtr, ref req, ref response, EQCChannelDataDefine.COMM_TIMEOUT);

                //释放请求的 BinaryData 数据
                if (req.pData != IntPtr.Zero)
                {
                    // Freed right after Request returns and before the result check, so both the
                    // success and the failure branch leave no request buffer behind.
                    Marshal.FreeHGlobal(req.pData);
                }

                if (response.commResult == EQCChannelDataDefine.COMM_OK)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "EQCTransfer.EQCQuery<T>: query succeeded,commResult is {0},rspData is {1}.", response.commResult, response.pResponse);
                    return response;                   
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "EQCTransfer.EQCQuery<T>: query failed,commResult is {0},rspData is {1}.",response.commResult,response.pResponse);
                    return null;
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Rethrows when ExceptionHelper.IsCritialException reports true; any other
                // exception is logged again with the query text and turned into a null result.
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                GenericLogger<TraceLogger>.RecordInfo(string.Format(
                    "EQCTransfer.EQCQuery<T> failed,T is {0},queryStr is {1},response is {2},exception is {3}", query, queryStr, response, ex));

                return null;
            }
        }
    }
}
