/*
 * A navigation menu item that also tracks an instrument's network state. Setting NetState, through
 * either the property or SetNetState, stores the value. It then has the NavigationTypeMenuItem
 * base swap in the matching background image set through SetBitmaps, and finally invalidates the
 * control so it repaints. Construction starts in NetState.None, which the base maps to the offline
 * artwork.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.View.NavigationBar
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// LAS客户端主页面视图导航栏仪器菜单
    /// </summary>
    public partial class NavigationInstrumentMenuItem : NavigationTypeMenuItem
    {
        /// <summary>
        /// 网络状态
        /// </summary>
        private NetState netState;

        #region 网络状态的工厂参数，用于绘制网络状态图标

        private Dictionary<NetState, System.Drawing.Bitmap> netImages = new Dictionary<NetState, Bitmap>()
        {
            {NetState.OffLine,Properties.Resources.Navi_net_offline},
            {NetState.None,Properties.Resources.Navi_net_offline},
            {NetState.OnLine,Properties.Resources.Navi_net_online},
            {NetState.DisMatch,Properties.Resources.Navi_net_forbidden},
        };
        private readonly int netWidth = 5;
        private readonly int netRadius = 2;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public NavigationInstrumentMenuItem()
        {
            InitializeComponent();

            // None falls into the same branch of SetBitmaps as OffLine, so a new item looks
            // offline until a real state is set.
            SetNetState(NetState.None);

            this.Size = DefaultSize;
        }

        /// <summary>
        /// 获取或设置网络状态
        /// </summary>
        public NetState NetState
        {
            get { return netState; }
            set { SetNetState(value); }
        }

        /// <summary>
        /// 设置网络状态
        /// </summary>
        /// <param name="netState">网络状态</param>
        public void SetNetState(NetState netState)
        {
            this.netState = netState;
            SetBitmaps(this.netState);
            // Invalidate comes after SetBitmaps so the repaint uses the image set that was just
            // swapped in.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
