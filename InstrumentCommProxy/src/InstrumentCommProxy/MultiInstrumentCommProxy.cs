/*
 * Static bridge between managed callers and the native MultiInstrumentCommunication library.
 * CreateInstrumentCommunication registers the native log callback on its first call, asks the
 * library for a native handle, wraps that handle in a MultiInstrumentCommProxyHandle and returns a
 * GCHandle pointer to the wrapper rather than the native handle itself. Each handle-taking method
 * turns that pointer back into the wrapper, returns early with false, zero, IntPtr.Zero or nothing
 * when it gets no wrapper, and otherwise acts through the wrapper. Most of them do this by
 * forwarding the wrapper's stored native handle. The Ctr, Qcr and deal-event registrations and the
 * IVD notify read also go through the wrapper's own members.
 */
using System;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;

namespace InstrumentCommProxy
{
    public class MultiInstrumentCommProxy
    {
        /// <summary>
        /// Set by the first CreateInstrumentCommunication call, so the log callback is registered
        /// with the native library only once, however many instruments are created afterwards.
        /// </summary>
        private static bool bInitLogCallback = false;

        /// <summary>
        /// Holds the delegate whose function pointer is handed to native code. Keeping it in a
        /// static field stops the garbage collector from reclaiming it while the native library can
        /// still call through that pointer.
        /// </summary>
        private static CallbackLogString logStringCallback;

        static MultiInstrumentCommProxy()
        {
        }



        /// <summary>
        /// Cdecl on these delegate types makes the function pointers the native library receives
        /// use the same calling convention as the imports below. A mismatch would unbalance the
        /// stack on each callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackCommunicationStatusNotify(int status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackDataRecvHandle(IntPtr ptrData);

        /// <summary>
        /// Two-argument form that callers supply to the Ctr and Qcr receive registrations. The
        /// native registration functions take the one-argument CallbackDataRecvHandle instead, so
        /// delegates of this type are handed to the wrapper and never reach native code directly.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackDataRecvNotify(IntPtr handle, IntPtr ptrData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr CallbackDealEvent(IntPtr ptrData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackLogString(IntPtr ptrData);


        /// <summary>
        /// Each import here uses Cdecl and no CharSet, so strings go out as ANSI, and the bool
        /// results use the default 4-byte Win32 BOOL conversion.
        /// </summary>
        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MultiCommInitialize();

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MultiCommUninitialize();

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MultiCommRegisterLogStringCallback(CallbackLogString callback);


        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MultiCommCreateInstrumentCommunication(string analyzerName, string analyzerSerlNo, int protocolType);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MultiCommBeginConnectNetClient(IntPtr handle, string strIP, int port);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MultiCommRegisterCommunicationStatusEventCallback(IntPtr handle, CallbackCommunicationStatusNotify callback);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MultiCommRegisterCtrRecvEventCallback(IntPtr handle, CallbackDataRecvHandle callback);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool MultiCommRegisterQcrRecvEventCallback(IntPtr handle, CallbackDataRecvHandle callback);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MultiCommReleaseInstrumentCommunication(IntPtr handle);


        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MultiCommGetIVDNotify(IntPtr handle);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MultiCommReleaseIVDEvtNotify(IntPtr evt);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MultiCommWakeIVDEvt(IntPtr evt);


        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int MultiCommReplyUpdateQCSingleSet(IntPtr handle, IntPtr ack);

