/*
 * Keeps one process-wide cache of the user's display configuration, read from the server config
 * service, and tells listeners when parts of it change. The first read of Instance builds the
 * helper and starts a one-second WinForms timer. On each tick the server is asked whether the
 * config changed, and if it did, SyncConfigAndFilterParams reloads the raw DTO and then each
 * derived setting, raising events only for values that differ. The Record*Log methods turn user
 * setting changes into localized operation-log entries, while the remaining classes send
 * System.Diagnostics trace output to named CSV loggers held by the SystemLoggers singleton.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	public class DisplayConfigHelper
	{
        /// <summary>
        /// Marker entry in report-parameter order lists; the log methods write it as "|" instead of
        /// looking up a parameter name.
        /// </summary>
        public const string SplitLine = "SplitLine";
        /// <summary>
        /// A WinForms timer, so ticks run on the thread that created the singleton and need that
        /// thread's message loop; no code here stops it.
        /// </summary>
        private System.Windows.Forms.Timer pollTimer;
		private static DisplayConfigHelper instance;
		/// <summary>
		/// Raw server DTO behind the *ParamsOrder, ColorPosition and FilterAnalyzers getters; it is
		/// null until SyncConfig first runs, and until then those getters return empty or default
		/// values.
		/// </summary>
		private UserDisplayConfigDTO userDisplayConfig;
		/// <summary>
		/// Null until UpdateDisplayCols gets a non-null column array from the server; callers read
		/// it through DisplayCols.
		/// </summary>
		private List<SampleListCol> displayCols;
		public event EventHandler<DisplayColChangedArgs> DisplayColChanged;
		/// <summary>
		/// Raised only by UpdatePartialAudit, when the partial-audit flag flips.
		/// </summary>
		public event EventHandler DisplayMenuChanged;
		public event EventHandler SampleFormattingSpecificationChanged;

		/// <summary>
		/// Private so Instance is the only way to get the helper; building it starts polling at
		/// once, before any config has been loaded.
		/// </summary>
		private DisplayConfigHelper()
		{
		    this.pollTimer = new System.Windows.Forms.Timer();
		    this.pollTimer.Interval = 1000;
		    this.pollTimer.Tick += OnRefreshTimerTick;
		    this.pollTimer.Start();
        }

		//对应code review注释，修改用同一实例
		public static DisplayConfigHelper Instance
		{
			get 
			{
				// Created lazily on the first read, which also creates and starts the timer on the
				// calling thread.
				return instance ?? (instance = new DisplayConfigHelper());
			}
		}


		public List<SampleListCol> DisplayCols
		{
			get
			{
                // Never yields null: before the first column sync, callers get a new empty list,
                // and changes made to that list are not kept.
                if (this.displayCols != null)
                {
                    return this.displayCols;
                }
                return new List<SampleListCol>();
			}
		}

		/// <summary>
		/// Raw server value; it may be NameFormat.Default, which GetDisplayActualNameFormat turns
		/// into a concrete format.
		/// </summary>
		public NameFormat DisplayNameFormat { get; private set; }

		public String CurrentCultureInfoName { get; private set; }

		public Boolean AllowSelectQcMonthType { get; private set; }
        
		public bool IsUrgencySampleFirst { get; private set; }

		public bool IsSupportPartialAudit { get; private set; }

        public SampleFormattingSpecification SampleFormattingSpecification { get; private set; }

		public string[] BlReportParamsOrder
		{
			get
			{
                // Each order getter returns a new array built from the DTO list, or an empty array
                // when the config or the list is missing, so callers can reorder the result
                // without touching the cache.
                if (this.userDisplayConfig != null && this.userDisplayConfig.BlReportParams != null)
				{
					return this.userDisplayConfig.BlReportParams.ToArray();
				}
				return new string[0];
			}
		}

		public string[] BdReportParamsOrder
		{
			get
			{
                if (this.userDisplayConfig != null && this.userDisplayConfig.BdReportParams != null)
				{
					return this.userDisplayConfig.BdReportParams.ToArray();
				}
				return new string[0];
			}
		}

		public string[] MicroParamsOrder
		{
			get
			{
                if (this.userDisplayConfig != null && this.userDisplayConfig.MicroParams != null)
				{
					return this.userDisplayConfig.MicroParams.ToArray();
				}
				return new string[0];
			}
		}

		public string[] ResearchParamsOrder
		{
			get
			{
                if (this.userDisplayConfig != null && this.userDisplayConfig.ResearchParams != null)
				{
					return this.userDisplayConfig.ResearchParams.ToArray();
				}
				return new string[0];
			}
		}

		public ColorPosition ColorPosition
		{
			get
			{
                if (this.userDisplayConfig != null)
				{
					// The DTO value is cast straight to the service enum, so their numeric values
					// must line up; before the first sync, the text-color position is reported.
					return (Quavito.Hematology.LabXpertServices.ColorPosition)this.userDisplayConfig.ColorPosition;
				}
				return ColorPosition.TextColor;
			}
		}

		public string[] FilterAnalyzers
		{
			get
			{
                if (this.userDisplayConfig != null && this.userDisplayConfig.FilterAnalyzers != null)
				{
					return this.userDisplayConfig.FilterAnalyzers.ToArray();
				}
				return new string[0];
			}
		}

        public bool SupportBodyFluid
        {
            get
            {
                // Not cached: every read makes a server call for body-fluid blood-routine report
                // parameters, and support means at least one of them is configured.
                string[] displayParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                    new ParamUseType[] { ParamUseType.RePort }, 
                    new CellSeriesType[] { CellSeriesType.None }, 
                    ItemType.BodyFluid, 
                    TestType.BloodRoutine, 
                    InstrumentType.None);
                return displayParams != null && displayParams.Length > 0;
            }
        }


		/// <summary>
		/// Example: with DisplayNameFormat set to Default, the language from EnvironmentConfig and
		/// the current culture choose a PersonNameFormat, which is mapped to NameFormat by member
		/// name; any explicit server setting is returned unchanged.
		/// </summary>
		public NameFormat GetDisplayActualNameFormat()
		{
			if (this.DisplayNameFormat == NameFormat.Default)
			{
                MRLanguageType currentLanguage = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>().CurrLanguage;
				PersonNameFormat defaultNameFormat = CultureHelper.GetDefaultNameFormat(currentLanguage, System.Globalization.CultureInfo.CurrentCulture);
                NameFormat actualNameFormat = NameFormat.Default;
                CfgConverter.TryToEnum<NameFormat>(defaultNameFormat.ToString(), out actualNameFormat);
                return actualNameFormat;
			}
			return this.DisplayNameFormat;
		}

		public void SyncConfig()
		{
            // Replaces only the DTO; the derived properties and column list stay as they were
            // until their Update methods run, which SyncConfigAndFilterParams does.
            this.userDisplayConfig = ClientServiceOP.Instance.ServerConfigService.GetUserDisplayConfig();
		}

		//对应code review注释，全部重组到DisplayConfigHelper，对外暴露一个通用的接口
		public void SyncConfigAndFilterParams()
		{
            // SyncConfig runs first so the order getters already reflect the new server state
            // while the later steps, each making its own server call, raise their events.
            this.SyncConfig();
            this.UpdateDisplayCols();
            this.UpdateQcMonthTypeSet(); 
            this.UpdatePartialAudit();
            this.UpdateCultureAndNameFormat();
            this.UpdateSampleOrderSet();
            this.UpdateSampleFormattingSpecification();
        }

        public void UpdateDisplayCols()
        {
            // A null reply keeps the current columns and raises nothing.
            SampleListCol[] newDisplayCols = ClientServiceOP.Instance.ServerConfigService.GetDisplayCols();
            if (newDisplayCols == null)
            {
                return;
            }

            // Example: before any sync DisplayCols is an empty list, so a first reply of three
            // columns counts as different, is stored and raises DisplayColChanged; a later
            // identical reply raises nothing.
            if (this.DisplayCols == null || !CollectionAdditory.OrderedEquals(this.DisplayCols, newDisplayCols))//if the cols are differrent then do change
            {
                this.displayCols = newDisplayCols.ToList();
                if (this.DisplayColChanged != null)
                {
                    // Handlers receive the cached list instance itself, not a copy.
                    this.DisplayColChanged(this, new DisplayColChangedArgs() { DisplayCols = this.displayCols });
                }
            }
        }

        public void UpdateQcMonthTypeSet()
        {
            // Unlike the column and partial-audit updates, this setter and the sample-order and
            // culture ones raise no event; readers see the new value on their next read.
            this.AllowSelectQcMonthType = ClientServiceOP.Instance.ServerConfigService.GetDisplayQcMonthType();
        }

        public void UpdateSampleOrderSet()
        {
            this.IsUrgencySampleFirst = ClientServiceOP.Instance.ServerConfigService.GetSampleOrderSet();
        }

		public void UpdateCultureAndNameFormat()
		{
			this.DisplayNameFormat = ClientServiceOP.Instance.ServerConfigService.GetDisplayNameFormat();
			this.CurrentCultureInfoName = ClientServiceOP.Instance.ServerConfigService.GetCurrentCultureInfoName();
        }

        public void UpdatePartialAudit()
        {
            bool supportPartialAudit = ClientServiceOP.Instance.ServerConfigService.GetDisplayPartialAudit();
            // The property starts false, so a first sync that returns true raises
            // DisplayMenuChanged, and one that returns false does not.
            if (this.IsSupportPartialAudit != supportPartialAudit)
            {
                this.IsSupportPartialAudit = supportPartialAudit;
                if (this.DisplayMenuChanged != null)
                {
                    this.DisplayMenuChanged(this, new EventArgs());
                }
            }
        }

        public void UpdateSampleFormattingSpecification()
        {
            var newSpecification = ClientServiceOP.Instance.ServerConfigService.GetSampleFormattingSpecification();
            // The new value is stored before the event is raised so handlers reading the property
            // already see it; the change test uses the != operator of the specification type.
            var oldSpecification = this.SampleFormattingSpecification;
            this.SampleFormattingSpecification = newSpecification;
            if (oldSpecification != newSpecification)
            {
                DelegateHelper.RaiseEvent(this.SampleFormattingSpecificationChanged, this);
            }
        }

        /// <summary>
        /// 用户引导
        /// </summary>
        /// <param name="guideData"></param>
        public void RecordUserGuideLog(UserGuideData guideData)
        {
            var catName = ResManager.GetStrOrId("IDS_CLIENT_TYPE_WITH_COLON");
            var fileName = ResManager.GetStrOrId("IDS_CLIENT_SETTING_WIZARD");
            // A None view type logs only the prefix; any view other than the auditer view is logged
            // as flow line.
            if (guideData.ViewType != Quavito.Hematology.ClientCommonTypes.ClientViewType.None)
            {
                catName += guideData.ViewType == Quavito.Hematology.ClientCommonTypes.ClientViewType.Auditer ? ResManager.GetStrOrId("IDS_CLIENT_TYPE_SAMPLE_DATA_OPERATE") : ResManager.GetStrOrId("IDS_CLIENT_TYPE_FLOW_LINE_OPERATE");
            }
            // Every Record*Log method passes the localized operation name first and the detail
            // text second.
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(fileName, catName);
        }

        public void RecordBdReportParamsLog(List<string> bdParams)
        {
            var catName = ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID") + ResManager.GetStrOrId("IDS_COLON");
            var fileName = ResManager.GetStrOrId("IDS_SET_REPORT_PARAM_ORDER");

            // This branch covers the empty case; the list must not be null, because Count is read
            // directly.
            if (bdParams.Count <= 0)
            {
                catName += ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY");
            }
            else
            {
                // Example: [p1, SplitLine, p2] logs as the body-fluid prefix followed by p1's
                // name, "|" and p2's name, separated by the localized comma.
                catName += string.Join(ResManager.GetStrOrId("IDS_COMMA"), bdParams.Select(p => p == SplitLine ? "|" : DataDictionary.GetParamName(p)));
            }
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(fileName, catName);
        }

        public void RecordBlReportParamsLog(List<string> blParams)
        {
            var catName = ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD") + ResManager.GetStrOrId("IDS_COLON");
            var fileName = ResManager.GetStrOrId("IDS_SET_REPORT_PARAM_ORDER");
            if (blParams.Count <= 0)
            {
                catName += ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY");
            }
            else
            {
                // Same layout as the body-fluid log, with the blood prefix instead.
                catName += string.Join(ResManager.GetStrOrId("IDS_COMMA"), blParams.Select(p => p == SplitLine ? "|" : DataDictionary.GetParamName(p)));
            }
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(fileName, catName);
        }

        public void RecordMicroReportParamsLog(List<string> microParams)
        {
            var catName = string.Empty;
            var fileName = ResManager.GetStrOrId("IDS_SET_MICRO_PARAM_ORDER");

            if (microParams.Count <= 0)
            {
                // Micro parameters have no item-type prefix, so the entry holds only the list or
                // the empty marker.
                catName = ResManager.GetStrOrId("IDS_MICROCHECK_PARAM_EMPTY");
            }
            else
            {
                catName += string.Join(ResManager.GetStrOrId("IDS_COMMA"), microParams.Select(p => p == SplitLine ? "|" : DataDictionary.GetParamName(p)));
            }
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(fileName, catName);
        }
        /// <summary>
        /// 颜色显示位置的修改记录
        /// </summary>
        /// <param name="colorPos"></param>
        public void RecordColorPositionLog(ColorPosition colorPos)
        {
            var catName = string.Empty;
            var fileName = ResManager.GetStrOrId("IDS_SET_COLOR_SETTING");
            // Only BkgdColor logs text -> background; every other value logs the reverse.
            if (colorPos == ColorPosition.BkgdColor)
            {
                catName = ResManager.GetStrOrId("IDS_SET_TEXT_COLOR_POSITION") + "->" +ResManager.GetStrOrId("IDS_SET_BACKGROUD_COLOR");
            }
            else
            {
                catName = ResManager.GetStrOrId("IDS_SET_BACKGROUD_COLOR") + "->" +ResManager.GetStrOrId("IDS_SET_TEXT_COLOR_POSITION");
            }
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(fileName, catName);
        }
        /// <summary>
        /// 显示设备
        /// </summary>
        /// <param name="filterAnalyzersNames"></param>
        public void RecordFilterAnalyzersLog(List<string> filterAnalyzersNames)
        {
            var catName = string.Empty;
            var fileName = ResManager.GetStrOrId("IDS_SET_DISPLAY_SAMPLE_FILTER");
            //当前显示设备
            if (filterAnalyzersNames.Count == 0)
            {
                catName = ResManager.GetStrOrId("IDS_SET_DISPLAY_FILTER_SHOW_ALL");
            }
            else
            {
                // Analyzer names are logged as given, with no dictionary lookup; an empty list is
                // logged as showing all analyzers.
                catName = string.Join(ResManager.GetStrOrId("IDS_COMMA"), filterAnalyzersNames);
            }
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(fileName, catName);
        }

        /// <summary>
        /// 轮询时间处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // A false reply skips the resync, so a tick where nothing changed costs one server
            // call.
            if (ClientServiceOP.Instance.ServerConfigService.PollDisplayConfig())
            {
                this.SyncConfigAndFilterParams();
            }
        }
	}


	//注释提到事件函数的参数仅FilterSetEventArg即可，所以将这个变动的参数放到EventArg里面去
	public class DisplayColChangedArgs : EventArgs
	{
		public List<SampleListCol> DisplayCols { get; set; }
	}

    /// <summary>
    /// Trace listener that sends every Write and WriteLine call to the ListenerLogger registered
    /// under its initializeData name.
    /// </summary>
    public class SystemTraceListener : TraceListener
    {
        private ListenerLogger logger;
        public SystemTraceListener(String initializeData)
        {
            // An unknown name leaves logger null, so output is dropped; a null or empty name makes
            // the indexer throw ArgumentNullException.
            logger = SystemLoggers.Instance[initializeData];            
        }

        public override void Write(string message)
        {
            if (this.logger != null)
            {
                this.logger.RecordInfo(message);
            }
        }

        /// <summary>
        /// Same as Write: each call records one CSV row.
        /// </summary>
        public override void WriteLine(string message)
        {
            if (this.logger != null)
            {
                this.logger.RecordInfo(message);
            }            
        }

        
    }

    public class ListenerLogger : GenericLoggerImpl
    {
        public void RecordInfo(String message)
        {
            // Builds one CSV row of five quoted fields: process name, managed thread id, timestamp
            // with milliseconds, caller file and line, and the message.
            Process p = Process.GetCurrentProcess();              
            string[] temp = new string[5];
            temp[0] = ChangeCSVstring(p.ProcessName);
            temp[1] = Thread.CurrentThread.ManagedThreadId.ToString(System.Globalization.CultureInfo.InvariantCulture);
            temp[2] = DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
            // Skips two frames, this method and the listener method that called it, so frame 0 is
            // whatever called the listener; without debug symbols the file name is null and the
            // line is 0.
            StackTrace st = new StackTrace(2, true);
            temp[3] = st.GetFrame(0).GetFileName() + "(Line:" + st.GetFrame(0).GetFileLineNumber().ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
            temp[3] = ChangeCSVstring(temp[3]);
            temp[4] = ChangeCSVstring(message);
            this.WriteLine(String.Join(",", temp));
        }

        private static string ChangeCSVstring(string str)
        {
            // Wraps the value in double quotes so a comma inside it stays within one CSV field.
            string temp = "\"" + str + "\"";
            return temp;
        }
    }

    public class SystemLoggers
    {
        /// <summary>
        /// The only registered logger key; it also names the CSV file SetDir assigns,
        /// SystemNetLogger.csv.
        /// </summary>
        private const string SystemNetLogger = "SystemNetLogger";
        /// <summary>
        /// Created eagerly by the type initializer, so the dictionary is filled before any listener
        /// asks for a logger.
        /// </summary>
        private static SystemLoggers instance = new SystemLoggers();
        private Dictionary<string, ListenerLogger> loggers;

        private SystemLoggers()
        {
            this.loggers = new Dictionary<string, ListenerLogger>();
            this.loggers[SystemNetLogger] = new ListenerLogger();          
        }

        public static SystemLoggers Instance
        {
            get { return instance; }
        }

        public ListenerLogger this[string name]
        {
            get
            {
                // Null or empty names throw, while unknown names return null, which
                // SystemTraceListener treats as logging disabled.
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                if (!this.loggers.ContainsKey(name))
                {
                    return null;
                }
                return this.loggers[name];
            }
        }

        public void SetDir(String dir)
        {
            if (string.IsNullOrEmpty(dir))
            {
                throw new ArgumentNullException("dir");
            }
            bool ret;
            foreach (string key in this.loggers.Keys)
            {
                // Each logger writes to dir under its key plus ".csv"; a failed SetPath is traced
                // and the loop goes on with the remaining loggers.
                ret = this.loggers[key].SetPath(dir, key + ".csv");
                if (!ret)
                {
                    TraceLogger.RecordInfo("SystemLogger.SetDir:fail, k is {0}.", key);
                }
            }
        }
    }
}
