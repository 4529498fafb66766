namespace Quavito.Hematology.ClientCommonTypes
{
    /// <summary>
    /// Describles the config of tip show
    /// </summary>
    public enum TipShowType
    {
        /// <summary>
        /// First member, so its value is 0. A new TipInfo starts with it.
        /// </summary>
        None,
        /// <summary>
        /// show tips at the current cursor scope
        /// </summary>
        ShowTipsAtCursor,
        /// <summary>
        /// show the message box for the specified message with default icon
        /// </summary>
        MessageBoxDefault,
        /// <summary>
        /// show the message box for the specified message with warning icon
        /// </summary>
        MessageBoxWarning,
    }

    /// <summary>
    /// Describles the action result type when the tip shows end and the current view
    /// </summary>
    public enum ActionAfterTipShow
    {
        /// <summary>
        /// First member, so its value is 0. A new TipInfo starts with it.
        /// </summary>
        None,
        /// <summary>
        /// Indicates need refresh current display samples
        /// </summary>
        RefreshDisplaySamples,
        /// <summary>
        /// Indicates need select next sample for the current display samles
        /// </summary>
        SelectNextSample,
    }

    /// <summary>
    /// Describles the tips info for all
    /// </summary>
    public class TipInfo
    {
        private TipShowType tipShowType = TipShowType.None;
        private ActionAfterTipShow actionAfterTipShow = ActionAfterTipShow.None;
        private string ids = string.Empty;
        /// <summary>
        /// Defaults are no tip type, no follow-up action and an empty IDS.
        /// </summary>
        public TipInfo()
        {
        }
        public TipInfo(string srcIds, TipShowType srcTipShowType, ActionAfterTipShow srcActionAfterTipShow)
        {
            // Stored as given. A null argument is not replaced with an empty string.
            ids = srcIds;
            tipShowType = srcTipShowType;
            actionAfterTipShow = srcActionAfterTipShow;
        }
        public string IDS
        {
            get { return this.ids; }
            set { this.ids = value; }
        }
        public TipShowType TipShowType
        {
            get { return this.tipShowType; }
            set { this.tipShowType = value; }
        }
        public ActionAfterTipShow ActionAfterTipShow
        {
            get { return this.actionAfterTipShow; }
            set { this.actionAfterTipShow = value; }
        }
    }
}
