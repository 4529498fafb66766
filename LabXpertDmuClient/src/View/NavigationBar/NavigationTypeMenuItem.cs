/*
 * A navigation menu item whose background artwork follows a network state and whose text is white
 * in every state. The backgroundImages and foreColors dictionaries and RefreshBackGround belong to
 * the NavigationBackColorMenuItem base. The constructor loads the offline image set and the
 * colours, then sizes the control from the Normal image. SetBitmaps later replaces the whole image
 * dictionary for a given state and refreshes the control. The Resize handler wired in the designer
 * keeps resetting the control to that image size.
 */
using System.Drawing;
using System.Windows.Forms;
using LabXpertDmuClient.CustomControls.NavigationBarControl;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.View.NavigationBar
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 描述: LAS客户端主页面视图导航栏检验类型菜单
    /// </summary>
    public partial class NavigationTypeMenuItem : NavigationBackColorMenuItem
    {
        protected override Size DefaultSize
        {
            get
            {
                // The indexer throws a KeyNotFoundException if there is no Normal key, so every
                // dictionary assigned to backgroundImages must contain Normal. A null Normal image
                // falls back to 85×30, which matches the designer's size.
                if (backgroundImages[MenuItemState.Normal] == null)
                {
                    return new System.Drawing.Size(85, 30);
                }
                return backgroundImages[MenuItemState.Normal].Size;
            }
        }

        public NavigationTypeMenuItem()
        {
            // The designer sets Size before it subscribes the Resize handler, so DefaultSize is
            // not read here before InitBitmaps has filled backgroundImages.
            InitializeComponent();

            InitBitmaps();

            InitColors();

            this.Size = DefaultSize;
        }

        /// <summary>
        /// 设置背景图片
        /// </summary>
        /// <param name="stat"></param>
        public void SetBitmaps(NetState stat)
        {
            // OnLine gets the online set, OffLine and None share the offline set, and every other
            // value, for example DisMatch, falls to the forbidden set.
            switch (stat)
            {
                case NetState.OnLine:
                    // A fresh dictionary is built on every call instead of editing the current
                    // one. Float and Focus share the float image, Check uses the focus image, and
                    // Disable reuses the available image.
                    backgroundImages = new System.Collections.Generic.Dictionary<MenuItemState, Image>() 
                        { 
                        {MenuItemState.Normal,Properties.Resources.Navi_item_online_available},
                        {MenuItemState.Float,Properties.Resources.Navi_item_online_float},
                        {MenuItemState.Focus,Properties.Resources.Navi_item_online_float},
                        {MenuItemState.Press,Properties.Resources.Navi_item_online_press},
                        {MenuItemState.Check,Properties.Resources.Navi_item_online_focus},
                        {MenuItemState.Disable,Properties.Resources.Navi_item_online_available}          
                        };
                    break;
                case NetState.OffLine:
                case NetState.None:
                    backgroundImages = new System.Collections.Generic.Dictionary<MenuItemState, Image>() 
                        { 
                        {MenuItemState.Normal,Properties.Resources.Navi_item_offline_available},
                        {MenuItemState.Float,Properties.Resources.Navi_item_offline_float},
                        {MenuItemState.Focus,Properties.Resources.Navi_item_offline_float},
                        {MenuItemState.Press,Properties.Resources.Navi_item_offline_press},
                        {MenuItemState.Check,Properties.Resources.Navi_item_offline_focus},
                        {MenuItemState.Disable,Properties.Resources.Navi_item_offline_available}          
                        };
                    break;
                default:
                    backgroundImages = new System.Collections.Generic.Dictionary<MenuItemState, Image>() 
                        { 
                        {MenuItemState.Normal,Properties.Resources.Navi_item_forbidden_available},
                        {MenuItemState.Float,Properties.Resources.Navi_item_forbidden_float},
                        {MenuItemState.Focus,Properties.Resources.Navi_item_forbidden_float},
                        {MenuItemState.Press,Properties.Resources.Navi_item_forbidden_press},
                        {MenuItemState.Check,Properties.Resources.Navi_item_forbidden_focus},
                        {MenuItemState.Disable,Properties.Resources.Navi_item_forbidden_available}          
                        };
                    break;
            }
            // RefreshBackGround runs once after whichever branch was taken, so the newly assigned
            // set is shown straight away.
            RefreshBackGround();
        }

        /// <summary>
        /// 初始化专业图象和默认的专业
        /// </summary>
        protected void InitBitmaps()
        {
            // This is the same offline set that SetBitmaps uses for OffLine and None, so a new
            // item looks offline before any state is set.
            backgroundImages = new System.Collections.Generic.Dictionary<MenuItemState, Image>()
                    { 
                        {MenuItemState.Normal,Properties.Resources.Navi_item_offline_available},
                        {MenuItemState.Float,Properties.Resources.Navi_item_offline_float},
                        {MenuItemState.Focus,Properties.Resources.Navi_item_offline_float},
                        {MenuItemState.Press,Properties.Resources.Navi_item_offline_press},
                        {MenuItemState.Check,Properties.Resources.Navi_item_offline_focus},
                        {MenuItemState.Disable,Properties.Resources.Navi_item_offline_available}          
                    };
            RefreshBackGround();
        }

        protected void InitColors()
        {
            // White is used for all six states, so the text colour never changes with the menu
            // state.
            foreColors = new System.Collections.Generic.Dictionary<MenuItemState, Color>()
                    { 
                        {MenuItemState.Normal,Color.White},
                        {MenuItemState.Float,Color.White},
                        {MenuItemState.Focus,Color.White},
                        {MenuItemState.Press,Color.White},
                        {MenuItemState.Check,Color.White},
                        {MenuItemState.Disable,Color.White}          
                    };
            RefreshBackGround();
        }

        /// <summary>
        /// 当控件的尺寸发生变化时，背景图片尺寸也改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavigationTypeMenuItem_Resize(object sender, System.EventArgs e)
        {
            // For example, the designer's 85×30 is replaced after construction by the size of
            // Navi_item_offline_available, and any later resize snaps back to the current Normal
            // image's size.
            this.Size = DefaultSize;
        }
    }
}
