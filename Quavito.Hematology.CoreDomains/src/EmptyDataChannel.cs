/*
 * Provides a placeholder data channel that satisfies IDataChannel without any connection, so
 * callers keep running when no real channel exists. Open reports success, while NetState still
 * reads OffLine and VersionStatus reads None. Each confirmation and synchronization method returns
 * false without using its arguments, and the CRP correction returns null. Nothing in this class
 * raises its events. Two protected getters hand derived classes the current delegates of the
 * third-party scanning and blood-result events, because C# only lets the declaring class invoke an
 * event directly. Most members are virtual so a derived channel can replace only the parts it
 * supports.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using static Quavito.Hematology.Libcommport.DataTransNativeMethods;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 空的数据通道类
    /// <remarks>用于没有数据通道的情形下，使程序的运行不受影响</remarks>
    /// </summary>
    public class EmptyDataChannel : IDataChannel
    {
        /// <summary>
        /// Defaults to false; derived channels can override it to report true.
        /// </summary>
        public virtual bool AckWithInnerID => false;

        #region 事件声明

        /// <summary>
        /// 工作单请求事件
        /// </summary> 
        public event EventHandler<AnalyzerQueryEventArgs> QueryWorkSheet;
        /// <summary>
        /// 工作单请求事件
        /// </summary> 
        public event EventHandler<AnalyzerQueryWorklistEventArgs> QueryWorkSheetMulti;
        /// <summary>
        /// 试管状态发生改变事件事件
        /// </summary> 
        public event EventHandler<TubeOrderChangedEventArgs> WorkSheetStateChange;
        /// <summary>
        /// 血常规结果返回事件
        /// </summary> 
        public event EventHandler<BaseResultEventArgs> BloodCtrArrived;
        /// <summary>
        /// 血常规错误结果返回事件
        /// </summary> 
        public event EventHandler<ErrorCountResultEventArgs> ErrorCtrArrived;
        /// <summary>
        /// 质控（血液,B50）结果返回事件
        /// </summary> 
        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrivedUnsafe;
        /// <summary>
        /// 质控结果返回事件（新协议）
        /// </summary>
        public event EventHandler<AnalyzerQCResultEventArgs> BloodQcrArrived;
        /// <summary>
        /// 质控返回事件
        /// </summary> 
        public event EventHandler<DataCenterHandleCrpQcrArrivedEventArgs> CrpQcrArrivedUnsafe;
        /// <summary>
        /// 查询参数结果返回事件
        /// </summary>
        public event EventHandler<QueryParamResultEventArgs> QueryParamResult;

        /// <summary>
        /// CRP结果返回事件
        /// </summary> 
        public event EventHandler<CRPResultEventArgs> BloodCRPArrivedUnsafe;
        /// <summary>
        /// CRP错误结果返回事件
        /// </summary> 
        public event EventHandler<DataCenterHandleBloodCRPArrivedEventArgs> ErrorBloodCRPArrivedUnsafe;
        /// <summary>
        /// 开始计数事件
        /// </summary> 
        public event EventHandler<DataCenterHandleStartCountingEventArgs> StartCounting;
        /// <summary>
        /// 推片结果事件
        /// </summary> 
        public event EventHandler<SmearResultEventArgs> SmearResultArrived;
        /// <summary>
        /// 推片错误结果事件
        /// </summary> 
        public event EventHandler<DataCenterHandleSmearResultArrivedEventArgs> ErrorSmearResultArrived;
        /// <summary>
        /// 网络状态改变事件
        /// </summary> 
        public event EventHandler<NetStateEventArgs> NetStateChanged;
        /// <summary>
        /// 确认IVD序列号事件
        /// </summary> 
        public event EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> ConfirmIvdSerialno;

        public event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;

        /// <summary>
        /// This event is exposed to derived classes through GetThirdPartyScanningQueryHandler,
        /// because they cannot invoke it directly.
        /// </summary>
        public event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;

        #endregion

        /// <summary>
        /// 获取通讯机状态
        /// </summary>
        public virtual NetState NetState => NetState.OffLine;

        /// <summary>
        /// 获取版本状态
        /// </summary>
        public virtual VersionStatus VersionStatus => VersionStatus.None;

        /// <summary>
        /// The only constructor is internal, so instances and derived classes can only be created
        /// inside this assembly or in assemblies granted access to its internals.
        /// </summary>
        internal EmptyDataChannel()
        {
        }

        /// <summary>
        /// 打开连接对象
        /// </summary>
        public virtual bool Open(string ip,
            int port,
            string receiveDir,
            string sendDir,
            string dataDirPath,
            Quavito.Hematology.CommonTypes.InstrumentType type,
            string protocolType = "")
        {
            // Returns true without reading any argument, so a caller proceeds as if it opened
            // successfully. NetState still reports OffLine afterwards.
            return true;
        }

        /// <summary>
        /// 设置仪器序列号
        /// </summary>
        /// <param name="serlNo"></param>
        public void SetInstrumentSerlNo(string serlNo)
        {
        }

        /// <summary>
        /// 关闭连接对象
        /// </summary>
        public virtual void Close()
        {
        }

        /// <summary>
        /// 获取已激活的IVD列表（始终为空）
        /// </summary>
        public virtual IList<string> ActiveIvds => new List<string>();

        /// <summary>
        /// 更新质控设置
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual ReasonResult UpdateQCLJSingalSet(QCLJSetData data)
        {
            // Ignores data and returns the shared ReasonResult.Empty value.
            return ReasonResult.Empty;
        }


        /// <summary>
        /// 发送修正CRP项目命令
        /// </summary>
        /// <param name="cmd"></param>
        public virtual AckCorrectCrp? CorrectCrpResult(CmdCorrectCrp cmd)
        {
            // The return type is a nullable acknowledgement. Null stands for no acknowledgement,
            // since nothing is sent.
            return null;
        }

        /// <summary>
        /// 同步仪器通信机时间
        /// </summary>
        public virtual bool SynchronizeTime()
        {
            // Always false, because no communicator exists to synchronize with.
            return false;
        }

        /// <summary>
        /// 同意推片结果上载
        /// </summary>
        /// <param name="analyzerResult"></param>
        /// <param name="innerID"></param>
        public virtual bool DataCenterConfirmSmearResult(AnalyzerSmearResult analyzerResult, string innerID)
        {
            // Returns false whatever the result or innerID is, so a caller that checks the return
            // value sees an unconfirmed upload.
            return false;
        }

        /// <summary>
        /// 同意推片错误结果上载
        /// </summary>
        /// <param name="evtSmearResult"></param>
        public virtual bool DataCenterConfirmErrorSmearResult(EvtSmearResult evtSmearResult)
        {
            // Same pattern as the other confirmations: the error smear result is ignored and false
            // is returned.
            return false;
        }

        public virtual bool DataCenterConfirmErrorCRPResult(CtrCRP ctrCRP)
        {
            // Ignores ctrCRP and returns false, like the other confirmations.
            return false;
        }

        public virtual bool DataCenterConfirmCRPResult(AnalyzerCrpResult analyzerResult, string innerID)
        {
            // Ignores the CRP result and innerID and returns false.
            return false;
        }

        /// <summary>
        /// 同意血常规结果上载
        /// </summary>
        /// <param name="analyzerResult"></param>
        /// <param name="innerID"></param>
        public virtual bool DataCenterConfirmCtrResult(object analyzerResult, string innerID)
        {
            // The result is typed as object and is never inspected, so any value, including null,
            // gives false.
            return false;
        }

        /// <summary>
        /// 同意血常规错误结果上载
        /// </summary>
        /// <param name="errorCountResult"></param>
        public virtual bool DataCenterConfirmErrorCtrResult(ErrorCountResult errorCountResult)
        {
            // Ignores errorCountResult and returns false.
            return false;
        }

        /// <summary>
        /// Not virtual, so a derived class can only hide this method with new. A call made through
        /// an EmptyDataChannel reference still reaches this false-returning version.
        /// </summary>
        public bool DataCenterConfirmQCSingleSetResult(CmdSetCommonQcLjSingleFile cmd, bool isOk)
        {
            return false;
        }

        /// <summary>
        /// 同意质控的上载
        /// </summary>
        /// <param name="analyzerQCResult"></param>
        /// <param name="innerID"></param>
        /// <param name="testTime"></param>
        public virtual bool DataCenterConfirmQcrResult(AnalyzerQCResult analyzerQCResult, string innerID, DateTime? testTime)
        {
            // The optional testTime, including null, makes no difference: false is returned.
            return false;
        }

        /// <summary>
        /// Also non-virtual. It returns false without reading the status.
        /// </summary>
        public bool DataCenterSynchronizeQCOutOfControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus)
        {
            return false;
        }

        protected EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> GetThirdPartyScanningQueryHandler()
        {
            // Returns the event's current delegate, which is null when nothing has subscribed.
            // Callers must null-check before invoking it.
            return AnalyzerThirdPartyScanningQueryWorkSheet;
        }

        /// <summary>
        /// 获取血细胞的结果的Event的Handler
        /// </summary>
        /// <returns></returns>
        protected EventHandler<BaseResultEventArgs> GetBloodResultArrivedHandler()
        {
            // Derived classes call this to raise BloodCtrArrived. The result is null with no
            // subscribers.
            return BloodCtrArrived;
        }
    }
}
