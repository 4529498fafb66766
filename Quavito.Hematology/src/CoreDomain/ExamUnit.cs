/*
 * Manages the network side of an exam unit: it holds a list of deployed IVD devices and a LabXpert
 * endpoint, opens a data and a control channel for each distinct device IP, and answers one-key
 * detection requests. StartMonitor opens a DetectIPServiceHandle whose RequestIP callback starts a
 * background run on a CancellationThread. That run discovers devices through native calls, gives
 * each distinct IP a data port and a control port 100 higher, replies the ports to the requesting
 * address and raises MonitorFinish with the result. DeployExamUnit takes an ExamUnitInfo of that
 * shape, closes the open channels and rebuilds the device list and LabXpert address, and
 * StartExamUnit then opens channels for the new list. The property accessors and the start, stop
 * and deploy steps guard shared state with lock(this), while the detection run reads and clears
 * monitorOnKeyDetect without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonType;
using Quavito.Hematology.DataUploadService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.DataDownloadService;
using Quavito.Hematology.SqlDAL;
using Quavito.Hematology.Utils;
using System.Threading;
using Quavito.Hematology.Libcommport.Resource;
using Quavito.Hematology.Libcommport.Util;
using Quavito.Hematology.Libcommport.ResourceCollector;
using System.Threading.Tasks;

namespace Quavito.Hematology.CoreDomain
{
#pragma warning disable 0168
#pragma warning disable 0162
    internal class ExamUnit : IExamUnit
    {
        /// <summary>
        /// Set once by the constructor and then only read, because the Identify setter discards its
        /// value.
        /// </summary>
        private string identify = string.Empty;
        /// <summary>
        /// Holds the concrete type because DeployExamUnitPhase2 writes its IPAdress directly; it
        /// must be set through LabXpertService before a deploy.
        /// </summary>
        private LabXpert labXpert;
        /// <summary>
        /// Devices whose channels StartExamUnit opens; DeployExamUnitPhase2 clears and refills it
        /// in place under the lock.
        /// </summary>
        private List<IVD> deployIvds = new List<IVD>();
        /// <summary>
        /// One shared options object passed to every channel that StartExamUnit establishes.
        /// </summary>
        private ConnectionOptions connectionOption = new ConnectionOptions();
        /// <summary>
        /// Holds two channels per distinct IP, data first and then control; StopExamUnit disposes
        /// them and sets the field to null until the next start.
        /// </summary>
        private List<BiDirectTransmitor> biDirectTransmitorTable = new List<BiDirectTransmitor>();
        /// <summary>
        /// Non-null only between a successful StartMonitor and the next StopMonitor; Reply2LabXpert
        /// sends replies through it.
        /// </summary>
        private DetectIPServiceHandle detectIpHandle;
        /// <summary>
        /// Acts as a gate: while non-null, a detection run is in progress and new detection
        /// requests are ignored.
        /// </summary>
        private CancellationThread monitorOnKeyDetect;

        /// <summary>
        /// Although size of ipInfo is 48. But Control port offset 100 of Data port to avoid conflict
        /// </summary>
        private const int ASSIGNEDCONTROLPORTSTEP = 100;

        /// <summary>
        /// Raised when the one key detection has finished
        /// </summary>
        public event EventHandler<MonitorFinishEventArgs> MonitorFinish;

        /// <summary>
        /// The construction function,Use polymorphism in the program. 
        /// </summary>
        /// <param name="id">IVm`s Id</param>
        public ExamUnit(string id)
        {
            // Only assignment of the identity; later writes through Identify have no effect.
            this.identify = id;
        }

        /// <summary>
        /// The Property of ivm identity
        /// </summary>
        public string Identify
        {
            get { return identify; }
            // The setter is empty, so any value assigned through the property is dropped.
            set { }
        }

        /// <summary>
        /// Property of IVM
        /// </summary>
        public List<IIVD> IVDDevice
        {
            get
            {
                lock (this)
                {
                    // Returns a new list, so callers can enumerate it without holding the lock,
                    // and changes to the list do not reach deployIvds.
                    return this.deployIvds.ToList<IIVD>();
                }
            }
            set
            {

                lock (this)
                {
                    // Every element must be an IVD: ToList enumerates the Cast, so a different
                    // IIVD implementation throws InvalidCastException here, and a null list throws
                    // ArgumentNullException.
                    this.deployIvds = value.Cast<IVD>().ToList();
                }
            }
        }

        /// <summary>
        /// The Property of labxpert
        /// </summary>
        public ILabXpert LabXpertService
        {
            get
            {
                lock (this)
                {
                    return this.labXpert;
                }

            }
            set
            {
                lock (this)
                {
                    // Casting throws InvalidCastException for any ILabXpert that is not a
                    // LabXpert; null passes through and later makes DeployExamUnitPhase2 fail.
                    this.labXpert = (LabXpert)value;
                }
            }
        }

        /// <summary>
        /// Start examunitr, for each ivd & LabXpert, open their serverData&dispatch port
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">ivd is null</exception>
        /// <exception cref="InsufficientMemoryException">Insufficient Memory</exception>
        /// <exception cref="ArgumentOutOfRangeException">Port Parameter is incorrect</exception>
        public bool StartExamUnit()
        {
            lock (this)
            {
                // With no devices deployed nothing is opened and the channel table is left as it
                // was, yet the start still counts as successful.
                if (this.deployIvds.ToArray().Length == 0)
                {
                    TraceLogger.RecordInfo(string.Format("StartExamUnit(): inUseIVDNum is {0}.", this.deployIvds.ToArray().Length));

                    return true;
                }

                // This drops references to channels from an earlier start without disposing them,
                // so StopExamUnit is called before a second start.
                this.biDirectTransmitorTable = new List<BiDirectTransmitor>();
                List<string> ipGroup = new List<string>();
                ipGroup.Clear();

                // Each IVDDevice[i] access below takes the same lock again, which works because
                // Monitor locks are re-entrant, and builds a fresh copy of the list.
                for (int i = 0; i < deployIvds.ToArray().Length; i++)
                {
                    BiDirectTransmitor biDirectTransmitor;
                    BiDirectTransmitor biDirectTransmitorDispath;
                    try
                    {
                        // Only the first device at each IP opens channels. For example, with
                        // devices at A, A and B, channels open for A and B only, which matches
                        // AssignPort giving every device at one IP the same ports.
                        if (ipGroup.Contains(this.IVDDevice[i].IPAdress))
                        {
                            continue;
                        }

                        biDirectTransmitor = new BiDirectTransmitor();
                        // The data channel listens on the device's assigned data port and pairs
                        // with the fixed port 10800, which the log records as the client port.
                        biDirectTransmitor.EstablishBiDirectTransmitChannel(
                            this.IVDDevice[i].AssignedDataPort,
                            this.IVDDevice[i].IPAdress,
                            10800,
                            this.connectionOption);

                        this.biDirectTransmitorTable.Add(biDirectTransmitor);
                        TraceLogger.RecordInfo(
                            "StartExamUnit(): Start examUnit succeed.the portServer is {0}, the ipClient is {1}, the portClient is {2}",
                            this.IVDDevice[i].AssignedDataPort,
                            this.IVDDevice[i].IPAdress,
                            10800);

                        biDirectTransmitorDispath = new BiDirectTransmitor();
                        // The control channel uses the assigned control port and the fixed client
                        // port 10900; both channels of an IP are added before the IP counts as
                        // done.
                        biDirectTransmitorDispath.EstablishBiDirectTransmitChannel(
                            this.IVDDevice[i].AssignedControlPort,
                            this.IVDDevice[i].IPAdress,
                            10900,
                            this.connectionOption);

                        this.biDirectTransmitorTable.Add(biDirectTransmitorDispath);
                        TraceLogger.RecordInfo(
                            "StartExamUnit(): Start examUnit succeed.the portServer is {0}, the ipClient is {1}, the portClient is {2}",
                            this.IVDDevice[i].AssignedControlPort,
                            this.IVDDevice[i].IPAdress,
                            10900);

                        // The IP is recorded only after both channels are in the table, so a throw
                        // partway leaves the IP free for a later device at the same address.
                        ipGroup.Add(this.IVDDevice[i].IPAdress);
                    }
                    catch (ObjectDisposedException exceptionObjectDisposed)
                    {
                        ExceptionLogger.RecordInfo(exceptionObjectDisposed);
                        // Only ObjectDisposedException ends the start with false. Channels already
                        // added stay in the table for StopExamUnit to dispose, and other
                        // exceptions propagate out of the lock.
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Stop ExamUnit, close all the communition port.
        /// </summary>
        /// <returns>true-Stop successful; false-failed</returns>
        public bool StopExamUnit()
        {
            lock (this)
            {
                // A null table (after a previous stop) or an empty one means there is nothing to
                // close.
                if (this.biDirectTransmitorTable == null
                    || this.biDirectTransmitorTable.ToArray().Length == 0)
                {
                    return true;
                }

                try
                {
                    // Parallelly dispose BiDirectTransmitor
                    List<Task> tasks = new List<Task>();
                    if (this.biDirectTransmitorTable != null)
                    {
                        // Performance
                        tasks.AddRange(this.biDirectTransmitorTable.Select(transmitor => Task.Factory.StartNew(() => transmitor.Dispose())));
                    }

                    // If any Dispose throws, WaitAll throws an AggregateException after all tasks
                    // end, and the finally block still runs.
                    Task.WaitAll(tasks.ToArray());

                    TraceLogger.RecordInfo("StopExamUnit(): Stop examUnit succeed.");
                    return true;
                }
                finally
                {
                    // The table is dropped even when disposal failed, so a repeated stop returns
                    // true at once and the next StartExamUnit builds a new table.
                    if (this.biDirectTransmitorTable != null)
                    {
                        // Setting null after dispose the containers;
                        this.biDirectTransmitorTable = null;
                    }
                }
            }
        }

        /// <summary>
        /// Start the monitoring of one key configuration
        /// </summary>
        /// <returns></returns>
        public bool StartMonitor()
        {
            lock (this)
            {
                // A new handle is created on every call, and the detection handler is attached
                // before Open so it is already in place once the handle is open.
                this.detectIpHandle = new DetectIPServiceHandle();
                this.detectIpHandle.RequestIP += this.OnOneKeyPortGenerate;
                
                // Opens with the IPINFO_IDEL_TIME_OUT type and port 60001, the same port
                // DetectIVDs later passes to the native detection call.
                bool result = this.detectIpHandle.Open(IPDetectNativeMethods.DetectIPType.IPINFO_IDEL_TIME_OUT, 60001, string.Empty);
                if (!result)
                {
                    // Set the invalid state if handle open failed
                    this.detectIpHandle = null;

                    TraceLogger.RecordInfo("StartMonitor(): detectIpHandle open failed.");
                    return false;
                }

                TraceLogger.RecordInfo("StartMonitor(): detectIpHandle open succeed.");
                return true;
            }
        }
        
        /// <summary>
        /// Stop the monitor, stop the monitor thread and monitor event handler
        /// </summary>
        /// <returns></returns>
        public bool StopMonitor()
        {
            CancellationThread oneKeyThreadDisposeTemp = null;
            DetectIPServiceHandle detectIpHandleDisposeTemp = null;

            try
            {
                lock (this)
                {
                    // No handle means the monitor is not running, so stopping counts as
                    // successful.
                    if (null == this.detectIpHandle)
                    {
                        TraceLogger.RecordInfo(string.Format("StopMonitor(): detectIpHandle is null."));
                        return true;
                    }

                    // A missing worker thread is only logged, because a handle can be open while
                    // no detection run is in progress.
                    if (null == this.monitorOnKeyDetect)
                    {
                        TraceLogger.RecordInfo(string.Format("StopMonitor(): monitorOnKeyDetect is null."));
                    }

                    // Both references are moved into locals and the fields are cleared under the
                    // lock, so other callers at once see the monitor as stopped.
                    oneKeyThreadDisposeTemp = this.monitorOnKeyDetect;
                    this.monitorOnKeyDetect = null;

                    detectIpHandleDisposeTemp = this.detectIpHandle;
                    this.detectIpHandle = null;

                    TraceLogger.RecordInfo("StopMonitor(): Stop monitor succeed.");
                    return true;
                }
            }
            finally
            {
                // Stopping the thread and disposing the handle happen in finally, outside the
                // lock, so a slow teardown does not block other lock(this) callers.
                if (null != oneKeyThreadDisposeTemp)
                {
                    oneKeyThreadDisposeTemp.StopThreadAndDispose();
                }

                if (null != detectIpHandleDisposeTemp)
                {
                    // The handler is detached before Dispose so the handle no longer holds a
                    // reference back to this unit.
                    detectIpHandleDisposeTemp.RequestIP -= this.OnOneKeyPortGenerate;
                    detectIpHandleDisposeTemp.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deploy examunit, including stop monitor and examunit, write ivm,labXpert infomation and start monitor.
        /// </summary>
        /// <param name="dectingInfos">the Info that is dected</param>
        /// <returns>the deploy result</returns>
        public bool DeployExamUnit(ExamUnitInfo dectingInfos)
        {
            // The device list must exist because phase 2 clears and refills it in place.
            if (this.deployIvds == null)
            {
                throw new InvalidOperationException("DeployExamUnit(): ivd");
            }

            // A null ExamUnitInfo is rejected before any channel is closed, so a bad call leaves
            // the running state untouched.
            if (dectingInfos == null)
            {
                throw new InvalidOperationException("DeployExamUnit(): ivdsInfo");
            }
            
            // Stop the execute of ExamUnit in phase1
            this.DeployExamUnitPhase1();
            
            // Write the IVM,LabXpert infomation in phase2
            this.DeployExamUnitPhase2(dectingInfos);

            // The monitor is neither stopped nor restarted here, and the channels stay closed
            // until StartExamUnit is called for the new device list.
            return true;
        }

        /// <summary>
        /// Deployment first step
        /// </summary>
        private void DeployExamUnitPhase1()
        {
            // Stop all the transmit channel
            this.StopExamUnit();
        }

        /// <summary>
        /// Deployment second step
        /// </summary>
        /// <param name="dectingInfos"></param>
        private void DeployExamUnitPhase2(ExamUnitInfo dectingInfos)
        {
            IVD ivd;
            
            lock (this)
            {
                // The list object stays the same and only its contents are replaced, under the
                // same lock the property getters use.
                this.deployIvds.Clear();

                foreach (var item in dectingInfos.IVDInfo)
                {
                    // Each deployed device gets a fresh Guid identity, so a redeploy never reuses
                    // identities even for the same serial number.
                    ivd = new IVD(Guid.NewGuid().ToString());

                    ivd.IPAdress = item.IPAdress;
                    ivd.SerialNo = item.SerialNo;
                    ivd.AssignedDataPort = item.AssignedDataPort;
                    ivd.AssignedControlPort = item.AssignedControlPort;
                    // The detection type enum is stored as its integer value on the IVD.
                    ivd.DetectIpType = (int)item.DetectIpType;

                    this.deployIvds.Add(ivd);
                }
                
                // Refresh the IP address of LabXpert
                this.labXpert.IPAdress = dectingInfos.LabXpertBasicInfo.IPAdress;
            }
        }
        
        /// <summary>
        /// RaiseOnEventHandler: Generate the single port
        /// </summary>
        private void OnOneKeyPortGenerate(object sender, DetectIPServiceHandle.IPDetectRequestEventArgs e)
        {
            // Copies the detection details (hop count and requester address) that the worker run
            // later uses.
            IPDetectNativeMethods.DetectIpInfo ipInfo = e.DetectRequestIpInfo;

            TraceLogger.RecordInfo("OnOneKeyPortGenerate(): Receive the IP detect callback.hopCount is {0}, ipaddress is {1}.", ipInfo.HopCount, ipInfo.Ipaddress);
            // While a run is active, repeated multicast requests are logged and ignored instead of
            // starting a second run.
            if (null != this.monitorOnKeyDetect)
            {
                TraceLogger.RecordInfo("OnOneKeyPortGenerate(): monitorOnKeyDetect task is working.");
                
                // Permit to multicast repeatedly
                return;
            }

            try
            {
                // The gate field is set before the thread starts, so a callback arriving during
                // startup is already ignored.
                this.monitorOnKeyDetect = new CancellationThread();

                // Initialize the MonitorThread and running in Non-UI thread
                this.monitorOnKeyDetect.StartThread(this.RunOneKeyPortGenerate, ipInfo);
            }
            catch (ArgumentNullException exception)
            {
                // Start failures are logged and not rethrown, so the detection handle's callback
                // never sees these exceptions.
                ExceptionLogger.RecordInfo(exception);
            }
            catch (ThreadStateException exception)
            {
                ExceptionLogger.RecordInfo(exception);
            }
            catch (OutOfMemoryException exception)
            {
                ExceptionLogger.RecordInfo(exception);
            }
        }

        /// <summary>
        /// Run one key port generate
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool RunOneKeyPortGenerate(object obj)
        {
            try
            {
                // The cast expects the DetectIpInfo that OnOneKeyPortGenerate passed in; any other
                // object throws InvalidCastException.
                IPDetectNativeMethods.DetectIpInfo hopCountInfo = (IPDetectNativeMethods.DetectIpInfo)obj;

                ExamUnitInfo oneKeyPortInfo = new ExamUnitInfo();
                List<IVDInfo> dectingIvds = new List<IVDInfo>();
                LabXpertInfo dectingLabXpert = new LabXpertInfo();
                
                // 1. Getting all optical modules' IP
                dectingIvds = this.DetectIVDs(hopCountInfo.HopCount);
                TraceLogger.RecordInfo("RunOneKeyPortGenerate(): DetectIVDs is OK.");

                // 2. Assigning the port of IVD
                this.AssignPort(dectingIvds);
                TraceLogger.RecordInfo("RunOneKeyPortGenerate(): AssignPort is OK.");

                // 3. Reply the report of exist IVMs' IP transmitted
                this.Reply2LabXpert(dectingIvds, hopCountInfo.Ipaddress);
                TraceLogger.RecordInfo("RunOneKeyPortGenerate(): Reply2LabXpert is OK.");

                // 5. Write console
                dectingLabXpert.IPAdress = hopCountInfo.Ipaddress;
                TraceLogger.RecordInfo(string.Format("RunOneKeyPortGenerate(): dectingLabXpert is {0}.", hopCountInfo.Ipaddress));

                // 6. Update the latest LabXpert and IVM attribute,including IP address and assigned port
                oneKeyPortInfo.IVDInfo = dectingIvds;
                oneKeyPortInfo.LabXpertBasicInfo = dectingLabXpert;

                // 7. Notify the new Ivms and Xpert that user selected
                this.RaiseMonitorFinish(oneKeyPortInfo);
            }
            finally
            {
                // Cleared only after RaiseMonitorFinish returns or the run fails, so requests are
                // still dropped while the MonitorFinish handlers run. After this, the next request
                // starts a new run.
                this.monitorOnKeyDetect = null;
            }

            TraceLogger.RecordInfo("RunOneKeyPortGenerate(): RunOneKeyPortGenerate is over.");
            // The method returns false after every completed run, while an exception passes out
            // through the finally block.
            return false;
        }

        /// <summary>
        /// Raise monitor finished event, step 7
        /// </summary>
        /// <param name="examUnitInfo"></param>
        private void RaiseMonitorFinish(ExamUnitInfo examUnitInfo)
        {
            // With no subscribers the result is only logged and the detection run still ends
            // normally.
            if (null == this.MonitorFinish)
            {
                TraceLogger.RecordInfo("RaiseMonitorFinish(): MonitorFinish is null.");
                return;
            }

                // Handlers run on the detection thread before monitorOnKeyDetect is cleared, so a
                // handler that calls DeployExamUnit does so while new requests are still ignored.
                MonitorFinish.Invoke(this, new MonitorFinishEventArgs(examUnitInfo));
            TraceLogger.RecordInfo("RaiseMonitorFinish(): MonitorFinish is OK. MonitorFinish is {0}", this.MonitorFinish);
        }
        
        /// <summary>
        /// Single-IVD may have multi IP addresses, Get all ivds' info by algorithm in native code
        /// </summary>
        /// <returns>IVD Info collection</returns>
        private List<IVDInfo> DetectIVDs(int hopCount)
        {
            TraceLogger.RecordInfo(string.Format("DetectIVDs(): hopCount is {0}.",hopCount));

            IPDetectNativeMethods.NodeIvdInfo[] nodes = null;
            // The native detection runs on a separate task and is awaited at once, so the caller
            // still blocks; a native failure reaches it as an AggregateException.
            Task task = Task.Factory.StartNew(() => 
            {
                // Arguments are the port 60001 opened by StartMonitor, the value 5000 and the
                // request's hop count.
                nodes = IPDetectNativeMethods.DetectIvdIPInfo(60001, 5000, hopCount);
            });
            Task.WaitAll(task);
            
            List<IVDInfo> ivdInfo = new List<IVDInfo>();

            foreach (var node in nodes)
            {
                // XPERT and invalid entries are never devices, so they are skipped.
                if (IPDetectNativeMethods.DetectIPType.IPINFO_XPERTIP_TYPE == node.Type
                    || IPDetectNativeMethods.DetectIPType.IPINFO_INVALID_TYPE == node.Type)
                {
                    continue;
                }
                else if (IPDetectNativeMethods.DetectIPType.IPINFO_IDEL_TIME_OUT == node.Type)
                {
                    TraceLogger.RecordInfo("DetectIVDs(): Receive other examunit message. The ipaddress is {0}", node.Ipaddress);
                    continue;
                }
                else if (IPDetectNativeMethods.DetectIPType.IPINFO_VD_TRANS_TYPE == node.Type)
                {
                    // Transfer nodes are used only when their address belongs to this machine; a
                    // transfer node from another host is skipped.
                    if (!NetworkHelper.IsLocalAddress(node.Ipaddress))
                    {
                        TraceLogger.RecordInfo("DetectIVDs(): Receive other trans message. The ipaddress is {0}", node.Ipaddress);
                        continue;
                    }

                    // One transfer node can carry several devices, so each valid single-device
                    // entry becomes its own IVDInfo with the node's IP.
                    IPDetectNativeMethods.SingalIvdInfo[] singalIvdInfo = node.ValidSingalIvdInfo();
                    foreach (var singal in singalIvdInfo)
                    {
                        if (IPDetectNativeMethods.DetectIPType.IPINFO_XPERTIP_TYPE != node.Type
                            && IPDetectNativeMethods.DetectIPType.IPINFO_INVALID_TYPE != node.Type)
                        {
                            // Duplicates are skipped only for non-empty serial numbers, so entries
                            // without a serial are always added, even when several share one
                            // address.
                            if (null != ivdInfo.FirstOrDefault(p => p.SerialNo == singal.Serialno)
                                && !string.IsNullOrEmpty(singal.Serialno))
                            {

                                // 在集合里面已经存在，不添加
                                continue;
                            }

                            IVDInfo item = new IVDInfo();
                            item.SerialNo = singal.Serialno;
                            item.IPAdress = node.Ipaddress;
                            item.DetectIpType = node.Type;
                            // Transfer entries also keep their own single-device type, which
                            // Reply2LabXpert sends back in place of the node type.
                            item.SingalIvdDetectIpType = singal.Type;
                            ivdInfo.Add(item);
                        }
                    }
                }
                else
                {
                    // Any other node type describes a single device directly and follows the same
                    // serial-number duplicate rule.
                    if (null != ivdInfo.FirstOrDefault(p => p.SerialNo == node.Serialno)
                    && !string.IsNullOrEmpty(node.Serialno))
                    {

                        // 在集合里面已经存在，不添加
                        continue;
                    }

                    IVDInfo item = new IVDInfo();
                    item.SerialNo = node.Serialno;
                    item.IPAdress = node.Ipaddress;
                    item.DetectIpType = node.Type;
                    ivdInfo.Add(item);
                }
            }
            return ivdInfo;
        }
        
        /// <summary>
        /// After getting all ivds's info, assign serial ports for them. Use native code.
        /// </summary>
        /// <param name="ivdInfo">IVDs' IP Info</param>
        private void AssignPort(List<IVDInfo> ivdInfo)
        {
            if (ivdInfo == null)
            {
                // Empty lists are allowed and allocate nothing, but a null list is rejected.
                throw new ArgumentNullException("AssignPort(): ivdsInfo");
            }

            IPDetectNativeMethods.IvdAllocatedPorts port = new IPDetectNativeMethods.IvdAllocatedPorts();

            // The native call fills a port table, and entries are taken from it in the order new
            // IPs first appear.
            IPDetectNativeMethods.AllocatePorts(ref port);

            int portCount = 0;

            List<string> ipGroup = new List<string>();
            List<int> usedPort = new List<int>();
            ipGroup.Clear();
            usedPort.Clear();
            
            // Assumption: All ivds will be actived, and share the same port
            for (int ivdIndex = 0; ivdIndex < ivdInfo.ToArray().Length; ivdIndex++)
            {
                // 这个IVD之前活动过
                if (ipGroup.Contains(ivdInfo[ivdIndex].IPAdress))
                {
                    // Actually Int index
                    int ipIndex = ipGroup.FindIndex(ip => ip == ivdInfo[ivdIndex].IPAdress);

                    if (-1 == ipIndex)
                    {
                        TraceLogger.RecordInfo(string.Format("AssignPort(): Find ipGroup index fail.IPAddress is {0}", ivdInfo[ivdIndex].IPAdress));
                        return;
                    }

                    // The "unsigned int" transform to int
                    ivdInfo[ivdIndex].AssignedDataPort = port.Ports[ipIndex];
                    // The control port is always the data port plus ASSIGNEDCONTROLPORTSTEP.
                    ivdInfo[ivdIndex].AssignedControlPort = port.Ports[ipIndex] + ASSIGNEDCONTROLPORTSTEP;
                }
                // 第一次活动
                else
                {
                    // portCount counts distinct IPs, so more distinct IPs than table entries would
                    // index past the end of Ports.
                    ivdInfo[ivdIndex].AssignedDataPort = port.Ports[portCount];
                    ivdInfo[ivdIndex].AssignedControlPort = port.Ports[portCount] + ASSIGNEDCONTROLPORTSTEP;
                    ipGroup.Add(ivdInfo[ivdIndex].IPAdress);

                    // The "unsigned int" transform to int
                    usedPort.Add(port.Ports[portCount ++]);
                }
            }
        }

        /// <summary>
        /// The form stage. Reply2Labxpert the allocated port
        /// </summary>
        /// <param name="ivdInfo">all ivds informations</param>
        /// <exception cref="ArgumentNullException">Argument is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">Argument is out range</exception>
        private void Reply2LabXpert(List<IVDInfo> ivdInfo, string ip)
        {
            TraceLogger.RecordInfo(string.Format("Reply2LabXpert(): ip is {0}.", ip));
            
            IPDetectNativeMethods.NodeIvdInfo node = new IPDetectNativeMethods.NodeIvdInfo();

            List<IPDetectNativeMethods.SingalIvdInfo> singalIvd = new List<IPDetectNativeMethods.SingalIvdInfo>();
            IPDetectNativeMethods.SingalIvdInfo singleIvd;
            List<int> dataport = new List<int>();
            for (int index = 0; index < ivdInfo.ToArray().Length; index++)
            {
                // Transfer entries send their serial number and single-device type without an
                // address, while the other entries send serial, IP and node type.
                if (IPDetectNativeMethods.DetectIPType.IPINFO_VD_TRANS_TYPE == ivdInfo[index].DetectIpType)
                {
                    singleIvd = new IPDetectNativeMethods.SingalIvdInfo();
                    singleIvd.Serialno = ivdInfo[index].SerialNo;
                    singleIvd.Type = ivdInfo[index].SingalIvdDetectIpType;
                    singalIvd.Add(singleIvd);
                }
                else
                {
                    singleIvd = new IPDetectNativeMethods.SingalIvdInfo();
                    singleIvd.Serialno = ivdInfo[index].SerialNo;
                    singleIvd.Ipaddress = ivdInfo[index].IPAdress;
                    singleIvd.Type = ivdInfo[index].DetectIpType;
                    singalIvd.Add(singleIvd);
                }

                // dataport is filled in the same order as singalIvd, so position i of the port
                // array belongs to device i of the info array.
                dataport.Add(ivdInfo[index].AssignedDataPort);
                TraceLogger.RecordInfo("Reply2LabXpert(): AssignedDataPort is {0}, Serialno is {1}, Type is {2}.", ivdInfo[index].AssignedDataPort, singleIvd.Serialno, singleIvd.Type);
            }

            node.IvdInfos = singalIvd.ToArray();
            node.SingalIvdPort = dataport.ToArray();
            // The reply is tagged IPINFO_IDEL_TIME_OUT, the type that DetectIVDs skips as messages
            // from other exam units.
            node.Type = IPDetectNativeMethods.DetectIPType.IPINFO_IDEL_TIME_OUT;

            // Reads the detectIpHandle field without the lock, so this depends on StopMonitor not
            // having cleared it during the run.
            this.detectIpHandle.ReplyIP(node, ip);
         }
    }
#pragma warning restore 0168
#pragma warning restore 0162
}
