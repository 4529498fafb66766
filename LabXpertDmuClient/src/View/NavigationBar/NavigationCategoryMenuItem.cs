//***************************************************************
// 描 述:LAS客户端主页面视图导航栏专业菜单
//***************************************************************

using LabXpertDmuClient.CustomControls.NavigationBarControl;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.LabXpertServices;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace LabXpertDmuClient.View.NavigationBar
{
    /// <summary>
    /// 描述: LAS客户端主页面视图导航栏专业菜单
    /// </summary>
    public partial class NavigationCategoryMenuItem : NavigationBackColorMenuItem
    {
        /// <summary>
        /// 仪器专业
        /// </summary>
        private InstrumentCategory instrumentCategory = InstrumentCategory.BloodCell;
        /// <summary>
        /// The setter goes through SetInstrumentCategory, which also swaps the background image
        /// set, so writing the instrumentCategory field directly would leave the old category's
        /// images on screen.
        /// </summary>
        public InstrumentCategory InstrumentCategory
        {
            get { return instrumentCategory; }
            set { SetInstrumentCategory(value); }
        }

        protected override Size DefaultSize
        {
            get
            {
                // When there is no normal background image, the control falls back to 85×85;
                // otherwise it takes the image's own size, so the control always matches its
                // artwork.
                if (BackgroundNormalImage == null)
                {
                    return new System.Drawing.Size(85, 85);
                }
                return BackgroundNormalImage.Size;
            }
        }

        /// <summary>
        /// 管理所有背景图片
        /// </summary>
        private Dictionary<InstrumentCategory, Dictionary<MenuItemState, Image>> allBackgroundImages
            = new Dictionary<InstrumentCategory, Dictionary<MenuItemState, Image>>();

        /// <summary>
        /// 管理所有字体颜色
        /// </summary>
        private Dictionary<MenuItemState, Color> allBackgroundColors
            = new Dictionary<MenuItemState, Color>();

        /// <summary>
        /// The order matters: InitBitmaps fills allBackgroundImages, which SetInstrumentCategory
        /// later indexes, so it has to run before the category is assigned on the last line.
        /// </summary>
        public NavigationCategoryMenuItem()
        {
            InitializeComponent();

            InitBitmaps();

            InitColors();

            // The size is applied only after InitBitmaps has chosen a background set, so
            // DefaultSize can read the real image size instead of the 85×85 fallback.
            this.Size = DefaultSize;

            // Assigning through the property, not the field, runs SetInstrumentCategory, which
            // hands the BloodCell set to SetBackgroundImages.
            InstrumentCategory = InstrumentCategory.BloodCell;
        }

        /// <summary>
        /// 初始化专业图象和默认的专业
        /// </summary>
        protected void InitBitmaps()
        {
            // Each category maps all six menu states: Float, Focus and Press share the float
            // image, Check uses the selected image, and Disable reuses the normal image.
            Dictionary<MenuItemState, Image> bloodcellDic = new Dictionary<MenuItemState, Image>() 
            { 
                {MenuItemState.Normal,Resources.Navi_blood_cell_normal},
                {MenuItemState.Float,Resources.Navi_blood_cell__Float},
                {MenuItemState.Focus,Resources.Navi_blood_cell__Float},
                {MenuItemState.Press,Resources.Navi_blood_cell__Float},
                {MenuItemState.Check,Resources.Navi_blood_cell_selected},
                {MenuItemState.Disable,Resources.Navi_blood_cell_normal}          
            };

            // Dictionary.Add throws on a duplicate key, so InitBitmaps can run only once per
            // instance; a second call would throw an ArgumentException at this line.
            allBackgroundImages.Add(InstrumentCategory.BloodCell, bloodcellDic);

            Dictionary<MenuItemState, Image> biochemistryDic = new Dictionary<MenuItemState, Image>()
            { 
                {MenuItemState.Normal,Resources.Navi_biochemistry_normal},
                {MenuItemState.Float,Resources.Navi_biochemistry__Float},
                {MenuItemState.Focus,Resources.Navi_biochemistry__Float},
                {MenuItemState.Press,Resources.Navi_biochemistry__Float},
                {MenuItemState.Check,Resources.Navi_biochemistry_selected},
                {MenuItemState.Disable,Resources.Navi_biochemistry_normal}          
            };

            allBackgroundImages.Add(InstrumentCategory.Biochemical, biochemistryDic);

            Dictionary<MenuItemState, Image> immuneDic = new Dictionary<MenuItemState, Image>()
            { 
                {MenuItemState.Normal,Resources.Navi_immune_normal},
                {MenuItemState.Float,Resources.Navi_immune__Float},
                {MenuItemState.Focus,Resources.Navi_immune__Float},
                {MenuItemState.Press,Resources.Navi_immune__Float},
                {MenuItemState.Check,Resources.Navi_immune_selected},
                {MenuItemState.Disable,Resources.Navi_immune_normal}          
            };

            allBackgroundImages.Add(InstrumentCategory.Immune, immuneDic);

            Dictionary<MenuItemState, Image> urineDic = new Dictionary<MenuItemState, Image>()
            { 
                {MenuItemState.Normal,Resources.Navi_urine_normal},
                {MenuItemState.Float,Resources.Navi_urine__Float},
                {MenuItemState.Focus,Resources.Navi_urine__Float},
                {MenuItemState.Press,Resources.Navi_urine__Float},
                {MenuItemState.Check,Resources.Navi_urine_selected},
                {MenuItemState.Disable,Resources.Navi_urine_normal}          
            };

            allBackgroundImages.Add(InstrumentCategory.Urine, urineDic);

            Dictionary<MenuItemState, Image> moleculeDic = new Dictionary<MenuItemState, Image>()
            { 
                {MenuItemState.Normal,Resources.Navi_molecule_normal},
                {MenuItemState.Float,Resources.Navi_molecule__Float},
                {MenuItemState.Focus,Resources.Navi_molecule__Float},
                {MenuItemState.Press,Resources.Navi_molecule__Float},
                {MenuItemState.Check,Resources.Navi_molecule_selected},
                {MenuItemState.Disable,Resources.Navi_molecule_normal}          
            };
            allBackgroundImages.Add(InstrumentCategory.Molecule, moleculeDic);

            // InstrumentCategory still holds its field initializer, BloodCell, at this point in
            // construction, so the blood cell set becomes the starting background before
            // RefreshBackGround redraws it.
            backgroundImages = allBackgroundImages[InstrumentCategory];

            RefreshBackGround();
        }

        protected void InitColors()
        {
            // All six states use the same dark colour (24,45,66), so the text colour never changes
            // with hover, press or selection.
            foreColors = new Dictionary<MenuItemState, Color>()
            { 
                {MenuItemState.Normal,Color.FromArgb(24,45,66)},
                {MenuItemState.Float,Color.FromArgb(24,45,66)},
                {MenuItemState.Focus,Color.FromArgb(24,45,66)},
                {MenuItemState.Press,Color.FromArgb(24,45,66)},
                {MenuItemState.Check,Color.FromArgb(24,45,66)},
                {MenuItemState.Disable,Color.FromArgb(24,45,66)}                
            };
        }

        /// <summary>
        /// 设置专业
        /// </summary>
        /// <param name="category">专业</param>
        protected void SetInstrumentCategory(InstrumentCategory category)
        {
            // The requested category is stored before the lookup, so the getter returns it even
            // when the images fall back to the blood cell set.
            instrumentCategory = category;
            // Only the five categories registered in InitBitmaps have their own images; any other
            // value is kept as the category but is drawn with the BloodCell images.
            if (allBackgroundImages.Keys.Contains(category))
            {
                SetBackgroundImages(allBackgroundImages[category]);
            }
            else
            {
                SetBackgroundImages(allBackgroundImages[InstrumentCategory.BloodCell]);
            }
        }

        /// <summary>
        /// 确定了控件的大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavigationCategoryMenuItem_Resize(object sender, System.EventArgs e)
        {
            // Whenever this handler runs, the control snaps back to DefaultSize, so an outside
            // width or height change is undone and the control stays at its image size.
            this.Size = DefaultSize;
        }

    }
}
