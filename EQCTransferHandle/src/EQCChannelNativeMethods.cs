/*
 * Declares the cdecl P/Invoke entry points of a native file-based communication library.
 * CreateICommunicationChannel yields a handle, which Request, Response and ReleaseRspBuffer take
 * as their first argument, and DeleteICommunicationChannel ends it. The private constructor keeps
 * the class from being instantiated.
 */
using System;
using System.Runtime.InteropServices;


namespace EQCTransferHandle
{
    public class EQCChannelNativeMethods
    {    
        private const string DllName = "CommunicationBasedOnFile.dll";
        
        /// <summary>
        /// If a delegate of this type is handed to native code, the managed side must keep it
        /// referenced for as long as the channel lives, or the garbage collector may reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	     public delegate bool CallbackRequestArrived([MarshalAs(UnmanagedType.LPStr)]string reqId,
           ref EQCChannelDataDefine.BinaryData request);


        /// <summary>
        /// Returns IntPtr.Zero when creation fails; Open relies on that to report failure.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr CreateICommunicationChannel(
            [In, MarshalAs(UnmanagedType.LPStr)] string channelId, 
            [In, MarshalAs(UnmanagedType.LPStr)] string myId,  
            [MarshalAs(UnmanagedType.FunctionPtr)] CallbackRequestArrived requestCallback);


        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void DeleteICommunicationChannel(IntPtr pICommunication);

        
        /// <summary>
        /// Fills rsp by reference. The wrapper judges success from rsp.commResult, not from this
        /// bool.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Request(
             IntPtr pICommunication, 
             ref EQCChannelDataDefine.BinaryData req, 
             ref EQCChannelDataDefine.ResponseResult rsp, 
             int timeOutMillisecond);


        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool Response(IntPtr pICommunication,
            [MarshalAs(UnmanagedType.LPStr)] string reqId, 
            ref EQCChannelDataDefine.BinaryData rsp);


        /// <summary>
        /// Takes back the buffer behind a ResponseResult obtained from Request on the same handle.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ReleaseRspBuffer(
                IntPtr pICommunication,
              ref EQCChannelDataDefine.ResponseResult rsp);


        private EQCChannelNativeMethods()
        {
        }
    }
}
