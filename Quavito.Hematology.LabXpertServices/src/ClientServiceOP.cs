/*
 * Keeps a single process-wide registration with the LabXpert client service and hands out the
 * per-area service operators that share it. Each operator is built with this object and reads the
 * shared ServiceConnection, whose client ID marks the registration. AddClient registers and stores
 * the ID, synchronizes the dictionary and LIS data, then starts a timer that sends a keep-alive
 * every 10 seconds. RemoveClient, a failed keep-alive, a network break from the connection, or a
 * changed client config clears the ID. Only a clear that finds a stored ID raises ConnectionBreak.
 * Validate and CompareClientVersion run before registration against a host the caller names.
 */
using System;
using System.Linq;
using System.Threading;
using System.ServiceModel;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.ServiceModel.Channels;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
  public class ClientServiceOP : IDisposable
  {
    /// <summary>
    /// Keep-alive timer period in milliseconds; the timer is created with a due time of 0, so the
    /// first tick fires at once.
    /// </summary>
    private const int KeepAliveInterval = 10000;
    /// <summary>
    /// Built eagerly by the static initializer; the constructor is private, so this is the only
    /// instance.
    /// </summary>
    private static ClientServiceOP instance = new ClientServiceOP();
    private Timer keepAliveTimer;
    /// <summary>
    /// Reentry guard for timer ticks, changed only through Interlocked; it is 0 when no tick is
    /// running.
    /// </summary>
    private int keepAliveCounter;
    /// <summary>
    /// Shared by every operator through ConnectionInternal; its client ID is set by AddClient and
    /// cleared by RemoveClient and ClearConnectionAndRaiseBreak.
    /// </summary>
    private ServiceConnection connection = new ServiceConnection();
    private bool isDisposed;

    #region services

    private HistoryAnalyzeServiceOP historyAnalyzeService;
    private SampleManagerServiceOP sampleManagerService;
    private UserServiceOP userService;
    private AnalyzerManagerServiceOP analyzerManagerService;
    private LisManagerServiceOP lisManagerService;
    private HCPManagementServiceOP hcpManagerService;
    private ServerConfigServiceOP serverConfigService;
    private SpecialistServiceOP speecialistService;
    private VersionServiceOP versionService;
    private UserLoginServiceOP userLoginService;
    private DictionaryServiceOP dictionaryService;
    private FileTransferServiceOP fileTransferService;
    private LogServiceOP logService;
    private StatisticOP statisticService;
    private QCManagementServiceOP qCManagementService;
    private GroupQualityServiceOP groupQualityService;
    private PrintManagementServiceOP printManagementService;
    private ReportExplainManagementServiceOP reportExplainManagementService;
    private RefRangeManagerServiceOP refRangeManagerService;
    private ConsistencyManagementServiceOP consistencyManagementService;
    private SampleScanImageServiceOP sampleScanImageService;
    #endregion

    /// <summary>
    /// Raised from ClearConnectionAndRaiseBreak only when a stored client ID was actually cleared,
    /// so one break is reported once until the next AddClient.
    /// </summary>
    public event EventHandler ConnectionBreak;

    private ClientServiceOP()
    {
      // Each operator gets this object, which gives it access to the shared connection and the
      // other operators.
      this.historyAnalyzeService = new HistoryAnalyzeServiceOP(this);
      this.sampleManagerService = new SampleManagerServiceOP(this);
      this.userService = new UserServiceOP(this);
      this.analyzerManagerService = new AnalyzerManagerServiceOP(this);
      this.lisManagerService = new LisManagerServiceOP(this);
      this.serverConfigService = new ServerConfigServiceOP(this);
      this.speecialistService = new SpecialistServiceOP(this);
      this.versionService = new VersionServiceOP(this);
      this.userLoginService = new UserLoginServiceOP(this);
      this.dictionaryService = new DictionaryServiceOP(this);
      this.fileTransferService = new FileTransferServiceOP(this);
      this.logService = new LogServiceOP(this);
      this.statisticService = new StatisticOP(this);
      this.qCManagementService = new QCManagementServiceOP(this);
      this.groupQualityService = new GroupQualityServiceOP(this);
      this.hcpManagerService = new HCPManagementServiceOP(this);
      this.printManagementService = new PrintManagementServiceOP(this);
      this.reportExplainManagementService = new ReportExplainManagementServiceOP(this);
      this.refRangeManagerService = new RefRangeManagerServiceOP(this);
      this.consistencyManagementService = new ConsistencyManagementServiceOP(this);
      this.sampleScanImageService = new SampleScanImageServiceOP(this);
      // Network breaks take the same clearing path as a failed keep-alive.
      this.connection.NetBreak += new EventHandler<ServiceConnectionNetBreakEventArgs>(OnConnectionNetBreak);
      // Dispose detaches this handler again.
      ConfigProvider.ConfigUpdated += new EventHandler<ConfigEventArgs>(this.OnConfigUpdated);
    }

    ~ClientServiceOP()
    {
      this.Dispose(false);
    }

    #region public statics

    public static ClientServiceOP Instance
    {
      get { return ClientServiceOP.instance; }
    }

    public bool IsDisposed
    {
      get { return this.isDisposed; }
    }

    public HistoryAnalyzeServiceOP HistoryAnalyzeService
    {
      get { return this.historyAnalyzeService; }
    }

    public SampleManagerServiceOP SampleManagerService
    {
      get { return this.sampleManagerService; }
    }

    public UserServiceOP UserService
    {
      get { return this.userService; }
    }

    public AnalyzerManagerServiceOP AnalyzerManagerService
    {
      get { return this.analyzerManagerService; }
    }

    public LisManagerServiceOP LisManagerService
    {
      get { return this.lisManagerService; }
    }
    
    public HCPManagementServiceOP HCPManagerService
    {
      get { return this.hcpManagerService; }
    }

    public ServerConfigServiceOP ServerConfigService
    {
      get { return this.serverConfigService; }
    }

    public SpecialistServiceOP SpecialistService
    {
      get { return this.speecialistService; }
    }

    public VersionServiceOP VersionService
    {
      get { return this.versionService; }
    }

    public UserLoginServiceOP UserLoginService
    {
      get { return this.userLoginService; }
    }

    public DictionaryServiceOP DictionaryService
    {
      get { return this.dictionaryService; }
    }

    public FileTransferServiceOP FileTransferService
    {
      get { return this.fileTransferService; }
    }

    public LogServiceOP LogService
    {
      get { return this.logService; }
    }

    public ServiceConnection ConnectionInternal
    {
      get { return this.connection; }
    }

    public StatisticOP StatisticService
    {
      get { return this.statisticService; }
    }

    public QCManagementServiceOP QCManagementService
    {
      get { return this.qCManagementService; }
    }

    public GroupQualityServiceOP GroupQulaityService
    {
      get { return this.groupQualityService; }
    }

    public PrintManagementServiceOP PrintManagementService
    {
      get { return this.printManagementService; }
    }

    public ReportExplainManagementServiceOP ReportExplainManagementService
    {
      get { return this.reportExplainManagementService; }
    }

    public RefRangeManagerServiceOP RefRangeManagerService
    {
      get { return this.refRangeManagerService; }
    }

    public ConsistencyManagementServiceOP ConsistencyManagementService
    {
      get { return this.consistencyManagementService; }
    }

    public SampleScanImageServiceOP SampleScanImageService
    {
      get { return this.sampleScanImageService; }
    }

    /// <summary>
    /// Asks the server at ipaddr, not the configured host, whether this client version is accepted;
    /// no registration or client ID is needed. InvalidOperation is passed as the call's default
    /// result and is also what the log shows if the call throws.
    /// </summary>
    public ClientOperateResult Validate(string ipaddr, string clientVersion)
    {
      ClientOperateResult res = ClientOperateResult.InvalidOperation;

      try
      {
        Func<ClientServiceClient> creationCallback = () =>
        {
          return CreateClient(ipaddr);
        };

        res = this.connection.CallStatic<ClientServiceClient, string, ClientOperateResult>(
          creationCallback,
          c => c.ValidateClientVersion,
          clientVersion,
          ClientOperateResult.InvalidOperation);

        return res;
      }
      finally
      {
        TraceLogger.RecordInfo("ClientServiceOP.Validate, result is {0}.", res);
      }
    }

    /// <summary>
    /// Same pattern as Validate, with None as the default and logged result.
    /// </summary>
    public VersionCompareResult CompareClientVersion(string ipaddr, string clientVersion)
    {
      VersionCompareResult res = VersionCompareResult.None;
      try
      {
        Func<ClientServiceClient> creationCallback = () =>
        {
          return CreateClient(ipaddr);
        };

        res = this.connection.CallStatic<ClientServiceClient, string, VersionCompareResult>(
          creationCallback,
          c => c.CompareClientVersion,
          clientVersion,
          VersionCompareResult.None);

        return res;
      }
      finally
      {
        TraceLogger.RecordInfo("ClientServiceOP.CompareClientVersion, result is {0}.", res);
      }
    }

    #endregion

    #region public instances

    /// <summary>
    /// Holds the lock for the whole sequence, so it cannot interleave with RemoveClient or Dispose.
    /// If already connected, it returns Ok without contacting the server. A null reply gives
    /// InvalidOperation. A reply without an ID passes on the server's result without registering.
    /// The ID is stored before synchronization because the synchronizing calls run on this
    /// connection. A failed synchronization clears the ID again.
    /// </summary>
    public ClientOperateResult AddClient(string clientVersion)
    {
      AddClientResult res = null;
      ClientOperateResult result = ClientOperateResult.InvalidOperation;
      string clientID = string.Empty;
      bool synchronizeRes = false;
      bool isSuccess = false;

      bool isConnected = false;
      try
      {
        lock (this)
        {
          isConnected = this.connection.IsConnected;
          if (isConnected)
          {
            isSuccess = true;
            return ClientOperateResult.Ok;
          }

          res = this.connection.CallStatic<ClientServiceClient, string, AddClientResult>(
            CreateClient,
            c => c.AddClient,
            clientVersion,
            null);

          if (res == null)
          {
            return ClientOperateResult.InvalidOperation;
          }

          // The server's numeric result is cast straight to the local enum, so both sides must
          // agree on the values.
          result = (ClientOperateResult)res.Result;
          clientID = res.ID;
          if (string.IsNullOrEmpty(clientID))
          {
            return result;
          }

          this.connection.UpdateClientID(clientID);

          synchronizeRes = this.SynchronizeService();
          if (!synchronizeRes)
          {
            this.connection.UpdateClientID(string.Empty);
            return ClientOperateResult.InvalidOperation;
          }

          // Recreating the timer restarts the cycle, so a keep-alive goes out at once for the new
          // ID.
          this.DestroyKeepAliveTimer();
          this.CreateKeepAliveTimer();
          isSuccess = true;
          return result;
        }
      }
      finally
      {
        TraceLogger.RecordInfo("ClientService.AddClient:finished:, clientVersion is {0}, isConnected is {1}, res is {2}, result is {3}, clientID is {4}, synchronizeRes is {5}, isSuccess is {6}.",
          clientVersion, isConnected, res, result, clientID, synchronizeRes, isSuccess);
      }
    }

    /// <summary>
    /// Returns false without a server call when not connected. Otherwise the local ID and timer are
    /// dropped whatever the server answers, so a failed remove still leaves this side disconnected.
    /// True means only that the server reported Ok.
    /// </summary>
    public bool RemoveClient()
    {
      string clientID = string.Empty;
      ClientOperateResult removeRes = ClientOperateResult.InvalidOperation;
      bool isSuccess = false;

      bool isCurrentConnected = false;
      try
      {
        lock (this)
        {
          isCurrentConnected = this.connection.IsConnected;
          clientID = this.connection.ClientID;
          if (!isCurrentConnected)
          {
            return false;
          }

          removeRes = this.connection.Call<ClientServiceClient, ClientOperateResult>(
           CreateClient,
           c => c.RemoveClient,
           ClientOperateResult.InvalidOperation);

          // The clear goes through UpdateClientID directly, not ClearConnectionAndRaiseBreak, so
          // an intentional remove never raises ConnectionBreak.
          this.connection.UpdateClientID(string.Empty);
          this.DestroyKeepAliveTimer();

          isSuccess = removeRes == ClientOperateResult.Ok;
          return isSuccess;
        }
      }
      finally
      {
        TraceLogger.RecordInfo("ClientService.RemoveClient:finished, isCurrentConnected is {0}, currentClientID is {1}, removeRes is {2}, isSuccess is {3}.",
          isCurrentConnected, clientID, removeRes, isSuccess);
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Runs the same steps for both values of isDisposing, including from the finalizer.
    /// </summary>
    protected virtual void Dispose(bool isDisposing)
    {
      ConfigProvider.ConfigUpdated -= new EventHandler<ConfigEventArgs>(this.OnConfigUpdated);

      // RemoveClient takes the same lock; Monitor locks are reentrant for the holding thread, so
      // the nested lock does not block.
      lock (this)
      {
        if (this.connection.IsConnected)
        {
          RemoveClient();
        }
      }

      // Also needed when not connected, since a timer can outlive a failed remove.
      this.DestroyKeepAliveTimer();
      this.isDisposed = true;
    }

    #endregion

    #region private statics

    /// <summary>
    /// Builds a proxy for the host and port in ServiceClientConfig, which is read again on every
    /// call, so a changed config applies to the next call. The URL template has placeholders for
    /// host and port.
    /// </summary>
    private static ClientServiceClient CreateClient()
    {
      BasicHttpBindingExt binding = new BasicHttpBindingExt();
      // 26214400 bytes is 25 * 1024 * 1024, the largest reply this binding accepts.
      binding.MaxReceivedMessageSize = 26214400L; //25*1024*1024
      ClientServiceClient client = new ClientServiceClient(
        binding,
        ServiceModelHelper.CreateEndPoint(
        ConfigProvider.ReadConfig<ServiceClientConfig>(),
        "http://{0}:{1}/LabxpertServices/ClientService"));

      client.AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
      return client;
    }

    /// <summary>
    /// Takes the host from ipaddr and only the port from the config, so a server can be checked
    /// before the config points at it.
    /// </summary>
    private static ClientServiceClient CreateClient(string ipaddr)
    {
      ServiceClientConfig config = ConfigProvider.ReadConfig<ServiceClientConfig>();
      BasicHttpBindingExt binding = new BasicHttpBindingExt();
      binding.MaxReceivedMessageSize = 26214400L; //25*1024*1024
      ClientServiceClient client = new ClientServiceClient(
        binding,
        ServiceModelHelper.CreateEndPoint(
        ipaddr, config.Port, "http://{0}:{1}/LabxpertServices/ClientService"));

      client.AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
      return client;
    }

    #endregion

    #region private instances

    /// <summary>
    /// Dictionary data is synchronized first; the LIS step runs only if that succeeds. It logs only
    /// on failure, and an exception still passes through the finally with isSuccess false.
    /// </summary>
    private bool SynchronizeService()
    {
      bool synchronizeDictionaryRes = false;
      bool synchronizeLisRes = false;
      bool isSuccess = false;
      try
      {
        synchronizeDictionaryRes = this.dictionaryService.Synchronize();
        if (!synchronizeDictionaryRes)
        {
          return false;
        }

        synchronizeLisRes = this.lisManagerService.Synchronize();
        if (!synchronizeLisRes)
        {
          return false;
        }

        isSuccess = true;
        return true;
      }
      finally
      {
        if (!isSuccess)
        {
          TraceLogger.RecordInfo("ClientService.Synchronize:fail, synchronizeDictionaryRes is {0}, synchronizeLisRes is {1},  isSuccess is {2}.",
            synchronizeDictionaryRes, synchronizeLisRes, isSuccess);
        }
      }
    }

    /// <summary>
    /// Reacts only to ServiceClientConfig updates and drops the registration. The next AddClient
    /// then registers against the endpoint CreateClient builds from the new config.
    /// </summary>
    private void OnConfigUpdated(object sender, ConfigEventArgs e)
    {
      ServiceClientConfig config = e.ConfigData as ServiceClientConfig;
      if (config == null)
      {
        return;
      }

      bool removeRes = false;
      try
      {
        removeRes = this.RemoveClient();
      }
      finally
      {
        TraceLogger.RecordInfo("ClientService.OnConfigUpdated:finished, sender is {0}, e is {1}, removeRes is {2}.",
          sender, e, removeRes);
      }
    }

    /// <summary>
    /// Only the tick that raises the counter from 0 to 1 runs KeepAlive. Example: tick A makes it 1
    /// and runs; tick B arrives meanwhile, gets 2, skips, and decrements back to 1 with a reentry
    /// log entry; A finishes and brings it to 0. The finally always decrements, so the counter
    /// returns to 0 even if KeepAlive throws.
    /// </summary>
    private void OnKeepAliverTimerTick(object state)
    {
      int counter = 0;
      try
      { 
        // scheme: sometimes timer callback can be lost, but next callback
        // will compensate, which doesn't violate our requirement;
        counter = Interlocked.Increment(ref this.keepAliveCounter);
        if (counter != 1)
        {
          return;
        }

        this.KeepAlive();
      }
      finally
      {
        Interlocked.Decrement(ref this.keepAliveCounter);
        if (counter != 1)
        {
          TraceLogger.RecordInfo("ClientService.OnKeepAliverTimer:unexpected reentry, state is {0}, counter is {1}.",
            state, counter);
        }
      }
    }

    /// <summary>
    /// Does nothing if a timer already exists, so AddClient destroys the old timer first to force a
    /// fresh one.
    /// </summary>
    private void CreateKeepAliveTimer()
    {
      bool isTimerExists = false;
      bool isSuccess = false;

      try
      {
        isTimerExists = this.keepAliveTimer != null;
        if (isTimerExists)
        {
          return;
        }

        this.keepAliveTimer = new Timer(this.OnKeepAliverTimerTick, null, 0, KeepAliveInterval);
        isSuccess = true;
      }
      finally
      {
        if (!isSuccess)
        {
          TraceLogger.RecordInfo("ClientService.CreateKeepAliveTimer:fail, isTimerExists is {0}, isSuccess is {1}.",
            isTimerExists, isSuccess);
        }
      }
    }

    /// <summary>
    /// Disposing the timer stops further ticks; the field is nulled so CreateKeepAliveTimer can
    /// build a new one.
    /// </summary>
    private void DestroyKeepAliveTimer()
    {
      if (this.keepAliveTimer == null)
      {
        return;
      }

      this.keepAliveTimer.Dispose();
      this.keepAliveTimer = null;
    }

    /// <summary>
    /// Any result other than Ok, including the InvalidOperation default, counts as a lost
    /// connection. The timer callback ignores the returned flag. The log entry is written only when
    /// a stored ID was actually cleared.
    /// </summary>
    private bool KeepAlive()
    {
      ClientOperateResult keepAliveRes = ClientOperateResult.InvalidOperation;
      bool connectionBreakDetected = false;
      try
      {
        keepAliveRes = this.connection.Call<ClientServiceClient, ClientOperateResult>(
          CreateClient,
          c => c.KeepAlive,
          ClientOperateResult.InvalidOperation);

        if (keepAliveRes != ClientOperateResult.Ok)
        {
          connectionBreakDetected = this.ClearConnectionAndRaiseBreak();
        }

        return keepAliveRes == ClientOperateResult.Ok;
      }
      finally
      {
        if (connectionBreakDetected)
        {
          TraceLogger.RecordInfo("ClientService.KeepAlive:fail, keepAliveRes is {0}, connectionBreakDetected is {1}.",
            keepAliveRes, connectionBreakDetected);
        }
      }
    }


    /// <summary>
    /// Returns true only when the server reports NotEnouph. The default passed to the call is
    /// Enouph, so a call that yields only the default returns false. It logs on every call,
    /// whatever the result.
    /// </summary>
    public  bool CheckDiskHasEnoughFreeSpaceForBackup()
    {
        DiskForDBFreeSpaceResult checkRes = DiskForDBFreeSpaceResult.Enouph;
      try
      {
          checkRes = this.connection.Call<ClientServiceClient, DiskForDBFreeSpaceResult>(
            CreateClient,
            c => c.CheckDiskSpace,
          DiskForDBFreeSpaceResult.Enouph);
          return checkRes == DiskForDBFreeSpaceResult.NotEnouph;
      }
      finally
      {
        TraceLogger.RecordInfo("ClientService.CheckDiskHasEnoughFreeSpaceForBackup:fail, checkRes is {0}.",
            checkRes);
      }
    }
    #endregion

    /// <summary>
    /// The event args are not read; every break from the connection leads to the same clearing.
    /// </summary>
    private void OnConnectionNetBreak(object sender, ServiceConnectionNetBreakEventArgs e)
    {
      bool raiseBreak = false;
      try
      {
        raiseBreak = this.ClearConnectionAndRaiseBreak();
      }
      finally
      {
        TraceLogger.RecordInfo("ClientService.OnConnectionNetBreak:finished, sender is {0}, e is {1}, raiseBreak is {2}.",
          sender, e, raiseBreak);
      }
    }

    /// <summary>
    /// UpdateClientID returns the ID it replaces. A non-empty old ID means this call ended a live
    /// registration and raises ConnectionBreak. Example: the first break after AddClient gets the
    /// stored ID back and raises the event; a second break gets an empty ID and raises nothing. It
    /// does not take the lock.
    /// </summary>
    private bool ClearConnectionAndRaiseBreak()
    {
      string oldid = string.Empty;
      bool connectionBreakDetected = false;
      try
      {
        oldid = this.connection.UpdateClientID(string.Empty);
        connectionBreakDetected = !string.IsNullOrEmpty(oldid);
        if (connectionBreakDetected)
        {
          DelegateHelper.RaiseEvent(this.ConnectionBreak, this);
        }

        return connectionBreakDetected;
      }
      finally
      {
        TraceLogger.RecordInfo("ClientService.ClearConnectionAndRaiseBreak:finished, oldid is {0}, connectionBreakDetected is {1}.",
          oldid, connectionBreakDetected);
      }
    }
    
    /// <summary>
    /// Query analyzer protocol config info from server
    /// </summary>
    /// <returns></returns>
    public AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo()
    {
        AnalyzerProtocolCfgInfo AnalyzerProtocolCfgInfo = null;
        try
        {
            // A null result is both the default handed to the call and what the method returns
            // when nothing comes back, so callers must check for null. The log entry is written on
            // every call.
            AnalyzerProtocolCfgInfo = this.connection.Call<ClientServiceClient, AnalyzerProtocolCfgInfo>(
              CreateClient,
              c => c.QueryAnalyzerProtocolCfgInfo,
              null);
            return AnalyzerProtocolCfgInfo;
        }
        finally
        {
            TraceLogger.RecordInfo("ClientService.QueryAnalyzerProtocolCfgInfo:fail, checkRes is {0}.",
                AnalyzerProtocolCfgInfo);
        }
    }
  }
}