        [DllImport("MultiInstrumentCommunication.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int MultiCommReplyCommonWorklist(IntPtr handle, IntPtr ack);


        public static void InitializeCommunicationLib()
        {
            MultiCommInitialize();
        }

        public static void UninitializeCommunicationLib()
        {
            MultiCommUninitialize();
        }

        /// <summary>
        /// 获取IVDGCHandle对象
        /// </summary>
        /// <param name="handle"></param>
        private static MultiInstrumentCommProxyHandle GetProxyHandleFromGCHandle(IntPtr handle)
        {
            // A zero pointer means no handle. GCHandle.FromIntPtr throws on IntPtr.Zero, so this
            // check turns that case into a null result, and every caller answers null with an
            // early return.
            if (IntPtr.Zero == handle)
            {
                return null;
            }

            GCHandle IVDhandle = GCHandle.FromIntPtr(handle);
            // The cast throws InvalidCastException if the GCHandle targets an object of another
            // type.
            return (MultiInstrumentCommProxyHandle)IVDhandle.Target;
        }

        /// <summary>
        /// 回调函数（日志callback）
        /// </summary>
        /// <param name="ptrData"></param>
        private static void CallbackLogStringHandle(IntPtr ptrData)
        {
            // Copies the native ANSI text into a managed string before logging, so nothing here
            // holds on to the native buffer after the callback returns.
            string info = Marshal.PtrToStringAnsi(ptrData);

            //实时日志输出
            GenericLogger<TraceLogger>.RecordInfo(info);
        }




        public static IntPtr CreateInstrumentCommunication(string analyzerName, string analyzerSerlNo, int protocolType)
        {
            // The check and the assignment are in this order so the registration below runs once,
            // on the first instrument created.
            if (false == bInitLogCallback)
            {
                ///===注册日志回调信息===
                bInitLogCallback = true;
                logStringCallback = new CallbackLogString(CallbackLogStringHandle);
                MultiCommRegisterLogStringCallback(logStringCallback);
            }

            //句柄实例
            IntPtr proxyHandlePtr = IntPtr.Zero;
            IntPtr MultiCommHandle = IntPtr.Zero;

            // The native result is wrapped without any check, so a non-zero return from this
            // method does not by itself show that the native create gave a non-zero handle.
            MultiCommHandle = MultiCommCreateInstrumentCommunication(analyzerName, analyzerSerlNo, protocolType);

            //为句柄实例赋值
            MultiInstrumentCommProxyHandle proxyHandle = new MultiInstrumentCommProxyHandle();
            proxyHandle.MultiCommHandle = MultiCommHandle;
            
            //转换成handle 类型的句柄
            GCHandle handle = GCHandle.Alloc(proxyHandle);
            proxyHandlePtr = GCHandle.ToIntPtr(handle);

            return proxyHandlePtr;
        }

        public static void ReleaseInstrumentCommunication(IntPtr handle)
        {
            // The wrapper is resolved first because the native release needs the native handle,
            // not the GCHandle pointer that callers hold.
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return;
            }

            MultiCommReleaseInstrumentCommunication(h.MultiCommHandle);
        }



        public static void WakeIVDEvt(IntPtr handle)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return;
            }

            MultiCommWakeIVDEvt(h.MultiCommHandle);
        }

        public static void RegisterCommStatusEventCallback(IntPtr handle, CallbackCommunicationStatusNotify callback)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return;
            }

            MultiCommRegisterCommunicationStatusEventCallback(h.MultiCommHandle, callback);
        }



        public static void RegisterCtrRecvEventCallback(IntPtr handle, CallbackDataRecvNotify callback)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return;
            }

            // The caller's two-argument delegate is first given to the wrapper. Only then is the
            // wrapper's ctrRecvCallbackHandle, which is of the native one-argument type, passed to
            // the library.
            h.RegisterCtrRecvCallback(callback);
            MultiCommRegisterCtrRecvEventCallback(h.MultiCommHandle, h.ctrRecvCallbackHandle);
        }

        public static void RegisterQcrRecvEventCallback(IntPtr handle, CallbackDataRecvNotify callback)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return;
            }

            // Same order as the Ctr registration: first the wrapper, then the wrapper's
            // qcrRecvCallbackHandle goes to the native library.
            h.RegisterQcrRecvCallback(callback);
            MultiCommRegisterQcrRecvEventCallback(h.MultiCommHandle, h.qcrRecvCallbackHandle);
        }

        public static void RegisterDealRecvedEventCallback(IntPtr handle, CallbackDealEvent callback)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return;
            }

            // The delegate is stored on the wrapper only. No native registration call is made
            // here, unlike the Ctr and Qcr registrations.
            h.RegisterDealEvtCallback(callback);
        }



        public static bool BeginConnectNetClient(IntPtr handle, string strIP, int port)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return false;
            }

            return MultiCommBeginConnectNetClient(h.MultiCommHandle, strIP, port);
        }

        public static IntPtr GetIVDNotify(IntPtr handle)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return IntPtr.Zero;
            }

            // The library gives a raw event pointer for the native handle. Callers get the value
            // the wrapper's DealIVDNotifyEvt returns for it, not the raw pointer.
            IntPtr ptrEvt = MultiCommGetIVDNotify(h.MultiCommHandle);

            return h.DealIVDNotifyEvt(ptrEvt);
        }

        public static void ReleaseIVDEvtNotify(IntPtr evt)
        {
            // Takes the event pointer directly and resolves no wrapper, unlike the handle-taking
            // methods.
            MultiCommReleaseIVDEvtNotify(evt);
        }

        public static int ReplyUpdateQCSingleSet(IntPtr handle, IntPtr ack)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return 0;
            }

            return MultiCommReplyUpdateQCSingleSet(h.MultiCommHandle, ack);
        }

        public static int ReplyCommonWorklist(IntPtr handle, IntPtr ack)
        {
            MultiInstrumentCommProxyHandle h = GetProxyHandleFromGCHandle(handle);
            if (null == h)
            {
                return 0;
            }

            return MultiCommReplyCommonWorklist(h.MultiCommHandle, ack);
        }


    }
}
