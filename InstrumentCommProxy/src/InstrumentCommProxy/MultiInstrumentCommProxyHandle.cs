/*
 * Wraps one native multi-instrument communication handle and relays native result callbacks to
 * callbacks the application registers. The constructor binds three internal receivers (sample, Ctr
 * and Qcr results) to the handle delegate fields. Each receiver forwards to the matching notify
 * delegate, passing a GCHandle pointer to this object so the application can tell which proxy sent
 * the data. DealIVDNotifyEvt runs an optional registered preprocessing step on IVD events. The
 * finalizer releases the native handle if one was assigned.
 */
using System;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using static Quavito.MidCommLib.MidCommLib_Common;
namespace InstrumentCommProxy
{
    /// <summary>
    /// 多项目接口句柄
    /// </summary>
    class MultiInstrumentCommProxyHandle
    {
        /// <summary>
        /// 关闭多项目接口句柄
        /// </summary>
        /// <param name="handleComm"></param>
        [DllImport(@"MultiInstrumentCommunication.dll", EntryPoint = "MultiCommReleaseInstrumentCommunication", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern void ReleaseInstrumentComm(IntPtr handleComm);

        /// <summary>
        /// 多项目底层库接收样本结果回调接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDataRecvNotify dataRecvCallbackNotify;

        /// <summary>
        /// 多项目底层库接收仪器质控结果回调接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDataRecvNotify ctrRecvCallbackNotify;

        /// <summary>
        /// 多项目底层库接收校准结果回调接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDataRecvNotify qcrRecvCallbackNotify;

        /// <summary>
        /// C#内部处理样本结果回调接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDataRecvHandle dataRecvCallbackHandle;

        /// <summary>
        /// C#内部处理仪器质控结果回调接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDataRecvHandle ctrRecvCallbackHandle;

        /// <summary>
        /// C#内部处理校准结果回调接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDataRecvHandle qcrRecvCallbackHandle;

        /// <summary>
        /// C#内部处理IVD主机上传数据回调预处理接口
        /// </summary>
        public MultiInstrumentCommProxy.CallbackDealEvent dealRecvEventCallbackHandle;

        /// <summary>
        /// 多项目C#托管对象句柄（非托管对象）
        /// </summary>
        private IntPtr mraCommHandle = IntPtr.Zero;

        /// <summary>
        /// 多项目接口句柄管理类构造函数
        /// </summary>
        public MultiInstrumentCommProxyHandle()
        {
            // Holding these method-group delegates in fields keeps each one alive as long as this
            // object, which matters if they are handed to native code as function pointers.
            dataRecvCallbackHandle = HandleDataRecv;
            ctrRecvCallbackHandle = HandleCtrRecv;
            qcrRecvCallbackHandle = HandleQcrRecv;
            // Null means DealIVDNotifyEvt returns events unchanged until RegisterDealEvtCallback
            // supplies a handler.
            dealRecvEventCallbackHandle = null;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~MultiInstrumentCommProxyHandle()
        {
            // A zero handle means none was ever assigned, so there is nothing to release.
            if (mraCommHandle != IntPtr.Zero)
            {
                ReleaseInstrumentComm(mraCommHandle);
            }
        }

        /// <summary>
        /// C#多项目托管对象指针
        /// </summary>
        public IntPtr MultiCommHandle
        {
            set
            {
                // Assigning a new pointer overwrites the old one without releasing it; only the
                // last value is released by the finalizer.
                mraCommHandle = value;
            }
            get
            {
                return mraCommHandle;
            }
        }
      

        /// <summary>
        /// 多项目样本结果回调接口，将数据首地址交付给应用层
        /// </summary>
        /// <param name="ptrData">内存块存放地址首地址指针</param>
        void HandleDataRecv(IntPtr ptrData)
        {
            // The sample data pointer is passed on untouched, so the receiver reads the native
            // memory itself. Each call allocates a new normal GCHandle for this object, which the
            // receiver can turn back into the proxy with GCHandle.FromIntPtr(...).Target.
            // RegisterDataRecvCallback must run first, because the delegate is invoked without a
            // null check.
            dataRecvCallbackNotify(GCHandle.ToIntPtr(GCHandle.Alloc(this)), ptrData);
        }

        /// <summary>
        /// 注册获取样本结果回调函数
        /// </summary>
        public void RegisterDataRecvCallback(MultiInstrumentCommProxy.CallbackDataRecvNotify callback)
        {
            dataRecvCallbackNotify = callback;
        }


        #region 数据搬运预处理

        /// <summary>
        /// Resets the caller's struct in place through ref: every presence flag becomes false,
        /// every boundary, count and length becomes zero, and every data array becomes null. The
        /// struct is then in an empty state before fields are filled in.
        /// </summary>
        void InitPicResult(ref PicResult pr)
        {
            pr.bContainWbcHistoData = pr.bContainRbcHistoData = pr.bContainPltHistoData = pr.bContainDiffScatterData = pr.bContainBasoScatterData = pr.bContainEosHistoData = false;
            pr.nWbcLyLeft = pr.nWbcLyMid = pr.nWbcGranMid = pr.nWbcGranRight = 0;
            pr.nWbcLeft = pr.nWbcMid = pr.nWbcRight = 0;
            pr.nRbcLeft = pr.nRbcRight = 0;
            pr.nPltLeft = pr.nPltRight = 0;
            pr.nEosLeft = pr.nEosRight = 0;
            pr.nDiffNumber = pr.nBasoNumber = 0;
            pr.bIsWbcHistoInBmp = pr.bIsRbcHistoInBmp = pr.bIsPltHistoInBmp = pr.bIsScatterInBmp = pr.bIsEosHistoInBmp = false;

            pr.WbcHistoData = null;
            pr.WbcHistoBmpData = null;
            pr.RbcHistoData = null;
            pr.RbcHistoBmpData = null;
            pr.EosHistoBmpData = null;
            pr.EosHistoData = null;
            pr.PltHistoData = null;
            pr.RbcHistoBmpData = null;
            pr.PltHistoData = null;
            pr.PltHistoBmpData = null;
            pr.DiffScatterData = null;
            pr.DiffScatterBmpData = null;
            pr.BasoScatterData = null; pr.BasoScatterBmpData = null;
            pr.nDiffTotal = pr.nBasoTotal = pr.nWbcTotal = pr.nRbcTotal = pr.nPltTotal = pr.nEosTotal = 0;
            pr.nWbcHistoDataLen = pr.nWbcHistoMetaDataLen = 0;
            pr.nRbcHistoDataLen = pr.nRbcHistoMetaDataLen = 0;
            pr.nPltHistoDataLen = pr.nPltHistoMetaDataLen = 0;
            pr.nEosHistoDataLen = pr.nEosHistoMetaDataLen = 0;
        }


        string TranAnalyzeMode(string srdAnaMode)
        {
            string strAnaMode = "CD";
            try
            {
                // Maps the numeric mode text to a code: "0" gives "CD", "1" gives "C", "2" gives
                // "CDR". Any other number, such as "5", keeps the default "CD". A null string
                // converts to 0 and also yields "CD".
                switch (Convert.ToInt32(srdAnaMode))
                {
                    case 0:
                        strAnaMode = "CD";
                        break;
                    case 1:
                        strAnaMode = "C";
                        break;
                    case 2:
                        strAnaMode = "CDR";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // Non-numeric text such as "abc" throws FormatException, which is logged and
                // absorbed so "CD" is returned. Only exceptions judged critical are rethrown.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }

            return strAnaMode;
        }
        #endregion 数据搬运预处理

        /// <summary>
        /// 仪器质控结果回调接口，将结果搬运到C#托管层后交付给应用层
        /// </summary>
        /// <param name="ptrData"></param>
        void HandleCtrRecv(IntPtr ptrData)
        {       
            // Copies the native struct into a managed boxed CtrInfo, so the application receives a
            // GCHandle pointer to that managed copy rather than the native address. It must use
            // GCHandle.FromIntPtr, not PtrToStructure.
            CtrInfo pr  = (CtrInfo)Marshal.PtrToStructure(ptrData, typeof(CtrInfo));
            GCHandle gch = GCHandle.Alloc(pr);
            IntPtr ptrObj = GCHandle.ToIntPtr(gch);
            // The Ctr notify delegate must have been registered through RegisterCtrRecvCallback,
            // because it is invoked without a null check.
            ctrRecvCallbackNotify(GCHandle.ToIntPtr(GCHandle.Alloc(this)), ptrObj);
        }

        void HandleQcrRecv(IntPtr ptrData)
        {
            // Same copy-then-wrap pattern as HandleCtrRecv, applied to QcrResult.
            // RegisterQcrRecvCallback must be called before this runs.
            QcrResult pr = (QcrResult)Marshal.PtrToStructure(ptrData, typeof(QcrResult));
            GCHandle gch = GCHandle.Alloc(pr);
            IntPtr ptrObj = GCHandle.ToIntPtr(gch);
            qcrRecvCallbackNotify(GCHandle.ToIntPtr(GCHandle.Alloc(this)), ptrObj);
        }

        /// <summary>
        /// IVD上送任务预处理回调函数
        /// </summary>
        /// <param name="evt">入参，IVD上送的分析事件结构体首地址</param>
        /// <returns>出参，处理完成IVD上送的分析事件结构体首地址</returns>
        public IntPtr DealIVDNotifyEvt(IntPtr evt)
        {
            // The event passes through unchanged when no handler is registered or the pointer is
            // zero. Otherwise the handler's returned pointer replaces it.
            if (dealRecvEventCallbackHandle != null && evt != IntPtr.Zero)
                return dealRecvEventCallbackHandle(evt);
            else
                return evt;
        }
        /// <summary>
        /// 注册获取仪器质控结果回调函数
        /// </summary>
        public void RegisterCtrRecvCallback(MultiInstrumentCommProxy.CallbackDataRecvNotify callback)
        {
            ctrRecvCallbackNotify = callback;
        }

        /// <summary>
        ///注册获取仪器校准动作的质控结果回调函数
        /// </summary>
        public void RegisterQcrRecvCallback(MultiInstrumentCommProxy.CallbackDataRecvNotify callback)
        {
            qcrRecvCallbackNotify = callback;
        }

        /// <summary>
        /// 注册预处理回调函数
        /// </summary>
        public void RegisterDealEvtCallback(MultiInstrumentCommProxy.CallbackDealEvent callback)
        {
            dealRecvEventCallbackHandle = callback;
        }
    }
}
