/*
 * Runs one WCF service operation per call on a newly created client, and turns transport failures
 * into a default result supplied by the caller instead of an exception. Each Call or CallStatic
 * method asks the creator for a client and the accessor for the operation bound to that client. It
 * then invokes the operation with SynchronizationContext cleared and passes the client to
 * CloseOrAbortClient in a finally block. The Call overloads also pass the stored client id as the
 * first argument, and they skip the service while that id is empty, so UpdateClientID must first
 * store a non-empty id. Communication and timeout failures are logged and may raise NetBreak, and
 * a timeout is rethrown only when the RecordDumpWhenWcfException app setting is true.
 */
using System;
using System.Threading;
using System.ServiceModel;
using Quavito.Hematology.Logger;
using System.Diagnostics.Contracts;
using System.Configuration;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;


namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 与随机数据处理服务连接
    /// </summary>
    public class ServiceConnection
    {
        #region 事件
        /// <summary>
        /// 依赖服务的通讯断裂事件
        /// </summary>
        public event EventHandler<ServiceConnectionNetBreakEventArgs> NetBreak;
        #endregion   

        #region public function

        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult CallStatic<TClient, TResult>(
        Func<TClient> creator,
        StaticFuncAccessor<TClient, TResult> accessor,
        TResult defaultResult) where TClient :  ICommunicationObject {

            // The argument checks run before the try, so a null creator or accessor throws at
            // once, without logging, closing a client or raising NetBreak.
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            // These locals are declared outside the try so the finally block can log them and
            // close whatever client was created; ret starts as defaultResult, so the failure trace
            // shows it unchanged.
            TClient client = default(TClient);
            Func<TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                // The creator runs inside the try, so a CommunicationException or TimeoutException
                // thrown while building the client also ends in defaultResult. An exception of any
                // other type from the creator, the accessor or the operation propagates, still
                // passing through the finally block.
                client = creator();
                func = accessor(client);
                // The lambda captures func and runs it with no SynchronizationContext. Its result
                // is returned as is, even when it equals defaultResult, and no net-break check is
                // made on it.
                ret = WithoutContext(() => func());
                // isSuccess becomes true only after the operation has returned, so every other
                // exit writes the failure trace in the finally block.
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                // This catch also receives WCF FaultException, which derives from
                // CommunicationException, so a fault returned by the service yields defaultResult
                // too. Passing true marks any NetBreak raised here as coming from CallStatic, and
                // that event is raised only when defaultResult is null.
                HandleCommunicationException(ex, true, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                // HandleTimeoutException returns the negation of the RecordDumpWhenWcfException
                // setting, so isRethrow equals that setting. With true, the original
                // TimeoutException is rethrown with its stack; otherwise defaultResult is
                // returned. NetBreak with reason Timeout is raised in both cases.
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                // The trace is written for both exception paths and, in the Call overloads, for
                // the early return on an empty id.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, client is {2}, func is {3}, ret is {4}, isSuccess is {5}.",
                        creator, accessor, client, func, ret, isSuccess);
                }

                // This runs on every exit. If the creator never ran or threw, client is still
                // default(TClient), which is null for a reference type, and CloseOrAbortClient
                // then only logs and returns.
                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }

        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult CallStatic<TClient, TExtraParam, TResult>(
        Func<TClient> creator,
        StaticFuncAccessor<TClient, TExtraParam, TResult> accessor,
        TExtraParam extraParam,
        TResult defaultResult)
            where TClient :ICommunicationObject 
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            TClient client = default(TClient);
            Func<TExtraParam, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                client = creator();
                func = accessor(client);
                // The flow is the same as in the first CallStatic; extraParam is captured by the
                // lambda and forwarded unchecked, so a null value reaches the service operation as
                // is.
                ret = WithoutContext(() => func(extraParam));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                HandleCommunicationException(ex, true, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, extraParam is {2}, client is {3}, func is {4}, ret is {5}, isSuccess is {6}.",
                        creator, accessor, extraParam, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }


        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult Call<TClient, TResult>(
            Func<TClient> creator,
            FuncAccessor<TClient, TResult> accessor,
            TResult defaultResult) where TClient : ICommunicationObject
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            // The id is read once into a local, so an UpdateClientID on another thread during the
            // call does not change the id this call sends.
            string id = string.Empty;
            TClient client = default(TClient);
            Func<string, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                id = ClientID;
                // An empty id means none has been stored yet, because clientId starts as
                // string.Empty, or that it was set to empty. The method then returns defaultResult
                // without creating a client or raising NetBreak, but the finally block still
                // writes the failure trace and hands the uncreated client to CloseOrAbortClient.
                if (string.IsNullOrEmpty(id))
                {
                    return defaultResult;
                }
                client = creator();
                // The accessor returns an operation whose first parameter is the client id, so a
                // client method taking a single string id yields a Func<string, TResult> that is
                // called here as func(id).
                func = accessor(client);
                ret = WithoutContext(() => func(id));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                // Passing false makes a NetBreak raised here report IsStaticCall as false. For a
                // value-type TResult such as int with default 0, no event is raised, because the
                // boxed 0 is not a null reference.
                HandleCommunicationException(ex, false, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                // The timeout path passes true for IsStaticCall and rethrows only when the
                // RecordDumpWhenWcfException setting is true, exactly as in CallStatic.
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, id is {2}, client is {3}, func is {4}, ret is {5}, isSuccess is {6}.",
                        creator, accessor, id, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }

        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult Call<TClient, TExtraParam, TResult>(
            Func<TClient> creator,
            FuncAccessor<TClient, TExtraParam, TResult> accessor,
            TExtraParam extraParam,
            TResult defaultResult) where TClient : ICommunicationObject
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            string id = string.Empty;
            TClient client = default(TClient);
            Func<string, TExtraParam, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                id = ClientID;
                if (string.IsNullOrEmpty(id))
                {
                    return defaultResult;
                }
                client = creator();
                func = accessor(client);
                // The sequence is the same as in the two-type Call: read the id, stop on empty,
                // create the client, bind the operation, then invoke it with the id first and
                // extraParam second.
                ret = WithoutContext(() => func(id, extraParam));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                HandleCommunicationException(ex, false, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, extraParam is {2}, id is {3}, client is {4}, func is {5}, ret is {6}, isSuccess is {7}.",
                        creator, accessor, extraParam, id, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }


        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult Call<TClient, TExtraParam1, TExtraParam2, TResult>(
            Func<TClient> creator,
            FuncAccessor<TClient, TExtraParam1, TExtraParam2, TResult> accessor,
            TExtraParam1 p1,
            TExtraParam2 p2,
            TResult defaultResult) where TClient : ICommunicationObject
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            string id = string.Empty;
            TClient client = default(TClient);
            Func<string, TExtraParam1, TExtraParam2, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                id = ClientID;
                if (string.IsNullOrEmpty(id))
                {
                    return defaultResult;
                }
                client = creator();
                func = accessor(client);
                // p1 and p2 follow the id in the order the matching FuncAccessor delegate
                // declares.
                ret = WithoutContext(() => func(id, p1, p2));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                HandleCommunicationException(ex, false, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, p1 is {2}, p2 is {3}, id is {4}, client is {5}, func is {6}, ret is {7}, isSuccess is {8}.",
                        creator, accessor, p1, p2, id, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }

        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult Call<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TResult>(
            Func<TClient> creator,
            FuncAccessor<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TResult> accessor,
            TExtraParam1 p1,
            TExtraParam2 p2,
            TExtraParam3 p3,
            TResult defaultResult) where TClient : ICommunicationObject
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            string id = string.Empty;
            TClient client = default(TClient);
            Func<string, TExtraParam1, TExtraParam2, TExtraParam3, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                id = ClientID;
                if (string.IsNullOrEmpty(id))
                {
                    return defaultResult;
                }
                client = creator();
                func = accessor(client);
                // The sequence is the same as above, with three extra arguments after the id.
                ret = WithoutContext(() => func(id, p1, p2, p3));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                HandleCommunicationException(ex, false, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, p1 is {2}, p2 is {3}, p3 is {4}, id is {5}, client is {6}, func is {7}, ret is {8}, isSuccess is {9}.",
                        creator, accessor, p1, p2, p3, id, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }

        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult Call<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TResult>(
            Func<TClient> creator,
            FuncAccessor<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TResult> accessor,
            TExtraParam1 p1,
            TExtraParam2 p2,
            TExtraParam3 p3,
            TExtraParam4 p4,
            TResult defaultResult) where TClient : ICommunicationObject
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            string id = string.Empty;
            TClient client = default(TClient);
            Func<string, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                id = ClientID;
                if (string.IsNullOrEmpty(id))
                {
                    return defaultResult;
                }
                client = creator();
                func = accessor(client);
                // The sequence is the same as above, with four extra arguments after the id.
                ret = WithoutContext(() => func(id, p1, p2, p3, p4));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                HandleCommunicationException(ex, false, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, p1 is {2}, p2 is {3}, p3 is {4}, p4 is {5}, id is {6}, client is {7}, func is {8}, ret is {9}, isSuccess is {10}.",
                        creator, accessor, p1, p2, p3, p4, id, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }

        /// <summary>
        /// 对服务端执行的方法
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="creator"></param>
        /// <param name="accessor"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        public TResult Call<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TExtraParam5, TResult>(
            Func<TClient> creator,
            FuncAccessor<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TExtraParam5, TResult> accessor,
            TExtraParam1 p1,
            TExtraParam2 p2,
            TExtraParam3 p3,
            TExtraParam4 p4,
            TExtraParam5 p5,
            TResult defaultResult) where TClient : ICommunicationObject
        {
            if (creator == null)
            {
                throw new ArgumentNullException("creator");
            }

            if (accessor == null)
            {
                throw new ArgumentNullException("accessor");
            }

            string id = string.Empty;
            TClient client = default(TClient);
            Func<string, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TExtraParam5, TResult> func = null;
            TResult ret = defaultResult;
            bool isSuccess = false;

            try
            {
                id = ClientID;
                if (string.IsNullOrEmpty(id))
                {
                    return defaultResult;
                }
                client = creator();
                func = accessor(client);
                // Five extra arguments is the largest FuncAccessor form declared below; every
                // overload shares the same exception, trace and close handling.
                ret = WithoutContext(() => func(id, p1, p2, p3, p4, p5));
                isSuccess = true;
                return ret;
            }
            catch (CommunicationException ex)
            {
                HandleCommunicationException(ex, false, defaultResult);
                return defaultResult;
            }
            catch (TimeoutException ex)
            {
                bool isRethrow = !HandleTimeoutException(ex, true);
                if (isRethrow)
                {
                    throw;
                }
                else
                {
                    return defaultResult;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ServiceConnection.Call:fail, creator is {0}, accessor is {1}, p1 is {2}, p2 is {3}, p3 is {4}, p4 is {5}, p5 is {6}, id is {7}, client is {8}, func is {9}, ret is {10}, isSuccess is {11}.",
                        creator, accessor, p1, p2, p3, p4, p5, id, client, func, ret, isSuccess);
                }

                ServiceModelHelper.CloseOrAbortClient(client);
            }
        }

        #endregion

        // 主动参数多时直接委托替代比较好，但被动参数应该保持少数几个

        #region accessor delegates

        /// <summary>
        /// 访问器接口的实现
        /// </summary>
        /// <typeparam name="TClient"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="client"></param>
        /// <returns></returns>
        public delegate Func<string, TResult> FuncAccessor<TClient, TResult>(TClient client);
        /// <summary>
        /// Each FuncAccessor maps a client to an operation whose first parameter is the client id
        /// string, followed by the extra parameters in declaration order. The Call overload with
        /// the same type-parameter list supplies the id and those values.
        /// </summary>
        public delegate Func<string, TExtraParam, TResult> FuncAccessor<TClient, TExtraParam, TResult>(TClient client);
        public delegate Func<string, TExtraParam1, TExtraParam2, TResult> FuncAccessor<TClient, TExtraParam1, TExtraParam2, TResult>(TClient client);
        public delegate Func<string, TExtraParam1, TExtraParam2, TExtraParam3, TResult> FuncAccessor<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TResult>(TClient client);
        public delegate Func<string, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TResult> FuncAccessor<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TResult>(TClient client);
        public delegate Func<string, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TExtraParam5, TResult> FuncAccessor<TClient, TExtraParam1, TExtraParam2, TExtraParam3, TExtraParam4, TExtraParam5, TResult>(TClient client);

        /// <summary>
        /// StaticFuncAccessor forms leave out the id parameter. The forms with zero and one extra
        /// parameter match the two CallStatic overloads.
        /// </summary>
        public delegate Func<TResult> StaticFuncAccessor<TClient, TResult>(TClient client);
        public delegate Func<TExtraParam, TResult> StaticFuncAccessor<TClient, TExtraParam, TResult>(TClient client);
        public delegate Func<TExtraParam1, TExtraParam2, TResult> StaticFuncAccessor<TClient, TExtraParam1, TExtraParam2, TResult>(TClient client);

        #endregion

        #region public property
        /// <summary>
        /// The id is read under the same lock on this that UpdateClientID takes when it swaps the
        /// id.
        /// </summary>
        public string ClientID {
            get
            {
                lock (this)
                {
                    return clientId;
                }
            }
        }

        /// <summary>
        /// This is true only when a non-empty id is stored. It says nothing about whether the
        /// service can be reached, and the Call overloads return their default while it is false.
        /// </summary>
        public bool IsConnected 
        {
            get
            { 
                return !string.IsNullOrEmpty(ClientID);
            }
        }
        #endregion

        #region public function
       
        /// <summary>
        /// Stores a new id and returns the previous one; for example, storing A first returns
        /// string.Empty, and storing B next returns A. A null id throws ArgumentNullException.
        /// string.Empty is accepted, and it makes IsConnected false and every Call overload return
        /// its default without contacting the service.
        /// </summary>
        public string UpdateClientID(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");    
            }
              
            string oldId = string.Empty;

            lock (this)
            {
                // The read and the write share one lock, so the returned old id is exactly the one
                // replaced, even when two updates run at once.
                oldId = clientId;
                clientId = id;
            }
            return oldId;
        }



        #endregion

        #region private function

        /// <summary>
        /// Runs a call with no SynchronizationContext, restoring it after: a synchronous call made on
        /// the window thread must not wait for a reply that resumes on that blocked thread.
        /// </summary>
        private static TResult WithoutContext<TResult>(Func<TResult> call)
        {
            // The current context is saved before it is cleared, so the finally block can restore
            // exactly what the caller had, including null.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return call();
            }
            finally
            {
                // The context is restored even when call throws, so a caller on a UI thread keeps
                // its context after a failed call.
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <returns></returns>
        private static ClientServiceClient CreateClient() {
            // Builds the endpoint address by formatting the configured ServiceClientConfig address
            // and port into the ClientService URL template through CreateEndPoint. It uses a plain
            // BasicHttpBinding, so that binding's default reader quotas apply.
            return new ClientServiceClient(new BasicHttpBinding(), ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/ClientService"));
        }
        
        /// <summary>
        /// 处理WFC异常
        /// </summary>
        /// <param name="ex"></param>
        private void HandleCommunicationException<TResult>(CommunicationException ex, bool isStaticCall, TResult defaultResult) {
            //记录log
            ExceptionLogger.RecordInfo(ex);

            //检测方法的返回值为空，发生底层数据断网事件
            DetectAndRaiseNullResultNetBreak(ex, isStaticCall, defaultResult);
        }

        /// <summary>
        /// 处理超时异常
        /// </summary>
        /// <param name="ex"></param>
        private bool HandleTimeoutException(TimeoutException ex, bool isStaticCall) {
            //记录log
            ExceptionLogger.RecordInfo(ex);

            // NetBreak with reason Timeout is raised on every timeout, whatever defaultResult is,
            // before the caller decides whether to rethrow.
            DelegateHelper.RaiseEvent(NetBreak, this, new ServiceConnectionNetBreakEventArgs(NetBreakReason.Timeout, ex, isStaticCall));

            // Returns true, meaning the timeout is swallowed, unless the
            // RecordDumpWhenWcfException setting is true; the caller inverts this result into
            // isRethrow.
            return !IsRecordDumpWhenWcfException();
        }

        /// <summary>
        /// 检测方法的返回值为空，发生断网
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="error"></param>
        /// <param name="isStaticCall"></param>
        /// <param name="defaultResult"></param>
        /// <returns></returns>
        private bool DetectAndRaiseNullResultNetBreak<TResult>(Exception error, bool isStaticCall, TResult defaultResult) {
            // ReferenceEquals boxes a value-type default, so only a null reference or an empty
            // Nullable<T> counts. A null string default raises the event, while a default of 0 or
            // false does not.
            if (!object.ReferenceEquals(null, defaultResult)) {
                return false;
            }

            // Reason NullReturnValue tells handlers that the caller is about to receive null;
            // HandleCommunicationException ignores the bool this method returns.
            DelegateHelper.RaiseEvent(NetBreak, this, new ServiceConnectionNetBreakEventArgs(NetBreakReason.NullReturnValue, error, isStaticCall));
            return true;
        }

        /// <summary>
        /// 处理wcf异常
        /// </summary>
        private bool IsRecordDumpWhenWcfException() {
            // A missing or empty setting, or one bool.TryParse rejects such as 1 or yes, gives
            // false. TryParse accepts true in any letter case, so True also turns on rethrowing of
            // timeouts. The setting is looked up on each call.
            bool isRecordDumpWhenWcfException = false;
            string isRecordDumpWhenWcfExceptionKey = ConfigurationManager.AppSettings["RecordDumpWhenWcfException"];
            if (!string.IsNullOrEmpty(isRecordDumpWhenWcfExceptionKey)) {
                if (bool.TryParse(isRecordDumpWhenWcfExceptionKey, out isRecordDumpWhenWcfException)) {
                    if (isRecordDumpWhenWcfException)
                    {
                        return isRecordDumpWhenWcfException;
                    }
                }
            }
            return isRecordDumpWhenWcfException;
        }
        #endregion

        #region private data members
        /// <summary>
        /// Starts empty, so every Call overload returns its default until UpdateClientID stores a
        /// non-empty id; all reads and writes take the lock on this.
        /// </summary>
        private string clientId = string.Empty; 
        #endregion
    }
}
