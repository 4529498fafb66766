namespace Quavito.Hematology.Applications
{
    using System.IO;
    using System.Linq;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Libcommport;
    using Quavito.Hematology.Repositories;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.XpertOperation;

    /// <summary>
    /// Starts the server's core domain services on the repositories of RepositoryFactory: Init
    /// hands them their data before MainAppManager.Init, whose listeners read it; Activate starts
    /// the analyzers, the LIS and the work-day timer after the applications are listening.
    /// </summary>
    public static class CoreDomainsManager
    {
        /// <summary>
        /// The cipher of the databases' password. The code holds only a placeholder (as
        /// AutoBackUpApp does for the same files), so the installation's cipher comes from the
        /// program's settings, key "DataBaseCipher".
        /// </summary>
        public static readonly string DataBaseCipher =
            System.Configuration.ConfigurationManager.AppSettings["DataBaseCipher"] ?? "<DB_ENCRYPTION_KEY>";

        public static void Init(string dataDir)
        {
            TaskScheduler.Instance.Initialize(TaskScheduler.DefaultTimeInterval);
            // Authorization keeps its accounts in the user repository; a new one gets the default admin.
            Quavito.Hematology.Authorization.AuthAccess.UserManager.Initializes((IUserRepository)RepositoryFactory.GetRepository(typeof(IUser)), new AuthAccessLimit());

            AnalyzerActivateService.Instance.Initialize(((IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer))).GetAnalyzers(), dataDir);
            ActiveSpecialistService.Instance.Initialize(((ISpecialistRepository)RepositoryFactory.GetRepository(typeof(ISpecialist))).QueryAll().ToArray());
            RefRangeActivateService.Instance.Initialize(((IRefRangeRepository)RepositoryFactory.GetRepository(typeof(IRefRange))).QueryAll());
            // The first LIS registered stays the active one. A new data folder holds none yet, so
            // the first one is made with the default communication settings: the newest HL7
            // protocol, waiting as a TCP server on a port the system gives until one is set, with the
            // settings page's own ACK timeout (1 s).
            ILisRepository lisRepository = (ILisRepository)RepositoryFactory.GetRepository(typeof(ILis));
            ILis[] lises = lisRepository.QueryAll();
            if (lises.Length == 0)
            {
                var communication = new CommunicationInfo { ChannelType = CommunicationChannel.TcpServer, ProtocolVersion = "vetXpertHL7V2", AckTimeout = 1000 };
                lises = new ILis[] { LisFactory.Instance.Create(communication) };
                lisRepository.Add(lises[0]);
            }

            foreach (ILis lis in lises)
            {
                LisActivateService.Instance.Initialize(lis);
            }

            IHCP hcp = ((IHCPRepository)RepositoryFactory.GetRepository(typeof(IHCP))).QueryAll().FirstOrDefault();
            if (hcp != null)
            {
                HCPActivateService.Instance.Initialize(hcp, dataDir);
            }

            string mainDb = Path.Combine(dataDir, "Xpert.db");
            string qcDb = Path.Combine(dataDir, "XpertQC.db");
            ISampleRepository samples = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
            ILJQCBatchRepository batches = (ILJQCBatchRepository)RepositoryFactory.GetRepository(typeof(ILJQCBatch));
            WorkDaySamplesQuerier.Instance.Initialize(mainDb, DataBaseCipher, samples);
            // The sample list sorts names by the server's language and its display name format.
            ((WorkDaySamplesQuerier)WorkDaySamplesQuerier.Instance).CompareParameterGetter = () => new CompareParameters(
                ConfigService.ConfigProvider.ReadConfig<EnvironmentConfig>().CurrLanguage,
                (PersonNameFormat)DisplayConfigApp.Instance.GetDisplayNameFormat());
            PatientQuerier.Instance.Initialize(mainDb, DataBaseCipher);
            SampleStatisticQuerier.Instance.Initialize(RepositoryFactory.MainConnStr);
            LJQCBatchesQuerier.Instance.Initialize(qcDb, DataBaseCipher, batches);
            LJQCRetrospectQuerier.Instance.Initialize(qcDb, DataBaseCipher, batches);

            ConsistencyRepositoryArchiver.Instance.Init(dataDir, ServerAppEnvironment.UserBackupRootDir);
            ConsistencyGroupService.Instance.Initialize();
            ConsistencySamplesQuerier.MasterInstance.Initialize(
                (IConsistencyGroupRepository)RepositoryFactory.GetRepository(typeof(IConsistencyGroup)),
                (IConsistencySampleRepository)RepositoryFactory.GetRepository(typeof(IConsistencySample)),
                ConsistencyRepositoryArchiver.Instance);

            WorkDay day = WorkDayHelper.ComputeWorkDay();
            WorkDayService.Instance.Initialize(day, ApplicationsHelper.CreatePrompts(day), ApplicationsHelper.CreateOperateHistories(day), ApplicationsHelper.PrepareCreateWorkDayHistory(day));
            // The querier of the day's samples starts on the same day; a change of day refreshes it.
            WorkDaySamplesQuerier.Instance.Refresh(day);
        }

        public static void Activate()
        {
            MultiCommDataCenterHandle.InitializeCommLib();
            AnalyzerActivateService.Instance.Activate();
            LisActivateService.Instance.Activate(ServerAppEnvironment.LisCommunicationDir, ServerAppEnvironment.HistoryLisFileDir);
            WorkDayService.Instance.Activate();
        }

        /// <summary>
        /// Stops what Activate started and releases what Init handed out, in reverse order.
        /// </summary>
        public static void Uninit()
        {
            WorkDayService.Instance.Deactivate();
            AnalyzerActivateService.Instance.UnActivate();
            WorkDayService.Instance.Uninitialize();
            ConsistencySamplesQuerier.MasterInstance.Uninitialize();
            ConsistencyGroupService.Instance.Uninitialize();
            LJQCRetrospectQuerier.Instance.Uninitialize();
            LJQCBatchesQuerier.Instance.Uninitialize();
            SampleStatisticQuerier.Instance.Uninitialize();
            PatientQuerier.Instance.Uninitialize();
            WorkDaySamplesQuerier.Instance.Uninitialize();
            HCPActivateService.Instance.Uninitialize();
            LisActivateService.Instance.Uninitialize();
            RefRangeActivateService.Instance.Uninitialize();
            ActiveSpecialistService.Instance.Uninitialize();
            AnalyzerActivateService.Instance.Uninitialize();
            MultiCommDataCenterHandle.UninitializeCommLib();
            TaskScheduler.Instance.Uninitialize();
        }
    }
}
