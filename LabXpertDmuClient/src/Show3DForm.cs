/*
 * Shows one measurement channel's scatter data as a rotatable 3D plot in a hardware-rendered
 * picture box, with a colour legend and a column of per-cell-type on/off buttons beside it. The
 * constructor picks the colour table from the parameter version, builds the cell-type name, order
 * and visibility maps, and places the toggle buttons. It then maps the data name to three axis
 * dimensions and builds the translation data the picture box needs. When the picture box loads, it
 * initialises graphics and renders with the current forbidden and gray cell types. forbiddenCells
 * is the shared state: each toggle click adds or removes a cell type (plus any linked types) and
 * renders the plot again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Drawing.Drawing2D;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using DimensionType = Quavito.Hematology.CustomControls.DimensionType;
    public partial class Show3DForm : MRFormFoundation
    {
        /// <summary>
        /// Width in pixels of the black strip on the left of the legend label; swatches and toggle
        /// buttons are centred in it.
        /// </summary>
        private const int colorSignWidth = 30;

        /// <summary>
        /// Side length of a legend colour swatch before it is shrunk by one pixel on each side when
        /// painted.
        /// </summary>
        private int colorBlockWidth = 10;
        /// <summary>
        /// Height of one legend row; GetLocation steps by this amount, so legend rows and toggle
        /// buttons share one vertical grid.
        /// </summary>
        private int colorBlockSpace = 35;
        //文字到颜色块的距离
        private int textOffset = 5;
        /// <summary>
        /// Fill colour of the legend strip behind the swatches.
        /// </summary>
        private static Color D3dColorBlockBackground = Color.Black;
        /// <summary>
        /// The two separator colours are drawn as adjacent one-pixel lines along the top of the
        /// options panel.
        /// </summary>
        private static Color D3dSeparator1 = Color.FromArgb(129, 155, 184);
        private static Color D3dSeparator2 = Color.FromArgb(255, 255, 255);

        //3D按钮
        private static Image On_float = Properties.Resources.On_Float;
        /// <summary>
        /// On-state images for a toggle button; RefreshBtnState swaps these in when a cell type is
        /// shown again.
        /// </summary>
        private static Image On_Press = Properties.Resources.On_Press;
        /// <summary>
        /// Also the normal image the designer gives every toggle button, so all buttons start in
        /// the on look.
        /// </summary>
        private static Image On_Available = Properties.Resources.On_Available;
        private static Image On_Invalid = Properties.Resources.On_Invalid;

        /// <summary>
        /// Off-state images, swapped in by RefreshBtnState when a cell type is hidden.
        /// </summary>
        private static Image Off_Float = Properties.Resources.Off_Float;
        private static Image Off_Available = Properties.Resources.Off_Available;
        private static Image Off_Invalid = Properties.Resources.Off_Invalid;

        /// <summary>
        /// Pixel-sized bold font used for the restore button's text, set at the end of the
        /// constructor.
        /// </summary>
        private static Font txtFont = LabXpertThemeManager.GetLanguageFont(15f, FontStyle.Bold, GraphicsUnit.Pixel);

        /// <summary>
        /// Cell type to legend label; filled once by InitCellTypeNameDict, where some labels depend
        /// on ptype.
        /// </summary>
        private Dictionary<CellType, string> cellTypeNameDict = new Dictionary<CellType, string>();

        /// <summary>
        /// Cell type to whether it gets a legend row and a toggle button; types missing from the
        /// map count as hidden.
        /// </summary>
        private Dictionary<CellType, bool> cellTypeVisiblityDict = new Dictionary<CellType, bool>();

        //字体变动位置固定
        private readonly List<CellType> typeOrderList = new List<CellType>();

        /// <summary>
        /// Axis scaling and colour data passed to the picture box when graphics are initialised.
        /// </summary>
        private TranslationRealData translationData;
        /// <summary>
        /// Scatter points rendered on load and again after every toggle.
        /// </summary>
        private ScatterData[] drawData;
        private DataName type;
        /// <summary>
        /// Cell types currently excluded from rendering; starts with four Ret types for
        /// DataName.None and is changed by OnMrbtnClick.
        /// </summary>
        private List<CellType> forbiddenCells;
        /// <summary>
        /// Cell types passed unchanged to every render call alongside the forbidden list.
        /// </summary>
        private CellType[] grayCells;
        /// <summary>
        /// State the start button acts on next: Start means the next click starts rotation, Pause
        /// means it stops it.
        /// </summary>
        private BtnState btnState;
        private CellColor cellColor;
        private ItemType ptype;
        /// <summary>
        /// Parameter version; selects the colour table and decides which Ret subtypes are shown and
        /// linked.
        /// </summary>
        private ParaSeqVer parasVer;
        /// <summary>
        /// Shared text format for legend labels: left-aligned and vertically centred in the row,
        /// set in the constructor.
        /// </summary>
        private StringFormat sf = new StringFormat(); //字符串画图格式
        private Pen generalPen = new Pen(Color.Black);
        private SolidBrush generalBrush = new SolidBrush(Color.Black);

        #region 对外接口
        /// <summary>
        /// Setup order matters: InitializeComponent must run first because later steps read the
        /// designer's axis lengths and the button panel; the fields read by the init helpers must
        /// be assigned before those helpers run.
        /// </summary>
        public Show3DForm(ScatterData[] drawData, DataName name, CoordinateInfo coord, CellType[] grayCellsArr, ItemType ptype, ParaSeqVer compatibleVer)
        {
            InitializeComponent();
            // Sets the base form's EcsKeyDialogResult to Cancel.
            this.EcsKeyDialogResult = DialogResult.Cancel;

            // An ellipse of 55 by 58 limits the start button's region, so only that oval is drawn
            // and takes clicks inside its 56 by 58 bounds.
            GraphicsPath gPath = new GraphicsPath();
            gPath.AddEllipse(0, 0, 55, 58);
            //设置区域的不规则性
            this.btnStart.Region = new Region(gPath);

            this.ptype = ptype;
            this.parasVer = compatibleVer;
            this.type = name;

            // The V1 parameter version gets its own colour table subclass; every other version
            // uses the base CellColor.
            if (parasVer == ParaSeqVer.BC6800ParaV1)
            {
                this.cellColor = new BC6800V1CellColor();
            }
            else
            {
                this.cellColor = new CellColor();
            }

            // Builds typeOrderList and the names first, then visibility, then places buttons,
            // which reads the visibility map; this order cannot be swapped.
            InitCellTypeNameDict();
            this.InitializeCellTypeVisiblity();
            this.InitialCellTypeBtnLocation();

            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            this.drawData = drawData;
            this.grayCells = grayCellsArr;

            // Chooses which coordinate dimension feeds each of the three axes; for example Diff
            // maps X, Y and Z to Fsc, Fl and Ssc, while Baso maps them to Fsc, Ssc and Fl.
            List<DimensionType> dimType;
            switch (name)
            {
                case DataName.Diff:
                    dimType = new List<DimensionType>() { DimensionType.Fsc, DimensionType.Fl, DimensionType.Ssc };
                    break;
                case DataName.Baso:
                    dimType = new List<DimensionType>() { DimensionType.Fsc, DimensionType.Ssc, DimensionType.Fl };
                    break;
                case DataName.Ret:
                case DataName.Nrbc:
                case DataName.PltO:
                case DataName.RetExt:
                case DataName.Wnb:
                    dimType = new List<DimensionType>() {DimensionType.Fl,DimensionType.Ssc,DimensionType.Fsc};
                    break;
                case DataName.None:
                    dimType = new List<DimensionType>() { DimensionType.FlExt, DimensionType.FlExtPlto, DimensionType.Fl};
                        break;
                default:
                    dimType = new List<DimensionType>() { DimensionType.Ssc, DimensionType.Fsc, DimensionType.Fl };
                    break;
            }
            // The axis lengths come from the designer settings, 6 units each, and the three
            // coordinate ranges are looked up by the chosen dimensions in axis order.
            this.translationData = new TranslationRealData(cellColor, d3DPicBox.XLine.Length, d3DPicBox.YLine.Length, d3DPicBox.ZLine.Length,
            coord[dimType[0]], coord[dimType[1]], coord[dimType[2]]);

            forbiddenCells = new List<CellType>();
            // For DataName.None these four Ret types start out excluded, so the first render
            // already leaves them out.
            if (name == DataName.None)
            {
                forbiddenCells.Add(CellType.RetPlt);
                forbiddenCells.Add(CellType.RetWbc);
                forbiddenCells.Add(CellType.RetIpf);
                forbiddenCells.Add(CellType.RetHipf);
            }
            btnRestore.Font = txtFont;
        }

        /// <summary>
        /// Fills localised control text; the restore button's text comes from the resource manager
        /// by id.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            btnRestore.Text = ResManager.GetStrOrId("IDS_MENU_RESTORE");
        }

        /// <summary>
        /// Runs once the form is visible; if hardware rendering is unavailable it only shows a
        /// message, and all the buttons below then do nothing because each one checks
        /// CanUseHardware.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (!d3DPicBox.CanUseHardware())
            {
                MRMessageBox.Show(ResManager.GetString("IDS_SYSTEMCONFIG_NOTSUPPORT_3DDISPLAY"));
            }
        }
        #endregion 对外接口

        #region 事件处理

        /// <summary>
        /// 被激活后应该启动画图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void D3DPicBox_Load(object sender, EventArgs e)
        {
            try
            {
                // Nothing is drawn when hardware rendering is unavailable; OnShown reports that
                // case to the user.
                if (d3DPicBox.CanUseHardware())
                {
                    // Copies the forbidden list into an array for the render call, keeping the
                    // list order.
                    CellType[] forbidden = new CellType[forbiddenCells.Count];
                    for (int i = 0; i < forbiddenCells.Count; ++i)
                    {
                        forbidden[i] = forbiddenCells[i];
                    }

                    // Graphics must be initialised with the translation data before the first
                    // RenderScatter call.
                    d3DPicBox.InitializeGraphics(this.translationData, this.type);
                    d3DPicBox.RenderScatter(this.drawData, this.type, forbidden, grayCells);
                }
            }
            catch (Microsoft.DirectX.DirectXException ex)
            {
                // A DirectX failure during setup or the first render is logged and the form closes
                // instead of showing an empty plot.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                this.Close();
            }
        }

        #endregion 事件处理

        /// <summary>
        /// Must run only once: typeOrderList is cleared here but cellTypeNameDict is not, so a
        /// second call would throw ArgumentException on the first duplicate Add.
        /// </summary>
        private void InitCellTypeNameDict()
        {
            // This order must match the order in which the designer adds buttons to flpBtns; the
            // legend painter and the button placement both walk their lists in order and count
            // only visible types, so row n of the legend lines up with the nth placed button.
            typeOrderList.Clear();
            typeOrderList.Add(CellType.BasoGhost);
            typeOrderList.Add(CellType.Baso);
            typeOrderList.Add(CellType.BasoWbc);
            typeOrderList.Add(CellType.DiffGhost);
            typeOrderList.Add(CellType.DiffLym);
            typeOrderList.Add(CellType.DiffMon);
            typeOrderList.Add(CellType.DiffEos);
            typeOrderList.Add(CellType.DiffNeu);
            typeOrderList.Add(CellType.DiffAly);
            typeOrderList.Add(CellType.DiffImm);
            typeOrderList.Add(CellType.DiffHf);
            typeOrderList.Add(CellType.DiffBaso);
            typeOrderList.Add(CellType.RetRbc);
            typeOrderList.Add(CellType.RetLfr);
            typeOrderList.Add(CellType.RetMfr);
            typeOrderList.Add(CellType.RetHfr);
            typeOrderList.Add(CellType.RetWbc);
            typeOrderList.Add(CellType.RetPlt);
            typeOrderList.Add(CellType.RetIpf);
            typeOrderList.Add(CellType.RetHipf);
            typeOrderList.Add(CellType.NrbcGhost);
            typeOrderList.Add(CellType.Nrbc);
            typeOrderList.Add(CellType.NrbcWbc);
            typeOrderList.Add(CellType.Notype);
            typeOrderList.Add(CellType.WnbGhost);
            typeOrderList.Add(CellType.WnbWbc);
            typeOrderList.Add(CellType.WnbNrbc);
            typeOrderList.Add(CellType.WnbBaso);
            typeOrderList.Add(CellType.WnbLym);

            cellTypeNameDict.Add(CellType.Baso, "BASO");

            cellTypeNameDict.Add(CellType.BasoGhost, "GHOST");
            cellTypeNameDict.Add(CellType.BasoWbc, "WBC");
            cellTypeNameDict.Add(CellType.DiffAly, "HFC");
            cellTypeNameDict.Add(CellType.DiffEos, "EOS"); //嗜酸性粒细胞
            cellTypeNameDict.Add(CellType.DiffGhost, "GHOST");
            cellTypeNameDict.Add(CellType.DiffImm, "IMG"); //不成熟粒细胞
            cellTypeNameDict.Add(CellType.DiffLym, "LYM"); //淋巴细胞
            cellTypeNameDict.Add(CellType.DiffMon, "MON"); //单核细胞
            cellTypeNameDict.Add(CellType.DiffNeu, "NEU"); //中性粒细胞
            cellTypeNameDict.Add(CellType.DiffHf, "HF");
            cellTypeNameDict.Add(CellType.DiffBaso, "BASO");
            cellTypeNameDict.Add(CellType.Nrbc, "NRBC");
            cellTypeNameDict.Add(CellType.NrbcGhost, "GHOST");
            cellTypeNameDict.Add(CellType.NrbcWbc, "WBC");
            cellTypeNameDict.Add(CellType.RetHfr, "HFR"); //网织红细胞高
            cellTypeNameDict.Add(CellType.RetLfr, "LFR"); //网织红细胞低
            cellTypeNameDict.Add(CellType.RetMfr, "MFR"); //网织红细胞中
            cellTypeNameDict.Add(CellType.RetPlt, "PLT"); //血小板
            cellTypeNameDict.Add(CellType.RetRbc, "RBC"); //红细胞
            cellTypeNameDict.Add(CellType.RetWbc, "WBC");
            cellTypeNameDict.Add(CellType.RetIpf, "IPF");
            cellTypeNameDict.Add(CellType.RetHipf, "HIPF");

            // For ItemType.None the neutrophil and lymphocyte rows are relabelled PMN and MN; the
            // indexer replaces the values added just above.
            if (ptype == ItemType.None)
            {
                cellTypeNameDict[CellType.DiffNeu] = "PMN";
                cellTypeNameDict[CellType.DiffLym] = "MN";
            }
            cellTypeNameDict.Add(CellType.Notype, "NOTYPE");//NOTYPE类群
            cellTypeNameDict.Add(CellType.WnbGhost, "GHOST");
            cellTypeNameDict.Add(CellType.WnbWbc, "WBC");
            cellTypeNameDict.Add(CellType.WnbNrbc, "NRBC");
            cellTypeNameDict.Add(CellType.WnbBaso, "BASO");
            cellTypeNameDict.Add(CellType.WnbLym, "LYM");

        }

        /// <summary>
        /// Wired to the restore button: resets the view, and puts the start button back to its
        /// start look so the next click starts rotating.
        /// </summary>
        private void ToolStripBtnStop_Click(object sender, EventArgs e)
        {
            if (d3DPicBox.CanUseHardware())
            {
                d3DPicBox.ResetPic();
                this.btnState = BtnState.Start;
                ChangeStartPauseImages(btnState);
            }
        }

        /// <summary>
        /// Toggles rotation: from Start it starts rotating and switches to pause images; from any
        /// other state it stops and switches back to start images.
        /// </summary>
        private void ToolStripBtnStart_Click(object sender, EventArgs e)
        {
            if (d3DPicBox.CanUseHardware())
            {
                if (btnState == BtnState.Start)
                {
                    this.btnState = BtnState.Pause;
                    d3DPicBox.StartRolate();
                }
                else
                {
                    this.btnState = BtnState.Start;
                    d3DPicBox.StopRolate();
                }
                ChangeStartPauseImages(btnState);
            }
        }

        /// <summary>
        /// Rotates one step about the Y axis; the false flag gives the opposite direction to the
        /// forward button.
        /// </summary>
        private void BtnBackword_Click(object sender, EventArgs e)
        {
            if (d3DPicBox.CanUseHardware())
            {
                d3DPicBox.RotateY(1, false);
            }
        }

        private void BtnForward_Click(object sender, EventArgs e)
        {
            if (d3DPicBox.CanUseHardware())
            {
                d3DPicBox.RotateY(1, true);
            }
        }

        private void BtnStart_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each MouseLeave handler clears any tip shown by the shared tips helper.
        /// </summary>
        private void BtnStart_MouseLeave(object sender, EventArgs e)
        {
            MRMsgTipsHelp.Instance.ClearShowTips();
        }

        private void BtnBackword_MouseEnter(object sender, EventArgs e)
        {
        }

        private void BtnBackword_MouseLeave(object sender, EventArgs e)
        {
            MRMsgTipsHelp.Instance.ClearShowTips();
        }

        private void BtnForward_MouseEnter(object sender, EventArgs e)
        {
        }

        private void BtnForward_MouseLeave(object sender, EventArgs e)
        {
            MRMsgTipsHelp.Instance.ClearShowTips();
        }

        private void BtnRestore_MouseEnter(object sender, EventArgs e)
        {
        }

        private void BtnRestore_MouseLeave(object sender, EventArgs e)
        {
            MRMsgTipsHelp.Instance.ClearShowTips();
        }


        /// <summary>
        /// Swaps the whole image set of the start button; a state other than Start or Pause leaves
        /// the images unchanged.
        /// </summary>
        private void ChangeStartPauseImages(BtnState state)
        {
            if (state == BtnState.Start)
            {
                btnStart.InvalidImg = Properties.Resources.StartTurnInvalid;
                btnStart.NormalImg = Properties.Resources.StartTurnAvailable;
                btnStart.FloatImg = Properties.Resources.StartTurnFloat;
                btnStart.FocusImg = Properties.Resources.StartTurnfocus;
                btnStart.PressedImg = Properties.Resources.StartTurnPress;
            }
            else if (BtnState.Pause == state)
            {
                btnStart.InvalidImg = Properties.Resources.PauseTurnInvalid;
                btnStart.NormalImg = Properties.Resources.PauseTurnAvailable;
                btnStart.FloatImg = Properties.Resources.PauseTurnFloat;
                btnStart.FocusImg = Properties.Resources.PauseTurnfocus;
                btnStart.PressedImg = Properties.Resources.PauseTurnPress;
            }
        }

        /// <summary>
        /// Reads type, ptype and parasVer, so those must be set before this runs; data names not
        /// handled in the switch leave the map empty, giving no legend rows and no buttons.
        /// </summary>
        private void InitializeCellTypeVisiblity()
        {
            this.cellTypeVisiblityDict.Clear();

            bool isFFlag = parasVer == ParaSeqVer.BC6800ParaV2 || parasVer == ParaSeqVer.BC6800ParaV3
                || parasVer == ParaSeqVer.BC6800ParaV3;

            bool isLflag = false;

            // Cell types not set to true here stay absent from the map and are treated as hidden
            // by both the legend and button placement.
            switch (this.type)
            {
                case DataName.Baso:
                    this.cellTypeVisiblityDict[CellType.Baso] = true;
                    this.cellTypeVisiblityDict[CellType.BasoGhost] = true;
                    this.cellTypeVisiblityDict[CellType.BasoWbc] = true;
                    this.cellTypeVisiblityDict[CellType.Notype] = true;
                    break;
                case DataName.Diff:
                    this.cellTypeVisiblityDict[CellType.DiffGhost] = true;
                    this.cellTypeVisiblityDict[CellType.DiffLym] = true;
                    this.cellTypeVisiblityDict[CellType.DiffNeu] = true;
                    this.cellTypeVisiblityDict[CellType.Notype] = true;
                    // Blood samples show the full Diff set; ItemType.None adds only DiffHf; any
                    // other item type shows just the four shared Diff types.
                    if (ptype == ItemType.Blood)
                    {
                        this.cellTypeVisiblityDict[CellType.DiffBaso] = true;
                        this.cellTypeVisiblityDict[CellType.DiffEos] = true;
                        this.cellTypeVisiblityDict[CellType.DiffAly] = true;
                        this.cellTypeVisiblityDict[CellType.DiffImm] = true;
                        this.cellTypeVisiblityDict[CellType.DiffMon] = true;
                    }
                    else if (ptype == ItemType.None)
                    {
                        this.cellTypeVisiblityDict[CellType.DiffHf] = true;
                    }
                    break;
                case DataName.Ret:
                case DataName.PltO:
                case DataName.RetExt:
                    this.cellTypeVisiblityDict[CellType.RetRbc] = true;
                    this.cellTypeVisiblityDict[CellType.RetLfr] = true;
                    this.cellTypeVisiblityDict[CellType.RetMfr] = true;
                    this.cellTypeVisiblityDict[CellType.RetHfr] = true;
                    this.cellTypeVisiblityDict[CellType.RetWbc] = true;
                    this.cellTypeVisiblityDict[CellType.RetPlt] = true;
                    // RetIpf is shown only for the V2 and V3 parameter versions; RetHipf takes
                    // isLflag, which is false here.
                    this.cellTypeVisiblityDict[CellType.RetIpf] = isFFlag;
                    this.cellTypeVisiblityDict[CellType.RetHipf] = isLflag;
                    break;
                case DataName.Nrbc:
                    this.cellTypeVisiblityDict[CellType.Nrbc] = true;
                    this.cellTypeVisiblityDict[CellType.NrbcGhost] = true;
                    this.cellTypeVisiblityDict[CellType.NrbcWbc] = true;
                    break;
                case DataName.Wnb:
                    this.cellTypeVisiblityDict[CellType.WnbGhost] = true;
                    this.cellTypeVisiblityDict[CellType.WnbWbc] = true;
                    this.cellTypeVisiblityDict[CellType.WnbNrbc] = true;
                    this.cellTypeVisiblityDict[CellType.WnbBaso] = true;
                    this.cellTypeVisiblityDict[CellType.WnbLym] = true;
                    break;
                case DataName.None:
                    this.cellTypeVisiblityDict[CellType.RetLfr] = true;
                    this.cellTypeVisiblityDict[CellType.RetMfr] = true;
                    this.cellTypeVisiblityDict[CellType.RetHfr] = true;
                    this.cellTypeVisiblityDict[CellType.RetRbc] = true;
                    break;
            }

        }

        /// <summary>
        /// Paints the legend: a black strip on the left, then for each visible type in
        /// typeOrderList a colour swatch centred in the strip and its label to the right.
        /// </summary>
        private void LblSign_Paint(object sender, PaintEventArgs e)
        {
            generalBrush.Color = D3dColorBlockBackground;
            e.Graphics.FillRectangle(generalBrush, new Rectangle(0, 0, colorSignWidth, this.Height));

            //文本信息栏逻辑
            Point pt;
            Rectangle rect;
            Rectangle rectTxt;
            int cellTypeCount = 0;
            // The container keeps the smoothing and text hints local to this paint, and
            // EndContainer restores the previous graphics state.
            GraphicsContainer container = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;// 高质量
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;// 最佳 
            foreach (CellType type in this.typeOrderList)
            {
                if (cellTypeVisiblityDict.ContainsKey(type) && cellTypeVisiblityDict[type])
                {
                    // Worked example for the third visible type, count 2: GetLocation gives y = 10
                    // + 2 * 35 = 80; the swatch starts at (10, 92) with size 10, and after
                    // Inflate(-1, -1) it is 8 by 8 at (11, 93).
                    pt = GetLocation(cellTypeCount);
                    rect = new Rectangle(pt.X + (colorSignWidth - colorBlockWidth) / 2, (pt.Y + (colorBlockSpace - colorBlockWidth) / 2), colorBlockWidth, colorBlockWidth);
                    // The label box starts 35 pixels in and is 100 - 30 - 5 = 65 pixels wide for
                    // the designer width, one row high, so the vertically centred format puts the
                    // text level with the swatch.
                    rectTxt = new Rectangle(colorSignWidth + textOffset, pt.Y, lblSign.Width - colorSignWidth - textOffset, colorBlockSpace);
                    if (cellTypeNameDict.ContainsKey(type))
                    {
                        rect.Inflate(-1, -1);
                        generalBrush.Color = this.cellColor[type];
                        e.Graphics.FillRectangle(generalBrush, rect);
                        generalBrush.Color = ThemeManager.Instance.ColorTable.TextDark;
                        e.Graphics.DrawString(cellTypeNameDict[type], ThemeManager.Instance.MenuFont, generalBrush, rectTxt, sf);

                    }
                    // The row is counted even if the type has no name, so later rows keep matching
                    // the button positions.
                    cellTypeCount++;
                }
            }
            e.Graphics.EndContainer(container);
        }

        /// <summary>
        /// Draws a two-tone separator across the top edge of the options panel: a blue-gray line at
        /// y 0 and a white line at y 1.
        /// </summary>
        private void OnPanelOptPaint(object sender, PaintEventArgs e)
        {
            generalPen.Color = D3dSeparator1;
            e.Graphics.DrawLine(generalPen, new Point(0, 0), new Point(this.Width, 0));

            generalPen.Color = D3dSeparator2;
            e.Graphics.DrawLine(generalPen, new Point(0, 1), new Point(this.Width, 1));
        }

        /// <summary>
        /// Toggles one cell type's visibility in the plot by its button tag, then re-renders with
        /// the updated forbidden list.
        /// </summary>
        private void OnMrbtnClick(object sender, EventArgs e)
        {
            MRCtrlButton mrCtrlBtn = sender as MRCtrlButton;

            if (mrCtrlBtn != null)
            {
                CellType type = this.GetBtnCellType(mrCtrlBtn);
                if (forbiddenCells.Contains(type))
                {
                    // Linked types: with the V1 version, showing RetPlt also shows RetIpf and
                    // RetHipf; with V2 or V3, showing RetIpf also shows RetHipf.
                    if (type == CellType.RetPlt && parasVer == ParaSeqVer.BC6800ParaV1)
                    {
                        forbiddenCells.Remove(CellType.RetIpf);
                        forbiddenCells.Remove(CellType.RetHipf);
                    }
                    if (type == CellType.RetIpf)
                    {
                        if (parasVer == ParaSeqVer.BC6800ParaV2 || parasVer == ParaSeqVer.BC6800ParaV3)
                        {
                            forbiddenCells.Remove(CellType.RetHipf);
                        }
                    }
                    // List.Remove drops only the first matching entry.
                    forbiddenCells.Remove(type);
                    this.RefreshBtnState(mrCtrlBtn, true);
                }
                else
                {
                    // Hiding mirrors showing: the same linked types are added to the forbidden
                    // list alongside the clicked type.
                    if (type == CellType.RetPlt && parasVer == ParaSeqVer.BC6800ParaV1)
                    {
                        forbiddenCells.Add(CellType.RetIpf);
                        forbiddenCells.Add(CellType.RetHipf);
                    }
                    if (type == CellType.RetIpf)
                    {
                        if (parasVer == ParaSeqVer.BC6800ParaV2 || parasVer == ParaSeqVer.BC6800ParaV3)
                        {
                            forbiddenCells.Add(CellType.RetHipf);
                        }
                    }
                    forbiddenCells.Add(type);
                    this.RefreshBtnState(mrCtrlBtn, false);
                }
                // Re-renders with the updated forbidden list whether the type was shown or hidden.
                this.RefreshDisplay();
            }
        }

        /// <summary>
        /// Swaps the full image set so the button looks on or off; it does not change the button's
        /// Enabled or Visible state.
        /// </summary>
        private void RefreshBtnState(MRCtrlButton mrCtrlBtn, bool isOn)
        {
            if (isOn)
            {
                mrCtrlBtn.FloatImg = On_float;
                mrCtrlBtn.PressedImg = On_Press;
                mrCtrlBtn.NormalImg = On_Available;
                mrCtrlBtn.InvalidImg = On_Invalid;
            }
            else
            {
                mrCtrlBtn.FloatImg = Off_Float;
                mrCtrlBtn.PressedImg = Off_Float;
                mrCtrlBtn.NormalImg = Off_Available;
                mrCtrlBtn.InvalidImg = Off_Invalid;
            }
        }

        /// <summary>
        /// Renders the same scatter data again with a snapshot array of the current forbidden list
        /// and the unchanged gray cells.
        /// </summary>
        private void RefreshDisplay()
        {
            CellType[] forbiddenArr = forbiddenCells.ToArray();
            d3DPicBox.RenderScatter(this.drawData, this.type, forbiddenArr, grayCells);
        }

        /// <summary>
        /// Maps a button to a cell type by parsing its Tag text as a CellType name; for example the
        /// tag "RetIpf" yields CellType.RetIpf.
        /// </summary>
        private CellType GetBtnCellType(Button btn)
        {
            CellType ct = CellType.Notype;
            if (btn.Tag != null)
            {
                string tag = btn.Tag.ToString();
                // On a failed parse, TryParse leaves ct at the enum's default value rather than
                // Notype; only a null Tag keeps Notype. Both cases are logged.
                if (!Enum.TryParse(tag, out ct))
                {
                    GenericLogger<TraceLogger>.RecordInfo(@"The tag {0} of button: {1} is not exit!", btn.Tag, btn.Name);
                }
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo(@"The tag of button: {0} is null!", btn.Name);
            }
            return ct;
        }

        /// <summary>
        /// Walks the panel's buttons in the order they were added and stacks the visible ones on
        /// the legend's row grid; skipped buttons keep their designer location and are not counted.
        /// </summary>
        private void InitialCellTypeBtnLocation()
        {
            int buttonRow = 0;
            foreach (Control c in this.flpBtns.Controls)
            {
                Button btn = c as Button;
                CellType ct = this.GetBtnCellType(btn);
                // RetIpf is hidden for the V1 version and RetHipf always; both skip the row
                // counter, which keeps later buttons level with their legend rows.
                if (ct == CellType.RetIpf && parasVer == ParaSeqVer.BC6800ParaV1)
                {
                    btn.Visible = false;
                    continue;
                }
                else if (ct == CellType.RetHipf)
                {
                    btn.Visible = false;
                    continue;
                }
                else if (cellTypeVisiblityDict.ContainsKey(ct) && cellTypeVisiblityDict[ct])
                {
                    Point pt = GetLocation(buttonRow);
                    // The button is centred in its legend row; for a 24-pixel button in row 0 that
                    // is (10, 10 + (35 - 24) / 2) = (10, 15).
                    btn.Location = new Point(pt.X + (colorSignWidth - colorBlockWidth) / 2, pt.Y + (colorBlockSpace - btn.Height) / 2);
                    btn.Visible = true;
                    buttonRow++;
                }
            }
        }

        /// <summary>
        /// Returns the top-left corner of row num: x is 0 and y is 10 + num * 35, so row 3 is at y
        /// 115.
        /// </summary>
        private Point GetLocation(int num)
        {
            int topMargin = 10;
            // A negative row is only logged, not rejected, so num -1 still returns y = -25.
            if (num < 0)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"The value:{0} of num is < 0 !", num);
            }
            topMargin += num * colorBlockSpace;
            return new Point(0, topMargin);
        }
    }
}
