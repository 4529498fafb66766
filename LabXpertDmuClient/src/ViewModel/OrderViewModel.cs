/*
 * Backs the worklist order screen. It loads the day-range limits and the current day count from
 * the server configuration, keeps only analyzer navigation nodes whose instrument types the
 * worklist supports, and picks an initial selected analyzer. Changing the selected analyzer or the
 * day count raises InstrumentChanged or DisplayDayChanged. The button handlers relay copy, paste,
 * redo and can-change requests to subscribers. OrderViewModelManager creates one shared instance
 * lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Utility;
using System.ComponentModel;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.ViewModel
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 医嘱处理界面。
    /// </summary>
    public class OrderViewModel 
    {
        #region event
        /// <summary>
        /// 选中分析仪修改事件
        /// </summary>
        public event EventHandler InstrumentChanged;

        /// <summary>
        /// 要显示的天数修改事件
        /// </summary>
        public event EventHandler DisplayDayChanged;

        /// <summary>
        /// 判断重新加载是否允许退出
        /// </summary>
        public event EventHandler<CancelEventArgs> CanChange;

        /// <summary>
        /// 复制事件
        /// </summary>
        public event EventHandler CopyEvent;

        /// <summary>
        /// 粘贴事件
        /// </summary>
        public event EventHandler PasteEvent;

        /// <summary>
        /// 重做事件
        /// </summary>
        public event EventHandler RedoEvent;

        #endregion

        #region property

        /// <summary>
        /// 所有分析仪导航节点
        /// </summary>
        public List<AnalyzerNavigationNode> AllInstrumentNodes
        { get; set; }

        /// <summary>
        /// Starts as an empty node so the Equals check in the setter has a target on the first
        /// assignment.
        /// </summary>
        private AnalyzerNavigationNode selectedInstrumentNode = new AnalyzerNavigationNode();

        /// <summary>
        /// 当前选中的分析仪导航节点。
        /// </summary>
        public AnalyzerNavigationNode SelectInstrumentNode
        {
            get { return selectedInstrumentNode; }
            set
            {
                // Assigning a node equal to the current one is ignored and raises nothing.
                if (selectedInstrumentNode.Equals(value))
                {
                    return;
                }
                // Stores the result of Clone cast to AnalyzerNavigationNode, not the passed object
                // itself.
                selectedInstrumentNode = value.Clone() as AnalyzerNavigationNode;
                // The handler is copied to a local before the null check; the event also stays
                // silent while EventSwitch is false.
                var key = InstrumentChanged;
                if (key != null && EventSwitch)
                    key(this, EventArgs.Empty);
            }
        }

        private int minDisplayDay;

        /// <summary>
        /// 要显示的最小天数，从配置中获取
        /// </summary>
        public int MinDisplayDay
        {
            get
            {
                return minDisplayDay;
            }
        }

        private int maxDisplayDay;

        /// <summary>
        /// 要显示的最大天数，从配置中获取
        /// </summary>
        public int MaxDisplayDay
        {
            get
            {
                return maxDisplayDay;
            }
        }

        //不能小于最小天数限制
        private int curDisplayDay;

        /// <summary>
        /// 当前进度条显示天数
        /// </summary>
        public int CurDisplayDay
        {
            get
            {
                return curDisplayDay;
            }
            set
            {
                // Compares against the stored, possibly clamped value, so asking again for a day
                // count below the minimum sends it to the server again.
                if (curDisplayDay == value)
                {
                    return;
                }
                ClientServiceOP.Instance.ServerConfigService.SetDaysToDisplayWorklist(value);
                // Keeps the value read back from the server, not the requested one, raised to at
                // least minDisplayDay; with a minimum of 3 and a read-back of 1, curDisplayDay
                // becomes 3.
                curDisplayDay = Math.Max(ClientServiceOP.Instance.ServerConfigService.GetDaysToDisplayWorklist(), minDisplayDay);
                var key = DisplayDayChanged;
                if (key != null && EventSwitch)
                    key(this, EventArgs.Empty);
            }
        }

        private const string defaultAnimalSpeciesIds = "IDS_DOG";

        public string DefaultAnimalSpeciesIds
        {
            get
            {
                return defaultAnimalSpeciesIds;
            }
        }

        private TubeOrderData copyTubeOrderData;

        /// <summary>
        /// 复制的病人信息和医嘱信息
        /// </summary>
        public TubeOrderData CopyTubeOrderData
        {
            get { return copyTubeOrderData; }
            set { copyTubeOrderData = value; }
        }

        /// <summary>
        /// 控制事件是否触发
        /// </summary>
        [DefaultValue(true)]
        public bool EventSwitch { get; set; }
        #endregion

        #region method

        public OrderViewModel()
        {
            // The minimum is read first because both the maximum and Init clamp against it.
            minDisplayDay = ClientServiceOP.Instance.ServerConfigService.GetMinDaysToDisplayWorklist();
            // Raises the maximum to the minimum when it is configured lower; for example, a
            // minimum of 5 and a maximum of 3 give a maxDisplayDay of 5.
            maxDisplayDay = Math.Max(ClientServiceOP.Instance.ServerConfigService.GetMaxDaysToDisplayWorklist(), minDisplayDay);
            Init();
        }

        //-----------------------------------------------------------------------
        /// <summary>
        /// 初始化。
        /// </summary>
        //-----------------------------------------------------------------------
        public void Init()
        {
            // Writes the field directly and bypasses the CurDisplayDay setter, so no server write
            // and no DisplayDayChanged happen here.
            curDisplayDay = Math.Max(ClientServiceOP.Instance.ServerConfigService.GetDaysToDisplayWorklist(), minDisplayDay);

            var analyzerNaviModel = AnalyzerNavigationManager.Instance.Model;


            var supportInstrumentTypes = ClientServiceOP.Instance.ServerConfigService.GetWorklistSupportInstrumentType();


            // Keeps only nodes whose InstrummentType string converts to a type in the worklist's
            // supported list.
            var allInstrumentNodes =
                analyzerNaviModel.AllAnalyzerNodes.Where(
                    p =>
                    supportInstrumentTypes.Contains(AnalyzerHelper.GetInstrumentTypeFromStr(p.InstrummentType))).ToArray();

            // Falls back to an empty list, so AllInstrumentNodes is never null after Init.
            if (allInstrumentNodes != null && allInstrumentNodes.Count() > 0)
            {
                AllInstrumentNodes = allInstrumentNodes.ToList();
            }
            else
            {
                AllInstrumentNodes = new List<AnalyzerNavigationNode>();
            }

            // Resets the selection to an empty node first; the setter raises InstrumentChanged
            // only if this node differs from the current one.
            SelectInstrumentNode = new AnalyzerNavigationNode();

            var seledctedInstrumentNodes = analyzerNaviModel.SelectedAnalyzers;
            if (seledctedInstrumentNodes.Count > 0)
            {
                // Intersect keeps the nodes of AllInstrumentNodes that
                // AnalyzerNavigationNodeComparer matches in the navigator's selection, in
                // AllInstrumentNodes order, so the first supported selected analyzer wins. If none
                // is supported, the first supported analyzer is used instead. If the navigator has
                // no selection, the empty node stays selected.
                seledctedInstrumentNodes = AllInstrumentNodes.Intersect(analyzerNaviModel.SelectedAnalyzers, AnalyzerNavigationNodeComparer.Instance).ToList();

                if (seledctedInstrumentNodes != null && seledctedInstrumentNodes.Count > 0)
                {
                    SelectInstrumentNode = seledctedInstrumentNodes[0];
                }
                else if (AllInstrumentNodes.Count > 0)
                {
                    SelectInstrumentNode = AllInstrumentNodes[0];
                }
            }
        }

        public void OnBtnCopyClick(object sender, EventArgs e)
        {
            var handle = CopyEvent;
            if (handle != null && EventSwitch)
            { handle(sender, e); }
        }

        public void OnBtnPasteClick(object sender, EventArgs e)
        {
            var handle = PasteEvent;
            if (handle != null)
            { handle(sender, e); }
        }

        public void OnBtnRedoClick(object sender, EventArgs e)
        {
            var handle = RedoEvent;
            if (handle != null && EventSwitch)
            { handle(sender, e); }
        }

        /// <summary>
        /// Subscribers can set Cancel on the shared CancelEventArgs, which the caller reads after
        /// this returns.
        /// </summary>
        public void OnCanChange(object sender, CancelEventArgs e)
        {
            var handle = CanChange;
            if (handle != null && EventSwitch)
            { handle(sender, e); }
        }
        #endregion
    }

    /// <summary>
    /// OrderViewModel单例工厂类
    /// </summary>
    public class OrderViewModelManager
    {
        /// <summary>
        /// A Lazy created with only a factory is thread-safe and runs CreateOrderViewModel once, on
        /// the first read of Instance, so the constructor's server calls happen then.
        /// </summary>
        private static Lazy<OrderViewModel> lazyOrderViewModel = new Lazy<OrderViewModel>(CreateOrderViewModel);
        private static OrderViewModel CreateOrderViewModel()
        {
            return new OrderViewModel();
        }

        public static OrderViewModel Instance
        {
            get
            {
                return lazyOrderViewModel.Value;
            }
        }
    }
}
