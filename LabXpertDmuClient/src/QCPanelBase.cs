/*
 * QCPanelBase is a base panel for QC analysis modules. SetInstrument binds it to one analyzer: a
 * serial number, a QC channel type, an instrument type and that type's count channels. It then
 * calls OnInstrumentChanged so subclasses can react. While the panel is entered, a one-second
 * timer polls the QC management service for the QC set token of the bound serial. When that token
 * changes, the timer pauses while the virtual RefreshQcSet runs. For exports, HandleExport asks
 * the user for a date range and then a save path, fetches text from the service and writes it
 * through Export. Static maps turn CRP and SAA channel values into localized labels and back
 * again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Logger = Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    //质控分析的Panel尽可能的都继承此基类
    public partial class QCPanelBase : ModulePanel, IQCPanel
    {
        #region 常量

        protected const int MaxFileCount = 100;
        protected const int MinFileCount = 1;
        protected const double EmptyParamValue = -100001.0;// 质控文件信息中默认信息参数值

        protected readonly Color ModifyColor = Color.FromArgb(255, 255, 000);// 修改值的颜色

        #endregion

        #region 字段
        /// <summary>
        /// Static, so one instance is shared by every panel of this class and its subclasses.
        /// </summary>
        protected static MRMsgTipsHelp tips = new MRMsgTipsHelp();

        private string serialNo; //产生此Panel实例的分析仪产生的字符串
        protected InstrumentType instrumentType; //此Panel实例的分析仪

        protected InstrumentQCChannelType instrumentQCChannelType; //此分析仪仪器的质控通道类型

        /// <summary>
        /// Set by SetInstrument from the instrument-to-channels dictionary; it becomes null when
        /// the instrument type has no entry there.
        /// </summary>
        protected CountChannelType[] countChannelTypes;              //此分析仪的计数检测通道
        /// <summary>
        /// Maps an instrument serial number to the last QC set token seen for it, and is read and
        /// updated only by SynQcSetToken.
        /// </summary>
        private Dictionary<string, string> curQcSetTokens = new Dictionary<string, string>();
        // 
        // CHNNEL-TYPE 的映射0 - CHNNEL
        // 

        private static Dictionary<CountChannelType, string> crpChannelTypeMap = new Dictionary<CountChannelType, string>()
        {
            {CountChannelType.Crp1, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1")},
            {CountChannelType.Crp2, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2")},
            {CountChannelType.Crp3, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_3")},
            {CountChannelType.Crp4, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_4")}
        };

        /// <summary>
        /// The SAA labels reuse the first two CRP label resources, so a label alone does not tell
        /// the two families apart.
        /// </summary>
        private static Dictionary<CountChannelType, string> saaChannelTypeMap = new Dictionary<CountChannelType, string>()
        {
            {CountChannelType.Saa1, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1")},
            {CountChannelType.Saa2, ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2")}
        };

        /// <summary>
        /// Static field initializers run in declaration order, so this merged map must stay below
        /// both source maps or they would still be null when it is built. Their keys never overlap,
        /// so ToDictionary cannot hit a duplicate key.
        /// </summary>
        private static Dictionary<CountChannelType, string> channelTypeMap = crpChannelTypeMap.Union(saaChannelTypeMap).ToDictionary(p => p.Key, p => p.Value);

        /// <summary>
        /// Read by SetInvisibleByHand; this class only creates it empty.
        /// </summary>
        protected Dictionary<InstrumentType, List<DataGridViewColumn>> instrumentInVisibleItems = new Dictionary<InstrumentType, List<DataGridViewColumn>>(); 
        #endregion

        #region 构造函数
        public QCPanelBase()
        {
            // Creates the QC set token timer and wires its Tick handler.
            InitializeComponent();
            //必须要设置此属性为None，原因是基类和本类中都没有使用AutoScaleMode属性，此属性是设计器显示控件时使用的
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            // This virtual call runs any override before the derived constructor body has run.
            SetModel();
        }
        #endregion
        #region 属性

        protected string SerialNo
        {
            get { return this.serialNo; }
        }

        protected System.Windows.Forms.Timer TimerQcSetToken
        {
            get { return this.timerQcSetToken; }
        }

        protected QCDetailInstrumentInfo CurrentQCSupportIVDInfo
        {
            get
            {
                // Every read makes a fresh service call, so callers that need the value more than
                // once should keep it in a local.
                return ClientServiceOP.Instance.QCManagementService.GetLatestQCInstrumentInfo(SerialNo, this.instrumentQCChannelType);
            }
        }

        protected CountChannelType[] CountChannelTypes { get { return this.countChannelTypes; } }
        /// <summary>
        /// 是否为CRP-IVD
        /// </summary>
        protected bool IsCrpIVD { get { return (this.instrumentQCChannelType & InstrumentQCChannelType.CRP) == InstrumentQCChannelType.CRP; } }
        /// <summary>
        /// 是否支持小板质控
        /// </summary>
        protected bool IsSupportXBQC { get { return (this.instrumentQCChannelType & InstrumentQCChannelType.BloodRoutine) == InstrumentQCChannelType.BloodRoutine; } }

        /// <summary>
        /// 质控设置令牌 主要在质控设置失效开始菜单使用
        /// </summary>
        protected Dictionary<string, string> CurQcSetTokens
        {
            get { return this.curQcSetTokens; }
        }
        /// <summary>
        /// 定义质控菜单的索引枚举值
        /// </summary>
        public enum QCMenuType
        {
            /// <summary>
            /// The values run consecutively from 0 up to ParamDisplay = 19, so inserting a member
            /// shifts the value of every member after it.
            /// </summary>
            Delete = 0,
            NewBottle,
            CalPrevalue,
            SavePrevalue,
            LoseControl,
            Print,
            Preview,
            Communicate,
            HCPExport,
            Export,
            Recover,
            Save,
            ReadFile,
            Copy,
            OnLineReadFile,
            GetPreValue,
            EditDot,//编辑点
            EndEditDot,//结束编辑点
            SyncQCSet,  //Sync QC Set
            ParamDisplay,  //显示当前参数设置
        }
        #endregion

        #region 方法

        #region 公共方法
        /// <summary>
        /// 得到需要添加的工具栏菜单，子类如果需要添加菜单需重写此方法
        /// </summary>
        /// <returns></returns>
        public virtual List<QCCommandBarItem> GetMenus()
        {
            // The base returns a new empty list on each call, so callers may add to it freely.
            return new List<QCCommandBarItem>();
        }

        /// <summary>
        /// 设置本控件关联的分析仪
        /// </summary>
        /// <param name="srcSerialNo"></param>
        /// <param name="srcInstrumentQCChannelType"></param>
        public void SetInstrument(string srcSerialNo, InstrumentQCChannelType srcInstrumentQCChannelType, InstrumentType srcInstrumentType)
        {
            // Nothing happens unless at least one of the three values differs, so repeated calls
            // with the same analyzer do not refire OnInstrumentChanged.
            if (srcSerialNo != this.serialNo || srcInstrumentQCChannelType != this.instrumentQCChannelType || srcInstrumentType != this.instrumentType)
            {
                this.serialNo = srcSerialNo;
                this.instrumentQCChannelType = srcInstrumentQCChannelType;
                this.instrumentType = srcInstrumentType;
                var instrumentChannelDictionary = DictionaryServiceOP.InstrumentsChannelTypes;
                if (instrumentChannelDictionary != null)
                {
                    // If the dictionary itself is null, countChannelTypes keeps its previous
                    // value, even though the other fields have changed.
                    instrumentChannelDictionary.TryGetValue(srcInstrumentType, out this.countChannelTypes);
                }
                // Called only after all fields are updated, so overrides see the new analyzer.
                OnInstrumentChanged();
            }
        }
        #endregion

        #region 保护方法
        protected void LayoutCommands(List<QCCommandBarItem> commands, bool reautosizeMenu)
        {
            // 靠工具栏的父类的PerformLayout方法来刷新菜单布局
            // 刷新菜单前，先重新自动调整菜单被选中和未被选中的长度。该方法一定要在菜单添加前调用。
            if (reautosizeMenu)
            {
                foreach (var item in commands)
                {
                    CommandMenuItem menu = item.Command;
                    // Each menu is reset to its NeedWidth before the layout pass, which is why
                    // this must happen before the menus are added.
                    menu.Width = menu.NeedWidth;
                }
            }

            // 当分析仪切换的时候，手动PerformLayout一下。因为工具栏菜单切换以后菜单的位置没有变化，要手动Layout一下
            var cmdMenu = commands.Select(c => c.Command).Select(c => c.Parent).FirstOrDefault(c => c != null);
            if (cmdMenu != null)
            {
                cmdMenu.PerformLayout(null, null);
            }
        }

        protected QCCommandBarItem CreateCommandBarItem(CommandMenuItem control, bool visible)
        {
            return new QCCommandBarItem() { Command = control, Visible = visible };
        }

        protected virtual void OnInstrumentChanged()
        {
        }

        protected virtual void SetModel()
        {
            //空实现，子类应该在子类构造函数的结尾调用
        }

        /// <summary>
        /// 弹出保存对话框选择导出文件的保存路径
        /// </summary>
        /// <param name="qctype">要导出的标题的类型</param>
        /// <returns></returns>
        protected string InquireExportPath(string qctype)
        {
            // The timestamp becomes the suggested file name suffix, with a four-digit year and
            // two-digit month, day, hour, minute and second (for example, month 3 becomes 03).
            DateTime curTime = DateTimeHelper.Now;
            SaveFileDialog openFileDialog = new SaveFileDialog();
            openFileDialog.Filter = "csv files (*.csv)|*.csv"; //保存为csv文件
            openFileDialog.FilterIndex = 1;
            // 保存对话框是否记忆上次打开的目录     
            openFileDialog.RestoreDirectory = true;
            // "LJ" gets the plain "QC_" prefix, while any other type is put in front of it, for
            // example "X" gives "X_QC_" followed by the serial and the timestamp.
            if (qctype == "LJ")
            {
                openFileDialog.FileName = string.Format("QC_" + SerialNo + "_{0:D4}_{1:D2}_{2:D2}_{3:D2}_{4:D2}_{5:D2}", curTime.Year, curTime.Month, curTime.Day, curTime.Hour, curTime.Minute, curTime.Second);
            }
            else
            {
                openFileDialog.FileName = string.Format(qctype + "_QC_" + SerialNo + "_{0:D4}_{1:D2}_{2:D2}_{3:D2}_{4:D2}_{5:D2}", curTime.Year, curTime.Month, curTime.Day, curTime.Hour, curTime.Minute, curTime.Second);
            }

            // A cancelled dialog returns an empty string, which HandleExport treats as the end of
            // the export.
            DialogResult openResult = openFileDialog.ShowDialog();
            if (openResult != DialogResult.OK)
            {
                return string.Empty;
            }
            return openFileDialog.FileName;
        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="path">文件的绝对路径（如果存在就直接覆盖）</param>
        /// <param name="content">文件的文本内容</param>
        /// <returns></returns>
        protected bool Export(string path, string content)
        {
            // These flags exist only for the log written in finally.
            bool hasContent = false;
            bool createRes = false;
            bool nofifyRes = false;
            try
            {
                // Null content returns false without touching the file, but an empty string still
                // creates or overwrites it.
                hasContent = content != null;
                if (!hasContent)
                {
                    return false;
                }
                // The result of CreateFile only goes into the failure log; the write below runs
                // whatever it returns.
                createRes = FileSystemOperator.CreateFile(path, true);
                // Overwrites any existing file, writing UTF-16 little-endian text with a byte
                // order mark.
                File.WriteAllText(path, content, Encoding.Unicode);
                nofifyRes = true;
                return true;
            }
            catch (ArgumentException exp)
            {
                // Each listed exception type is logged and turned into false; any other exception
                // type propagates to the caller.
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                return false;
            }
            catch (IOException exp)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                return false;
            }
            catch (UnauthorizedAccessException exp)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                return false;
            }
            catch (NotSupportedException exp)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                return false;
            }
            catch (System.Security.SecurityException exp)
            {
                Logger.GenericLogger<Logger.ExceptionLogger>.RecordInfo(exp);
                return false;
            }
            finally
            {
                // Logs only when the write did not finish, meaning null content or one of the
                // caught exceptions.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfoIf(
                    !nofifyRes,
                    "QCPanelBase.Export:fail, path is {0}, hasContent is {1}, createRes is {2}.",
                    new object[]
                        {
                            path,
                            hasContent,
                            createRes
                        });
            }
        }

        /// <summary>
        /// Every early return here is silent, and no message box is shown except when Export fails.
        /// </summary>
        protected void HandleExport(string title, string identifier, SortedSet<DateTime> times)
        {
            string savePath = string.Empty;
            bool exportRes = false;
            bool isSuccess = false;
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MinValue;
            try
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    return;
                }
                if (times == null || times.Count <= 0)
                {
                    return;
                }
                // This blocks only the Choose selection: the dialog is cancelled when no time
                // falls within Start..End, with both ends included. For example, with times {t1,
                // t5} and a range of t2..t4, the count is 0 and the choice is refused.
                EventHandler<PreCompleteEventArgs> emptyDateEvent =
                        (sender, e) =>
                        {
                            switch (e.Select)
                            {
                                case SelectResult.Choose:
                                    e.Cancel = (times.Count(d => d >= e.Start && d <= e.End) <= 0);
                                    break;
                            }
                        };
                using (var selectTypeForm = new SelectOptionForm(SelectOption.TotalChoose, SelectType.Export))
                {
                    try
                    {
                        selectTypeForm.PreCompleteChoose += emptyDateEvent;
                        // SortedSet enumerates in ascending order, so the default range runs from
                        // the earliest time to the latest. The locals are set first so the final
                        // log records them even if the user cancels.
                        startTime = selectTypeForm.Start = times.FirstOrDefault();
                        endTime = selectTypeForm.End = times.LastOrDefault();
                        if (DialogResult.OK != selectTypeForm.ShowDialog(this))
                        {
                            return;
                        }
                        startTime = selectTypeForm.Start;
                        endTime = selectTypeForm.End;
                    }
                    finally
                    {
                        // Unsubscribed in finally so the lambda, which captures times, is detached
                        // before the form is disposed.
                        selectTypeForm.PreCompleteChoose -= emptyDateEvent;
                    }
                }
                // The title doubles as the file name type, so "LJ" selects the name without a
                // prefix.
                savePath = InquireExportPath(title);
                if (string.IsNullOrEmpty(savePath))
                {
                    return;
                }
                // If the service returns null, Export returns false and the failure message is
                // shown.
                var content = ClientServiceOP.Instance.QCManagementService.Export(identifier, startTime, endTime);
                exportRes = Export(savePath, content);
                if (!exportRes)
                {
                    MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"));
                }
                isSuccess = exportRes;
            }
            finally
            {
                // Runs on every path, including the early returns, so the log shows how far the
                // export got.
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("QCPanelBase.HandleExport:finished, title is {0}, times is {1}, identifier is {2}, path is {3}, exportRes is {4}, start is {5}, end is {6}, isSuccess is {7}.", new object[]{title, times, identifier, savePath, exportRes, startTime, endTime, isSuccess});
            }
        }

        protected void SetDgvColumnDigit(MRDataGridViewTextBoxColumn column, int digit)
        {
            // A null column or a negative digit count leaves the column unchanged, while zero is
            // accepted.
            if (column == null || digit < 0)
            {
                return;
            }
            // The advanced property is read, changed and assigned back to the column.
            MRTextBoxAdvancedProperty temp = column.AdvancedProperty;
            temp.DecimalDigits = digit;
            column.AdvancedProperty = temp;
        }

        protected virtual List<DataGridViewColumn> GetFileInfoDgvColumns()
        {
            return new List<DataGridViewColumn>();
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            // Polling runs only while the panel is entered; the check avoids restarting a timer
            // that is already running.
            if (!this.timerQcSetToken.Enabled)
            {
                this.timerQcSetToken.Start();
            }
        }

        protected override void OnLeave()
        {
            // The timer is stopped before base.OnLeave, so no tick fires during or after leaving.
            if (this.timerQcSetToken.Enabled)
            {
                this.timerQcSetToken.Stop();
            }
            base.OnLeave();
        }

        // 用于更新质控设置值
        protected virtual void RefreshQcSet()
        { }

        // 同步质控设置token
        protected bool SynQcSetToken(string instrumentSerialNo)
        {
            // A serial seen for the first time is stored with an empty token. Any non-empty token
            // from the service then counts as a change, so the first tick triggers RefreshQcSet.
            if (!curQcSetTokens.ContainsKey(instrumentSerialNo))
            {
                curQcSetTokens.Add(instrumentSerialNo, string.Empty);
            }
            string newToken = ClientServiceOP.Instance.QCManagementService.GetQcSetToken(instrumentSerialNo);
            // Tokens are compared only as strings; their content has no meaning here.
            if (curQcSetTokens[instrumentSerialNo] != newToken)
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("SynQcSetToken:{0}->{1},{2}.{3}, instrumentSerial:{4}", curQcSetTokens[instrumentSerialNo],
                                                            newToken, GetType().FullName,
                                                            System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                            instrumentSerialNo);
                // The stored token is updated before returning true, so the same change is
                // reported only once.
                curQcSetTokens[instrumentSerialNo] = newToken;
                return true;
            }

            return false;
        }

        protected string GetChannelTypeString(CountChannelType channelType)
        {
            string str = string.Empty;
            // An unknown channel, including any non-CRP and non-SAA value, yields an empty string.
            var suc = channelTypeMap.TryGetValue(channelType, out str);
            if (!suc)
            {
                return string.Empty;
            }
            return str;
        }
        protected CountChannelType GetCrpChannelTypeEnum(string channelStr)
        {
            // This reverse lookup by label returns the first matching key. Having a separate CRP
            // and SAA version picks the family, since both share the same labels. No match returns
            // the enum's zero value.
            foreach (CountChannelType item in crpChannelTypeMap.Keys)
            {
                if (channelStr == crpChannelTypeMap[item])
                {
                    return item;
                }
            }
            return default(CountChannelType);
        }
        protected CountChannelType GetSaaChannelTypeEnum(string channelStr)
        {
            // Same as the CRP lookup, but limited to the two SAA channels.
            foreach (CountChannelType item in saaChannelTypeMap.Keys)
            {
                if (channelStr == saaChannelTypeMap[item])
                {
                    return item;
                }
            }
            return default(CountChannelType);
        }
        #endregion

        #region 私有方法

        #region 事件处理机

        /// <summary>
        /// 查询质控设置版本 定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerQcSetToken_Tick(object sender, EventArgs e)
        {
            // The serial is read once so the sync and the log refer to the same analyzer.
            string currentInstrumentSerial = SerialNo;
            var changed = this.SynQcSetToken(currentInstrumentSerial);
            if (!changed)
            {
                return;
            }
            // Stopping the timer prevents another tick from starting while RefreshQcSet runs, for
            // example while a modal dialog is pumping messages. The finally block restarts it even
            // if the refresh throws.
            this.timerQcSetToken.Stop();
            try
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("QcSetToken_Tick:{0},{1},{2}", currentInstrumentSerial, GetType().FullName,
                                                            System.Reflection.MethodBase.GetCurrentMethod().Name);
                this.RefreshQcSet();
            }
            finally
            {
                this.timerQcSetToken.Start();
            }
        }
        #endregion
        protected void SetInvisibleByHand()
        {
            // Only hides the columns listed for the current instrument type, and never makes any
            // column visible again.
            if (instrumentInVisibleItems.ContainsKey(instrumentType))
            {
                foreach (var column in instrumentInVisibleItems[instrumentType])
                {
                    if (column.Visible)
                    {
                        column.Visible = false;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
