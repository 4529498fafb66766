/*
 * Declares the print setup panel: its static display tables, the per-panel state that holds
 * pending print settings, and the ReportCbxItem entries of the item-type combo. When the panel is
 * entered, the parameter order lists and PrintTemplateParamInfo are filled from PrintWorker, and
 * the control handlers then edit them. The printer, laboratory and research fields hold the
 * baseline or pending values that change detection compares against. supportPrintTemplateParams is
 * rebuilt from the template files on each entry and decides which paper, image and page options
 * the controls allow. The constructor creates the controls, then configures the three parameter
 * selectors.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using PrintPlatform.PrinterManager;
using LabXpertDmuClient;
using LabXpertDmuClient.Print;
using LabXpertDmuClient.Print.PrintTemplate;
using ZXing.Common;
using LabXpertDmuClient.CustomControls;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using PrintTemplateParam = Quavito.Hematology.CommonTypes.PrintTemplateParam;
    using ResearchParamAndGraphicsPrintSetInfo = Quavito.Hematology.CommonTypes.ResearchParamAndGraphicsPrintSetInfo;
    public partial class PrintSetup : ModulePanel
    {  
        /// <summary>
        /// 页数最大值 
        /// </summary>
        private const int maxTotalPages = 5;
        #region 页数描述定义
        /// <summary>
        /// Localized names of six report templates, resolved once when the class is first used, so
        /// a later language switch does not change them.
        /// </summary>
        private static string[] reportTemplateNames = new string[]
        {
            ResManager.GetStrOrId("IDS_PRINT_SET_TEMPLATE_A4_WITH_IMAGE"), ResManager.GetStrOrId("IDS_PRINT_SET_TEMPLATE_A4_NO_IMAGE"),
            ResManager.GetStrOrId("IDS_PRINT_SET_TEMPLATE_LETTER_WITH_IMAGE"), ResManager.GetStrOrId("IDS_PRINT_SET_TEMPLATE_LETTER_NO_IMAGE"), ResManager.GetStrOrId("IDS_PRINT_DOUBLE_A4_WITH_IMAGE"),ResManager.GetStrOrId("IDS_PRINT_DOUBLE_LETTER_WITH_IMAGE")
        };
        /// <summary>
        /// Maps a page count of 1 or 2 to the resource ID of its caption.
        /// </summary>
        private static Dictionary<int, string> pageShadows = new Dictionary<int, string>
        {
            { 1, "IDS_PRINT_PAGE_ONE"},
            { 2, "IDS_PRINT_PAGE_TWO"}
        };
        #endregion

        /// <summary>
        /// 机型与其名称资源ID的对应关系
        /// </summary>
        private static Dictionary<InstrumentType, string> dicInstrumentTypeIDS = new Dictionary<InstrumentType, string>();

        #region 请求打印的机型
        /// <summary>
        /// Fixed prefix placed, with a space, before the localized instrument name in the first
        /// option of the analyzer display combo.
        /// </summary>
        const string prefixInstrumentType = "Quavito";
        #endregion
        #region Init Controls
        /// <summary>
        /// Paper chosen in the paper combo, read by casting its selected item to PrintPaper.
        /// </summary>
        PrintPaper ReportPaper
        {
            get
            {
                return (PrintPaper)this.cbxPaper.SelectedItem;
            }
        }

        /// <summary>
        /// blParamsOrder
        /// </summary> 
        List<string> blParamsOrder = new List<string>();
        /// <summary>
        /// bdParamsOrder
        /// </summary>
        List<string> bdParamsOrder = new List<string>();
        /// <summary>
        /// A1C参数列表
        /// </summary>
        List<string> a1cParamsOrder = new List<string>();
        /// <summary>
        /// 打印模板信息
        /// </summary>
        Dictionary<ItemType, PrintTemplateParam> PrintTemplateParamInfo = new Dictionary<ItemType, PrintTemplateParam>
                 {
                     { ItemType.Blood,new PrintTemplateParam() },
                     { ItemType.BodyFluid,new PrintTemplateParam() }
                 };

        /// <summary>
        /// 支持的打印模板参数集合
        /// </summary>
        private Dictionary<ItemType, Dictionary<PrintPaper, Dictionary<bool, List<int>>>> supportPrintTemplateParams =
            new Dictionary<ItemType, Dictionary<PrintPaper, Dictionary<bool, List<int>>>>();

        /// <summary>
        /// 科研打印模板参数
        /// </summary>
        private ResearchParamAndGraphicsPrintSetInfo curResearchPrintSetInfo = new ResearchParamAndGraphicsPrintSetInfo();
        /// <summary>
        /// 旧打印机
        /// </summary>
        string oldPrinter = string.Empty;
        /// <summary>
        /// 打印机管理器
        /// </summary>
        PrinterManager printerManager = new PrinterManager();

        /// <summary>
        /// 打印实验室名
        /// </summary>
        string oldLabName = string.Empty;
        /// <summary>
        /// 打印实验室参数
        /// </summary>
        private PrintLaboratoryParam printLaboratoryParam = new PrintLaboratoryParam();

        /// <summary>
        /// 不支持拆页的机型类型
        /// </summary>
        private List<InstrumentType> toUnableInstrumentType = new List<InstrumentType>() { InstrumentType.InternalBC6800 };

        /// <summary>
        /// 打印机型，根据数据库存储数据定义
        /// </summary>
        private int instrumentTypeSelected = 0;
        #endregion

        /// <summary>
        /// InitializeComponent must run first so the three selector controls exist before
        /// InitParametersSelectionCtrl sets their button areas and buttons.
        /// </summary>
        public PrintSetup()
        {
            InitializeComponent();
            InitParametersSelectionCtrl();
        }

        /// <summary>
        /// 项目类型下拉框选项
        /// </summary>
        private class ReportCbxItem
        {
            /// <summary>
            /// Combo entry that pairs a display name, the parameter selector to show when it is
            /// chosen, and the item type whose template settings it edits. The HbA1c entry uses
            /// ItemType.Blood, so two entries can share one item type and one
            /// PrintTemplateParamInfo slot.
            /// </summary>
            private ItemType itemType;
            private Control control;
            private string itemName = string.Empty;

            public ReportCbxItem(string name, Control control, ItemType itemType)
            {
                this.itemName = name;
                this.control = control;
                this.itemType = itemType;
            }

            public string ItemName
            {
                get
                {
                    return this.itemName;
                }
            }

            public Control Control
            {
                get
                {
                    return this.control;
                }
            }

            public ItemType ItemType
            {
                get
                {
                    return this.itemType;
                }
            }

            /// <summary>
            /// The combo displays each entry through ToString, so this returns the display name.
            /// </summary>
            public override string ToString()
            {
                return this.itemName;
            }
        }
    }
}
