/*
 * Hosts one editing window of a print-template designer: a DrawArea sits inside pnlDraw, sized to
 * the paper in pixels, with two millimetre rulers and two scroll bars that move the rulers and the
 * page together. The window runs in one of two modes held in makeFormType: editing a template file
 * (docName plus tplHeadInfo), or editing a business object stored in the head, body or tail XML
 * files under bsFilePath. Paper type, size and direction are kept consistent in tplHeadInfo, and
 * page-size changes go through SetPageSize, which resizes the page, resets scrolling and rechecks
 * which scroll bars show. Print IDs and assistant lists are loaded from the configuration folder
 * into static global arrays. Property-grid edits pass through RefreshPropertyValue so that related
 * values follow. Saving gathers business objects, non-empty tables and the remaining loose
 * drawings into one list, validates it and writes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateConverter;
using PrintPlatform.TemplateManager;
using System.Xml;
using PrintPlatform.Common;
using PrintPlatform.IDManager;
using Quavito.Hematology.Utility;

namespace CustomPrintTemplate
{
    public partial class MakeTemplateForm : Form
    {
        #region 变量声明
        /// <summary>
        /// Created once in InitDrawArea, placed in pnlDraw and given this form as owner; FormClosed
        /// sets it to null, so the public pass-through methods below need the window to still be
        /// open.
        /// </summary>
        private DrawArea drawArea;
        /// <summary>
        /// SaveTemplate treats a value with no '\' or '/' as a bare name and rebuilds it under the
        /// startup folder.
        /// </summary>
        private string docName;            //打开的文档的完整路径名
        private TplHeadInfo tplHeadInfo;   //报表头，包括了标题，页面信息报表类型，纸张方向等
        private string configFilePath;
        /// <summary>
        /// Each of these three arrays holds two names: index 0 is the system file and index 1 is
        /// the user file. GetFilePathsByBsType and AddNewBsObj use both, CreateNewTemplate reads
        /// only index 0, and the business-object save methods write only to index 1.
        /// </summary>
        private string[] headBsObjFileName;//打头业务对象的文件名
        private string[] bodyBsObjFileName;//正文业务对象的文件名
        private string[] tailBsObjFileName;//结尾业务对象的文件名
        #endregion

        #region 委托事件声明

        /// <summary>
        /// Handlers return true when a business object with the given type name is already open
        /// elsewhere; OpenBsObj then refuses to open it again.
        /// </summary>
        public delegate bool DelegateEventOpenBsObj(string name, BsObjType bt);//声明业务对象名委托;
        /// <summary>
        /// Static, so every designer window shares the same subscribers. OpenBsObj invokes it
        /// without a null check, which means a handler must be attached before that method runs.
        /// </summary>
        public static event DelegateEventOpenBsObj EventOpenBsObj;//运行时要打开的业务名

        /// <summary>
        /// Handlers return true when the given template path is already open in some window.
        /// </summary>
        public delegate bool DelegateEventOpenTemplate(string name);//声明一个TemplateName委托
        /// <summary>
        /// Static and invoked without a null check in OpenTemplate(string, bool), so a subscriber
        /// must exist before any template is opened.
        /// </summary>
        public static event DelegateEventOpenTemplate EventOpenTemplate;//运行时要打开的模板名

        #endregion
        #region PrintID变量
        /// <summary>
        /// Filled by LoadIDAndText from the manager, or replaced by the selection from the SetID
        /// dialog; RefreshID copies its strId values into PrintID_GlobalVars in the same order.
        /// </summary>
        private List<PrintID> idList;
        /// <summary>
        /// Holds the Comment texts of the assistant entries for the current configuration type; it
        /// is rebuilt by SetIDVM or SetIDVMBy5500IDVSM and mirrored into IDVM_GlobalVars.
        /// </summary>
        private List<string> idvmList;
        private string bsFilePath;  //业务对象文件路径
        private string idFileName;  //PrintID定义文件
        private string idvmFileName;    //预定义映射文件;
        /// <summary>
        /// Static and shared by all designer windows, yet each constructor replaces it with a fresh
        /// manager. The last window created therefore decides which ID definitions every window
        /// sees.
        /// </summary>
        private static PrintIDManager printIDManager;
        public static PrintIDManager PrintIDManager
        {
            get { return MakeTemplateForm.printIDManager; }
            set { MakeTemplateForm.printIDManager = value; }
        }
        #endregion

        /// <summary>
        /// When true, SaveTemplate asks for a file path through a dialog; the private SaveTemplate
        /// clears it after a successful write.
        /// </summary>
        private bool isNew; //是否为新建模板
        public bool IsNewCreate
        {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>
        /// 1.0 means 100%. PageZoom multiplies the paper's millimetre size by this value before
        /// converting it to pixels.
        /// </summary>
        private float zoom = 1.0f;
        //页面宽度
        private int width = UnitChange.MmToPixX(210);
        //页面高度
        private int height = UnitChange.MmToPixY(297);

        /// <summary>
        /// Gets a new empty instance in the constructor and becomes null when a template is opened;
        /// OpenBsObj and SaveAsBussinessObj fill in its name, type and paper.
        /// </summary>
        private BsObjInfo bsObjInfo;
        /// <summary>
        /// The business object being edited in BusinessObj mode. SaveBussinessObj uses it to choose
        /// between updating an existing entry (non-null) and the save-as path (null).
        /// </summary>
        private DrawBusinessObjs drawBsObj;
        /// <summary>
        /// Drives both the leading '*' in the title (AddStar/RemoveStar) and the save prompt in
        /// FormClosing; it is cleared after each successful save.
        /// </summary>
        private bool isChanged;
        /// <summary>
        /// OpenTemplate sets Template; the template save methods refuse any other mode, and the
        /// business-object save methods require BusinessObj.
        /// </summary>
        private MakeFormType makeFormType;

        /// <summary>
        /// Loaded once and shared; OnActivated assigns it on every activation.
        /// </summary>
        private static Icon WindowIcon = Properties.Resources.TitleIcon;

        #region 默认的图形数值大小
        public static DrawLine DefaultLine;
        public static DrawTextRect DefaultEdit;
        public static DrawTextRect DefaultLabel;
        public static DrawTextRect DefaultTitle;
        public static DrawPicRect DefaultPicture;
        #endregion
        #region 属性
        /// <summary>
        /// These three read-only properties ask the draw area on each call and keep no state in the
        /// form.
        /// </summary>
        public bool HasTable
        {
            get { return drawArea.GraphicsList.HasTable(); }
        }
        public bool SelectTableForCopy 
        {
            get { return drawArea.SelectTableForCopy(); }
        }
        public bool HasHospitalLogo 
        {
            get { return drawArea.HasHospitalLogo(); }
        }
        #endregion

        #region XmlDocument
        /// <summary>
        /// A null XmlResolver stops XmlDocument from fetching external DTDs or entities while it
        /// loads. This document serves the 3107 and 3008 configurations; the one below serves 5500.
        /// </summary>
        private XmlDocument idvmXmlDoc = new XmlDocument() { XmlResolver = null };
        private XmlDocument idvsmXmlDoc = new XmlDocument() { XmlResolver = null };
        #endregion

        #region 构造函数
        /// <summary>
        /// InitializeComponent has to run first because InitDrawArea sizes pnlDraw and adds the
        /// draw area to it.
        /// </summary>
        public MakeTemplateForm()
        {
            InitializeComponent();
            InitDrawArea();

            //垂直滚动条设计属性
            vScrollBar.SmallChange = 5;
            // Through the scroll bar itself the largest reachable Value is Maximum - LargeChange +
            // 1 = 100 - 20 + 1 = 81; the scroll handlers divide by this same 81.
            vScrollBar.LargeChange = 20;
            vScrollBar.Minimum = 0;
            vScrollBar.Maximum = 100;
            vScrollBar.Value = 0;

            // Wheel input is routed to whichever scroll bar is showing; see
            // MakeTemplateForm_MouseWheel.
            this.MouseWheel +=new MouseEventHandler(MakeTemplateForm_MouseWheel);

            // Both scroll bars start hidden; SetControlSize, ResizeScroll and the Paint handler
            // later show them when the page is larger than the background panel.
            panelBottom.Visible = false;
            //水平滚动条
            hScrollBar.SmallChange = 5;
            hScrollBar.LargeChange = 20;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = 100;
            hScrollBar.Value = 0;

            splitContainerRight.Visible = false;

            // Must come before LoadIDAndText, which loads the ID file into this manager.
            printIDManager = new PrintIDManager();

            #region 模板抬头信息
            // Default header: an A4 portrait page of 210 x 297 mm, which matches the default width
            // and height fields used by InitDrawArea.
            tplHeadInfo = new TplHeadInfo();
            tplHeadInfo.TemplateName = "";
            tplHeadInfo.Direction = Direction.Vertical;
            tplHeadInfo.PaperType = PaperType.A4;
            tplHeadInfo.PrintType = PrintType.Serial;
            tplHeadInfo.PaperSize =new System.Drawing.Size(210, 297);
            #endregion

            #region 业务对象文件信息
            headBsObjFileName = new string[] { "HeadBusinessObj.xml", "UserHeadBusinessObj.xml" };
            bodyBsObjFileName = new string[] { "BodyBusinessObj.xml", "UserBodyBusinessObj.xml" };
            tailBsObjFileName = new string[] { "TailBusinessObj.xml", "UserTailBusinessObj.xml" };
            #endregion

            #region IDM ID定义
            // Read once here from MainForm's static settings. RefreshIDAndAssistantID later
            // re-reads the two file names, but not configFilePath or bsFilePath.
            configFilePath = MainForm.ConfigFilePath;
            bsFilePath = MainForm.BusinessObjPath;
            idFileName = MainForm.IDFileName;
            idvmFileName = MainForm.IDVMFileName;

            // SetIDNameForm keeps these in static members, so the values apply to every later use
            // of that form.
            SetIDNameForm.IdConFileName = configFilePath + "\\" + idFileName;
            SetIDNameForm.RootName = ResourceManager.GetString("IDS_PRINT_PRINTIDNAME");

            idList = new List<PrintID>();
            idvmList = new List<string>();
            // The IDs are loaded before the assistant lists; the 5500 branch of LoadAssistantID
            // depends on the current selection's PrintID.
            LoadIDAndText();
            LoadAssistantID();
            #endregion
            bsObjInfo = new BsObjInfo();
            isChanged = false;
            // Maximized here, before the form is shown, so the first Resize and Paint lay out the
            // page against the full client area.
            this.WindowState = FormWindowState.Maximized;
        }



        #endregion

        #region 覆盖
        /// <summary>
        /// The icon is reassigned on every activation, not only once at startup.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.Icon = WindowIcon;
        }
        /// <summary>
        /// Turns mouse tracking on or off for both rulers together.
        /// </summary>
        public void SetRulerTracking(bool value)
        {
            vRulerControl.MouseTrackingOn = value;
            hRulerControl.MouseTrackingOn = value;
        }
        /// <summary>
        /// The vertical bar wins: when it is visible the wheel scrolls vertically and the method
        /// returns, and only when it is hidden does the wheel scroll horizontally.
        /// </summary>
        private void MakeTemplateForm_MouseWheel(object sender, MouseEventArgs e)
        {
            if (splitContainerRight.Visible)
            {
                ScrollBar_MouseWheel(vScrollBar, sender, e);
                return;
            }
            if (panelBottom.Visible)
            {
                ScrollBar_MouseWheel(hScrollBar, sender, e);
            } 
        }
        /// <summary>
        /// One wheel notch gives a Delta of 120 and moves the bar by one LargeChange, up for
        /// positive deltas. With LargeChange 20 and Value 40, a notch up gives 20 and a notch down
        /// gives 60. Because the multiply happens before the integer divide, a partial delta of 60
        /// moves by 10.
        /// </summary>
        private static void ScrollBar_MouseWheel(ScrollBar scrBar, object sender, MouseEventArgs e)
        { 
            int value = scrBar.Value - scrBar.LargeChange * e.Delta / 120;
            // Below zero clamps to 0. Above Maximum sets Maximum + SmallChange - LargeChange,
            // which is 100 + 5 - 20 = 85 with the constructor's settings; for example Value 90
            // scrolled down one notch gives 110 and lands on 85.
            if (value < 0)
            {
                scrBar.Value = 0;
            }
            else if (value > scrBar.Maximum)
            {
                scrBar.Value = scrBar.Maximum + scrBar.SmallChange - scrBar.LargeChange;
            }
            else 
            {
                scrBar.Value = value;
            }
        }
        #endregion

        #region 组件属性
        /// <summary>
        /// 页面的缩放比例
        /// </summary>
        public float ZoomScale
        {
            get { return zoom; }
            set 
            { 
                // Only the field changes; unlike Zoom(float), the page is neither resized nor
                // repainted.
                zoom = value;
            }
        }

        /// <summary>
        /// 上一次选中的控件
        /// </summary>
        public DrawObject LastSelected
        {
            // Read from the graphics list on every call; several methods below check it for null
            // before using it.
            get
            {
                return drawArea.GraphicsList.LastSelected;
            }
        }

        public TplHeadInfo TplHeadInfo
        {
            // OpenTemplate assigns the header through this property.
            get
            {
                return tplHeadInfo;
            }
            set
            {
                tplHeadInfo = value;
            }
        }

        public string DocName
        {
            get
            {
                return docName;
            }
            set
            {
                docName = value;
            }
        }

        public BsObjInfo BsObjInfo
        {
            get
            {
                return bsObjInfo;
            }
            set
            {
                bsObjInfo = value;
            }
        }
        public bool IsChanged
        {
            // Setting this flag does not update the title; callers follow with AddStar or
            // RemoveStar.
            get
            {
                return isChanged;
            }
            set
            {
                isChanged = value;
            }
        }

        public MakeFormType MakeFormType
        {
            get
            {
                return makeFormType;
            }
            set
            {
                makeFormType = value;
            }
        }
        #endregion

        #region PrintID

        /// <summary>
        ///读取PrintID的字符串的定义及对应文本;
        /// </summary>
        public void LoadIDAndText()
        {
            // The ID file path is the configuration folder joined to idFileName with a backslash.
            string fileName = configFilePath + "\\" + idFileName;
            bool res = printIDManager.LoadPrintId(fileName);
            // When loading fails, a message is shown and both idList and PrintID_GlobalVars are
            // left as they were.
            if (!res)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_IDLOADFAIL"));
                return;
            }
            idList = printIDManager.GetIdList();
            RefreshID();
        }
        /// <summary>
        /// 读取预定义的小结;
        /// </summary>
        private void LoadAssistantID()
        {
            // PrintPlatform clears the assistant lists. 3107 and 3008 load the IDVM file into
            // idvmXmlDoc and then fill the list. 5500 loads idvsmXmlDoc and fills the list only
            // for the selected IDVS object. Any other type changes nothing.
            switch (MainForm.ConfigType)
            {
                case ConfigType.PrintPlatform:
                    LoadPrintPlatformIDVM();
                    break;
                case ConfigType.Tpl3107:
                    Load3107IDVM();
                    SetIDVM();
                    break;
                case ConfigType.Tpl3008:
                    Load3008IDVM();
                    SetIDVM();
                    break;
                case ConfigType.Tpl5500:
                    Load5500IDVSM();
                    SetIDVMBy5500IDVSM();
                    break;
                default:
                    return;
            }
        }
        private void LoadPrintPlatformIDVM()
        {
            // PrintPlatform has no assistant list, so the global array and the local list are both
            // emptied.
            IDVM_GlobalVars.listOfIDVM = null;
            idvmList.Clear();
        }
        private void Load3008IDVM()
        {
            // The global array is dropped first. If the file is missing, a message is shown and
            // idvmXmlDoc keeps whatever it held before; XML parse errors are only logged.
            IDVM_GlobalVars.listOfIDVM = null;
            string filename = configFilePath + "\\" + idvmFileName;

            if (!File.Exists(filename))
            {
                MessageBox.Show(filename + " " + ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
                return;
            }
            try
            {//IDVM
                idvmXmlDoc.Load(filename);
            }
            catch (XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }
        private void Load3107IDVM()
        {
            // The same steps as Load3008IDVM: drop the global array, load the IDVM file into
            // idvmXmlDoc, show a message for a missing file, and log parse errors.
            IDVM_GlobalVars.listOfIDVM = null;
            string filename = configFilePath + "\\" + idvmFileName;

            if (!File.Exists(filename))
            {
                MessageBox.Show(filename + " " + ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
                return;
            }
            try
            {// IDVM
                idvmXmlDoc.Load(filename);
            }
            catch (XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }
        private void Load5500IDVSM()
        {
            // Like the IDVM loaders, but the file is loaded into idvsmXmlDoc, whose entries are
            // grouped by strID for SetIDVMBy5500IDVSM.
            IDVM_GlobalVars.listOfIDVM = null;
            string filename = configFilePath + "\\" + idvmFileName;

            if (!File.Exists(filename))
            {
                MessageBox.Show(filename + " " + ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
                return;
            }
            try
            { // IDVM
                idvsmXmlDoc.Load(filename);
            }
            catch (XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }


        private void SetIDVM()
        {
            // Clear is only called when the global array exists, because the Load methods set it
            // to null.
            if (IDVM_GlobalVars.listOfIDVM != null)
            {
                IDVM_GlobalVars.Clear();
            }
            idvmList.Clear();
            // With no root, or a root with no children, the method returns with idvmList empty and
            // the global array still null as the Load method left it.
            XmlElement root = idvmXmlDoc.DocumentElement;
            if (root == null || !root.HasChildNodes)
            {
                return;
            }
            // The foreach casts every child node to XmlElement, so the root must contain only
            // element children. Each child adds its Comment attribute, or an empty string when the
            // attribute is absent.
            foreach (XmlElement xmle in root.ChildNodes)
            {
                idvmList.Add(xmle.GetAttribute("Comment"));
            }
            // The global array is sized exactly to the list and filled in order; for example three
            // children with Comments "a", "b", "c" give a three-slot array holding those texts at
            // 0, 1 and 2.
            IDVM_GlobalVars.listOfIDVM = new string[idvmList.Count];
            IDVM_GlobalVars.Clear();
            for (int i = 0; i < idvmList.Count; i++)
            {
                IDVM_GlobalVars.SetItemValue(i, idvmList[i]);
            }
        }
        private void SetIDVMBy5500IDVSM()
        {
            // The list is cleared before the selection checks, so when nothing is selected or the
            // selected ID is not of IDVS type the assistant list stays empty.
            if (IDVM_GlobalVars.listOfIDVM != null)
            {
                IDVM_GlobalVars.Clear();
            }
            idvmList.Clear();
            if (LastSelected == null)
            {
                return;
            }
            // Tpl55Converter.GetIDType classifies the selected object's PrintID, and only IDVS IDs
            // have assistant values.
            if (IDType.IDVS != Tpl55Converter.GetIDType(LastSelected.PrintID))
            {
                return;
            }
            
            // The root is used without a null check, so idvsmXmlDoc must already hold a loaded
            // document by this point.
            XmlElement root = idvsmXmlDoc.DocumentElement;
            foreach (XmlElement xmle in root.ChildNodes)
            {
                // Every root child whose strID equals the selected PrintID and which has children
                // contributes the Comment of each of its children; several matching entries are
                // all appended in document order.
                if (xmle.GetAttribute("strID") == LastSelected.PrintID && xmle.HasChildNodes)
                {
                    foreach (XmlElement sxmle in xmle.ChildNodes)
                    {
                        idvmList.Add(sxmle.GetAttribute("Comment"));
                    }
                }
            }
            
            // The global array is resized to the collected count, which is zero when no entry
            // matched.
            IDVM_GlobalVars.listOfIDVM = new string[idvmList.Count];
            IDVM_GlobalVars.Clear();
            for (int i = 0; i < idvmList.Count; i++)
            {
                IDVM_GlobalVars.SetItemValue(i, idvmList[i]);
            }
        }

        /// <summary>
        /// 刷新PrintID及预定义数据的变量;
        /// </summary>
        public void RefreshIDAndAssistantID()
        {
            // The file names are re-read from MainForm so that a configuration switch takes
            // effect; both the ID list and the assistant list are then reloaded.
            idFileName = MainForm.IDFileName;
            idvmFileName = MainForm.IDVMFileName;
            SetIDNameForm.IdConFileName = configFilePath + "\\" + idFileName;
            SetIDNameForm.RootName =  ResourceManager.GetString("IDS_PRINT_PRINTIDNAME");
            LoadIDAndText();
            LoadAssistantID();
        }
        private void RefreshID()
        {
            // Without a list, the global array is left untouched.
            if (idList == null)
            {
                return;
            }
            // The global array is recreated at the list's size, and each slot i gets
            // idList[i].strId.
            PrintID_GlobalVars.listOfPrintID = new string[idList.Count];
            PrintID_GlobalVars.Clear();
            for (int i = 0; i < idList.Count; i++)
            {
                PrintID_GlobalVars.SetItemValue(i, idList[i].strId);
            }
        }
        #endregion


        private void ChangeRelatedID()
        {
            // Runs after the selected object's name or PrintID changes. For 3107 and 3008 the list
            // is rebuilt from the document already in memory, with no reload. For 5500 it is
            // rebuilt for the new ID, and a non-IDVS ID also clears the object's IDVM.
            switch (MainForm.ConfigType)
            {
                case ConfigType.PrintPlatform:
                    LoadPrintPlatformIDVM();
                    break;
                case ConfigType.Tpl3107:
                    SetIDVM();
                    break;
                case ConfigType.Tpl3008:
                    SetIDVM();
                    break;
                case ConfigType.Tpl5500:
                    SetIDVMBy5500IDVSM();
                    // LastSelected is dereferenced here without a check; both callers return early
                    // when it is null.
                    if (IDType.IDVS != Tpl55Converter.GetIDType(LastSelected.PrintID))
                    {
                        LastSelected.IDVM = "";
                        idvmList.Clear();
                    }
                    break;
                default:
                    return;
            }
        }
        public void ChangeTextByStrId(string strId)
        {
            // Nothing happens when no object is selected.
            if (LastSelected == null)
            {
                return;
            }

            // The display name is looked up for the ID; an ID the manager does not know blanks the
            // name, so name and ID do not disagree.
            string text = printIDManager.GetTextStrId(strId);
            if (text != null)
            {
                LastSelected.Name = text;
            }
            else
            {
                LastSelected.Name = "";
            }
            ChangeRelatedID();
        }
        public void ChangeStrIdByText(string text)
        {
            if (LastSelected == null)
            {
                return;
            }
            // The reverse of ChangeTextByStrId: a display text with no matching ID leaves the
            // selected object with an empty PrintID.
            string strId = printIDManager.GetStrIdByText(text);
            if (strId != null)
            {
                LastSelected.PrintID = strId;
            }
            else
            {
                LastSelected.PrintID = "";
            }
            ChangeRelatedID();
        }
        public void ChangeTextByType(string str)
        {
            // Nothing happens when no object is selected.
            if (LastSelected == null)
            {
                return;
            }

            // Only "Lable", "Edit" and "Title" are handled, and each sets the text to the type
            // name itself; other values leave the text unchanged. The cast requires the selection
            // to be a DrawTextRect whenever one of these three values arrives.
            switch (str)
            {
                case "Lable":
                    ((DrawTextRect)LastSelected).Text = "Lable";
                    break;
                case "Edit":
                    ((DrawTextRect)LastSelected).Text = "Edit";
                    break;
                case "Title":
                    ((DrawTextRect)LastSelected).Text = "Title";
                    break;
                default:
                    break;
            }
        }
        public void ChangePaperTypeByWidth(int width)
        {
            // The new width is combined with the current paper height and the paper type is
            // reclassified; only PaperType is written to tplHeadInfo here, and PaperSize keeps its
            // previous value.
            Size size = new Size();
            size.Width = width;
            size.Height = tplHeadInfo.PaperSize.Height;
            ChangePaperTypeBySize(size);
            SetPageSize(size.Width, size.Height);
        }
        public void ChangePaperTypeByHeight(int height)
        {
            // The height counterpart of ChangePaperTypeByWidth: the current width is kept with the
            // new height, and only PaperType is stored.
            Size size = new Size();
            size.Width = tplHeadInfo.PaperSize.Width;
            size.Height = height;
            ChangePaperTypeBySize(size);
            SetPageSize(size.Width, size.Height);
        }
        public void ChangePaperTypeBySize(Size size)
        {
            // Sets PaperType from an exact match on the millimetre size and resizes the page;
            // PaperSize itself is not written here.
            if (tplHeadInfo == null)
            {
                return;
            }
            tplHeadInfo.PaperType = GetPaperTypeBySize(size);
            SetPageSize(size.Width, size.Height);
        }
        public static PaperType GetPaperTypeBySize(Size size)
        {
            // Matching is exact and orientation-sensitive. Most types are listed portrait (width <
            // height), while A4_Half and S_220_139 are listed landscape. So 210 x 297 gives A4,
            // but the rotated 297 x 210 falls through to CUSTOM.
            if (297 == size.Width && 420 == size.Height)
            {
                return PaperType.A3;
            }
            if (210 == size.Width && 297 == size.Height)
            {
                return PaperType.A4;
            }
            if (210 == size.Width && 148 == size.Height)
            {
                return PaperType.A4_Half;
            }
            if (148 == size.Width && 210 == size.Height)
            {
                return PaperType.A5;
            }
            if (257 == size.Width && 364 == size.Height)
            {
                return PaperType.B4;
            }
            if (182 == size.Width && 257 == size.Height)
            {
                return PaperType.B5;
            }
            if (128 == size.Width && 182 == size.Height)
            {
                return PaperType.B6;
            }
            if (220 == size.Width && 139 == size.Height)
            {
                return PaperType.S_220_139;
            }
            if (216 == size.Width && 279 == size.Height)
            {
                return PaperType.LETTER;
            }
            return PaperType.CUSTOM;
        }
        public void ChangePaperDirectionBySize(Size size)
        {
            // Without a header there is nothing to update.
            if (tplHeadInfo == null)
            {
                return;
            }
            // The landscape-native types A4_Half and S_220_139 invert the rule: for them, wider
            // than tall means Vertical. For example A4_Half at 210 x 148 gives Vertical, while A4
            // at 297 x 210 gives Horizontal.
            if (tplHeadInfo.PaperType == PaperType.S_220_139
                || tplHeadInfo.PaperType == PaperType.A4_Half)
            {
                if (size.Width > size.Height)
                {
                    tplHeadInfo.Direction = Direction.Vertical;
                    return;
                }
                tplHeadInfo.Direction = Direction.Horizontal;
                return;
            }
            // For every other type, wider than tall is Horizontal. Equal sides count as Vertical
            // here, but as Horizontal for the two special types above.
            if (size.Width > size.Height)
            {
                tplHeadInfo.Direction = Direction.Horizontal;
                return;
            }
            tplHeadInfo.Direction = Direction.Vertical;
        }
        public void ChangePaperSizeByDirection(Direction dir)
        {
            if (tplHeadInfo == null)
            {
                return;
            }
            // The direction is stored first; the size is then derived from the paper type and the
            // requested direction.
            tplHeadInfo.Direction = dir;
            Size newSize = new Size(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);
            // Special types use the inverted orientation rule, CUSTOM swaps its sides, and the
            // standard types are rotated so that they match dir. Any other type keeps its current
            // size.
            switch (tplHeadInfo.PaperType)
            {
                case PaperType.A4_Half:
                case PaperType.S_220_139:
                    newSize = SpecialSizeForDir(dir);
                    break;
                case PaperType.CUSTOM:
                    newSize = CustomSizeForDir();
                    break;
                //以下为正常的纸张方向处于dir的尺寸
                case PaperType.A3:
                case PaperType.A5:
                case PaperType.A4:
                case PaperType.B4:
                case PaperType.B5:
                case PaperType.B6:
                case PaperType.LETTER:
                    newSize = NormalPaperSizeForDir(dir);
                    break;
                default:
                    break;
            }

            // The page is resized before the new size is written to tplHeadInfo.PaperSize.
            SetPageSize(newSize.Width, newSize.Height);
            tplHeadInfo.PaperSize = newSize;
        }
        private Size CustomSizeForDir()
        { 
            // The sides are swapped on every call, whatever direction is requested, so 200 x 100
            // becomes 100 x 200 and a second call turns it back.
            Size oldSize = tplHeadInfo.PaperSize;
            return new Size(oldSize.Height, tplHeadInfo.PaperSize.Width);
        }
        /// <summary>
        /// 正规大小纸张横纵按照dir得到的尺寸;
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private Size NormalPaperSizeForDir(Direction dir)
        {
            // Horizontal makes width the longer side, and Vertical makes height the longer side.
            // For example A4 at 210 x 297 with Horizontal becomes 297 x 210, and a size already in
            // the requested direction is returned unchanged.
            Size size = new Size(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);
            switch (dir)
            {
                case Direction.Horizontal:
                    if (tplHeadInfo.PaperSize.Width < tplHeadInfo.PaperSize.Height)
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
                case Direction.Vertical:
                    if (tplHeadInfo.PaperSize.Width > tplHeadInfo.PaperSize.Height)
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
                default:
                    break;
            }
            return size;
        }
        /// <summary>
        ///特殊大小纸张横纵按照dir得到的尺寸; 
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private Size SpecialSizeForDir(Direction dir)
        {
            // The inverse of the normal rule, matching the landscape-native types: Horizontal
            // makes the page taller than wide. For example A4_Half at 210 x 148 with Horizontal
            // becomes 148 x 210.
            Size size = new Size(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);
            switch (dir)
            {
                case Direction.Horizontal:
                    if (tplHeadInfo.PaperSize.Width > tplHeadInfo.PaperSize.Height )
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
                case Direction.Vertical:
                    if (tplHeadInfo.PaperSize.Width < tplHeadInfo.PaperSize.Height )
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
                default:
                    break;
            }
            return size;
        }
        public void ChangePaperSizeByType(PaperType type)
        {
            // The standard size for the type is always used, so choosing A4 resets a landscape
            // page to 210 x 297; the direction is then derived from that size instead of being
            // kept.
            tplHeadInfo.PaperType = type;
            Size size = new Size();
            size = GetSizeByPaperType(type);
            SetPageSize(size.Width, size.Height);
            tplHeadInfo.PaperSize = size;
            ChangePaperDirectionBySize(size);
        }
        public static Size GetSizeByPaperType(PaperType type)
        {
            // CUSTOM starts from the A4 size of 210 x 297 mm; a type not listed leaves the size at
            // 0 x 0.
            Size size = new Size();
            switch (type)
            {
                case PaperType.A3:
                    size.Width = 297;
                    size.Height = 420;
                    break;
                case PaperType.A4:
                    size.Width = 210;
                    size.Height = 297;
                    break;
                case PaperType.A4_Half:
                    size.Width = 210;
                    size.Height = 148;
                    break;
                case PaperType.A5:
                    size.Width = 148;
                    size.Height = 210;
                    break;
                case PaperType.B4:
                    size.Width = 257;
                    size.Height = 364;
                    break;
                case PaperType.B5:
                    size.Width = 182;
                    size.Height = 257;
                    break;
                case PaperType.B6:
                    size.Width = 128;
                    size.Height = 182;
                    break;
                case PaperType.S_220_139:
                    size.Width = 220;
                    size.Height = 139;
                    break;
                case PaperType.LETTER:
                    size.Width = 216;
                    size.Height = 279;
                    break;
                case PaperType.CUSTOM:
                    size.Width = 210;
                    size.Height = 297;
                    break;
                default:
                    break;
            }
            return size;
        }

        public void SetID()
        {
            // The dialog edits the same ID file that LoadIDAndText reads.
            IdSetViewForm frm = new IdSetViewForm();
            frm.IdConFileName = configFilePath + "\\" + idFileName;
            frm.RootName = ResourceManager.GetString("IDS_PRINT_PRINTID");
            // Exceptions raised while the dialog is shown are logged instead of propagated.
            try
            {
                frm.ShowDialog();
            }
            catch (Exception exc)
            {
                ExceptionLog.WriteToLogFile(exc);
            }

            // idList takes the dialog's selection whatever the dialog result was, and the global
            // ID array is then rebuilt from it.
            idList = frm.SelectedIdList;
            RefreshID();
        }
        /// <summary>
        /// 改变绘图对象属性窗口数值;
        /// </summary>
        public void RefreshPropertyValue(PropertyValueChangedEventArgs e, string propertyFile)
        {
            // 找到改变的属性;
            string changeName = GetPropNameByViewName(e.ChangedItem, propertyFile);
            // A grid item that cannot be mapped to a property name is ignored.
            if (changeName == null || changeName.Length == 0)
            {
                return;
            }

            // Both values are captured before the change is applied, because
            // RefreshRelatedProperty may need the old value to roll a paper change back.
            object newValue = e.ChangedItem.Value;
            object oldValue = e.OldValue;
            //改变属性
            drawArea.ChangeSelectObjProperty(changeName, newValue, e.OldValue);
            // The related updates run after the draw area has applied the change, so ID, name and
            // paper follow-ups see the new value.
            RefreshRelatedProperty(changeName, newValue, oldValue);
            // RemoveTextBox runs after every property edit, in the same way as before saving,
            // printing, undoing and zooming.
            drawArea.RemoveTextBox();
        }
        /// <summary>
        /// 通过属性名称查找其对应的属性值;
        /// 取出描述属性的函数GetPropertyValue();
        /// </summary>
        private static string GetPropNameByViewName(GridItem changeItem , string propertyFile)
        {
            // The property file maps displayed (localized) labels to internal property names
            // through PropertyNameParse.
            string changeName = null;
            //如果属性文件存在，则根据属性文件来进行调用
            if (File.Exists(propertyFile))
            {
                PropertyNameParse parser = new PropertyNameParse(propertyFile);
                PropertyElement parElement = parser.GetPropertyElementByLanName(changeItem.Parent.Label);
                if (parElement != null)
                {

                    // Child values of the composite properties ScrPoint, StartPoint, EndPoint and
                    // TextFont are named after the parent plus the child label; for example a
                    // child labelled "X" under StartPoint gives "StartPoint_X".
                    if ("ScrPoint" == parElement.PropertyName
                        || "StartPoint" == parElement.PropertyName
                        || "EndPoint" == parElement.PropertyName
                        || "TextFont" == parElement.PropertyName)
                    {
                        changeName = parElement.PropertyName + "_" + changeItem.Label;
                        return changeName;
                    }
                }
                // Otherwise the item's own label is mapped; an unmapped label falls back to the
                // descriptor's name.
                PropertyElement tmpElement = parser.GetPropertyElementByLanName(changeItem.Label);
                if (tmpElement == null)
                {
                    changeName = changeItem.PropertyDescriptor.Name;
                }
                else
                {
                    changeName = tmpElement.PropertyName;
                }

            }
            else
            {
                // Without a property file, the displayed label is used as the name as it stands.
                changeName = changeItem.Label;
            }
            return changeName;
        }

        /// <summary>
        /// 刷新和改变值有一些关联的属性;
        /// </summary>
        /// <param name="changeLabel">被改变的属性对应的英文名</param>
        /// <param name="changeValue">被改变的属性的要改变的新值</param>
        /// <param name="oldValue"> 改变前的属性值</param>
        private void RefreshRelatedProperty(String changeLabel, object changeValue, object oldValue)
        {
            // Name and PrintID keep each other in step through the ID manager. The paper
            // properties (PaperType, PaperSize, Width, Height, Direction) are applied and then
            // re-applied with the old value whenever any drawing falls outside the new page;
            // IsOutOffRange has already shown its message by then.
            switch (changeLabel)
            {
                case "Name":
                    string strName = changeValue.ToString();
                    ChangeStrIdByText(strName);
                    break;
                case "PrintID":
                    string strId = changeValue.ToString();
                    ChangeTextByStrId(strId);
                    break;
                case "PaperType":
                    ((MainForm)MdiParent).ZoomText = "100%";
                    PaperType pType = (PaperType)changeValue;
                    ChangePaperSizeByType(pType);
                    // For example, changing A4 to A5 while a drawing lies beyond the 148 mm A5
                    // width makes IsOutOffRange return true, and the old type A4 is applied again.
                    if (IsOutOffRange())
                    {
                        ChangePaperSizeByType((PaperType)oldValue);
                    }
                    break;
                case "PaperSize":
                    Size size = (Size)changeValue;
                    ChangePaperTypeBySize(size);
                    if (IsOutOffRange())
                    {
                        ChangePaperTypeBySize((Size)oldValue);
                    }
                    break;
                case "Width":
                    // Width and Height changes are parsed from the new value's text, while the
                    // rollback casts the old value, so OldValue must hold a boxed int.
                    int width = Convert.ToInt32(changeValue.ToString());
                    ChangePaperTypeByWidth(width);
                    if (IsOutOffRange())
                    {
                        ChangePaperTypeByWidth((int)oldValue);
                    }
                    break;
                case "Height":
                    int height = Convert.ToInt32(changeValue.ToString());
                    ChangePaperTypeByHeight(height);
                    if (IsOutOffRange())
                    {
                        ChangePaperTypeByHeight((int)oldValue);
                    }
                    break;
                case "Type":
                    string type = changeValue.ToString();
                    ChangeTextByType(type);
                    break;
                case "Direction":
                    // The value's type is checked first, so only a real Direction value changes
                    // the page.
                    if (typeof(Direction) == changeValue.GetType())
                    {
                        Direction dir = (Direction)changeValue;
                        ChangePaperSizeByDirection(dir);
                        if (IsOutOffRange())
                        {
                            ChangePaperSizeByDirection((Direction)oldValue);
                        }
                    }
                    break;
                case "IdvmName":
                    // Without an assistant ID manager the change is left as set; otherwise the
                    // selected object's IDVM is looked up from its displayed comment.
                    if (MainForm.AssistantIdManager == null)
                    {
                        return;
                    }
                    LastSelected.IDVM = MainForm.AssistantIdManager.GetStrIDByComment(LastSelected.IdvmName);
                    break;
                default:
                    break;
            }

        }

        public bool AddNewBsObj(BsObjType bt)
        {
            string[] bsObjFileName = null;
            // Head, Body and Tail select their pair of file names; any other type returns false.
            switch (bt)
            {
                case BsObjType.Head:
                    bsObjFileName = new string[headBsObjFileName.Length];
                    bsObjFileName = headBsObjFileName;
                    break;
                case BsObjType.Body:
                    bsObjFileName = new string[bodyBsObjFileName.Length];
                    bsObjFileName = bodyBsObjFileName;
                    break;
                case BsObjType.Tail:
                    bsObjFileName = new string[tailBsObjFileName.Length];
                    bsObjFileName = tailBsObjFileName;
                    break;
                default:
                    break;
            }
            if (bsObjFileName == null)
            {
                return false;
            }
            // Each name is prefixed with bsFilePath and a backslash, keeping the order of system
            // file first and user file second.
            string[] bsObjFilePath = new string[bsObjFileName.Length];
            for (int i = 0; i < bsObjFileName.Length; i++)
            {
                bsObjFilePath[i] = bsFilePath + "\\" + bsObjFileName[i];
            }

            // The current paper type is passed along with the paths.
            return drawArea.AddNewBsObj(bsObjFilePath, tplHeadInfo.PaperType);
        }
        /// <summary>
        /// 打开业务对象
        /// </summary>
        /// <returns></returns>
        public bool OpenBsObj()
        {
            bool res = false;
            //弹出业务对象打开的名称列表;
            BsObjOpenInfoForm frm = new BsObjOpenInfoForm();
            // Index 0 holds the head files, index 1 the body files and index 2 the tail files,
            // each as system path then user path.
            frm.FileNameSet[0] = GetFilePathsByBsType(BsObjType.Head);
            frm.FileNameSet[1] = GetFilePathsByBsType(BsObjType.Body);
            frm.FileNameSet[2] = GetFilePathsByBsType(BsObjType.Tail);
            if (DialogResult.OK != frm.ShowDialog())
            {
                return false;
            }

            // A true result from the handlers means this type name is already open, so the open is
            // refused with a message.
            if (EventOpenBsObj(frm.TypeName, frm.BsObjType))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSOPENED"));
                return false;
            }
            bsObjInfo.BsType = frm.BsObjType;
            DrawBusinessObjs dbo;
            // The selected files are tried in order, and the first one that yields an object for
            // the chosen type and paper wins; that object becomes drawBsObj and sets the window
            // title.
            foreach (string fileName in frm.FileNames)
            {
                dbo = TemplateReader.ReadDrawBusinessObjs(fileName, frm.TypeName, frm.PaperType);
                if (dbo != null)
                {
                    bsObjInfo.Name = dbo.TypeName;
                    bsObjInfo.Paper = dbo.Paper;
                    this.Text = dbo.TypeName;
                    drawBsObj = dbo;
                    drawArea.AddNewBsObj(dbo);
                    res = true;
                    break;
                }
            }
            // When no file contained the type, a not-found message is shown and false is returned.
            if (!res)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSNOTFOUND"));
            }
            return res;
        }

        public bool OpenTemplate(DirectoryInfo dirInfo)
        {
            bool res = true;
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            // The dialog starts in dirInfo only when that folder exists.
            if (dirInfo != null && dirInfo.Exists)
            {
                dlg.InitialDirectory = dirInfo.FullName;
            }
            if (DialogResult.OK != dlg.ShowDialog())
            {
                return false;
            }
            FileInfo fileInfo = new FileInfo(dlg.FileName);
            // The chosen file is checked again before opening, because a typed file name may not
            // exist.
            if (fileInfo.Exists)
            {
                res = OpenTemplate(dlg.FileName);
            }
            else
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
                res = false;
            }
            return res;
        }

        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="fileName"></param>
        public bool OpenTemplate(string fileName)
        {
            // checkOpen is true, so a template already open in another window is not opened twice.
            return OpenTemplate(fileName, true);
        }
        /// <summary>
        /// 打开模板文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool OpenTemplate(string fileName, bool checkOpen)
        {

            // Opening a template always switches the window to Template mode and drops any
            // business-object state.
            bsObjInfo = null;
            drawBsObj = null;
            makeFormType = MakeFormType.Template;

            bool res = true;

            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Exists)
            {
                // When the handlers report the file as already open, checkOpen true returns false;
                // with false, as RefreshTemplate passes, loading continues.
                if (EventOpenTemplate(fileName))
                {
                    //如果模板已经打开，并且检查已经打开。
                    if (checkOpen)
                    {
                        return false;
                    }

                }
                // docName is set before the header is read, so it keeps the new path even when the
                // format check below fails.
                docName = fileName;

                //打开模板
                TemplateReader templateReader = new TemplateReader();
                // The objects are read first, and the header is then taken from the same reader.
                ArrayList drawObjList = templateReader.Read(fileName);

                TplHeadInfo = templateReader.ReadTemplateInfo();

                if (tplHeadInfo == null)
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILEFORMATERROR"));
                    return false;
                }

                // The page is sized from the stored paper size and then scaled by the current
                // zoom.
                Size size = tplHeadInfo.PaperSize;
                SetPageSize(size.Width, size.Height);
               PageZoom(zoom);

               // Business objects go into BsObjList and the graphics list, tables go into the
               // graphics list and TableList, and every other entry is cast to DrawObject and
               // appended. Entries are appended to the existing lists, so SaveAsTemplate and
               // RefreshTemplate clear the draw area before they reopen.
               foreach (object o in drawObjList)
               {
                   if (o is DrawBusinessObjs)
                   {
                       DrawBusinessObjs dbo = o as DrawBusinessObjs;
                       if (dbo != null)
                       {
                           drawArea.BsObjList.Add(dbo);
                           drawArea.GraphicsList.Append(dbo);
                       }
                   }
                   else if (o is DrawTableProperty)
                   {
                       DrawTableProperty dtp = o as DrawTableProperty;
                       if (dtp != null)
                       {
                           drawArea.GraphicsList.Append(dtp);
                           drawArea.TableList.Add(dtp);
                       }
                   }
                   else
                   {
                       drawArea.GraphicsList.Append(((DrawObject)o));
                   }
               }

                drawArea.Refresh();
            }
            else
            {
                res = false;
                MessageBox.Show(fileName + " " + ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
            }
            return res;
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        public bool SaveTemplate()
        {
            bool res = true;
            //如果为业务对象模式，返回false;
            if (makeFormType != MakeFormType.Template)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSSAVE"));
                return false;
            }
            if (tplHeadInfo == null)
            {
                return false;
            }

            if (drawArea == null)
            {
                return false;
            }
            // A new template needs a name before the save dialog opens, and the dialog is
            // pre-filled with DocName.
            if (IsNewCreate)
            {
                if (string.IsNullOrEmpty(tplHeadInfo.TemplateName))
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_PRINT_INPUTTEMPLATENAME"));
                    return false;
                }
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                dlg.FileName = DocName;
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    docName = dlg.FileName;
                    res = SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList,
                                                     docName, tplHeadInfo);
                }
                else
                {
                    res = false;
                }
            }
            else
            {
                // A docName with no path separator is rebuilt as StartupPath\TemplateName.xml; for
                // example a template named CBC is saved as CBC.xml in the startup folder.
                if (docName.IndexOfAny(new char[] { '\\', '/' }) < 0)
                {
                    string fileName = System.Windows.Forms.Application.StartupPath + "\\" + tplHeadInfo.TemplateName;
                    docName = fileName + ".xml";
                }
                res = SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList, docName, tplHeadInfo);
            }
            return res;
        }

        /// <summary>
        /// 模板另存为
        /// </summary>
        public bool SaveAsTemplate()
        {
            bool res = true;
            //如果为业务对象模式，返回false;
            if (makeFormType != MakeFormType.Template)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSSAVE"));
                return false;
            }
            if (drawArea == null)
            {
                return false;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            if (DialogResult.OK != dlg.ShowDialog())
            {
                return false;
            }
            FileInfo fileInfo = new FileInfo(dlg.FileName);
            // A new file is written straight away; an existing file first needs confirmation and
            // must not be read-only.
            if (!fileInfo.Exists)
            {
                res = SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList,
                                                 dlg.FileName, tplHeadInfo);
                // After a successful write the draw area is emptied and the new file is reopened,
                // so the window shows what was saved and now refers to the new path.
                if (!res)
                {
                    return false;
                }
                //清除内存中图形;
                drawArea.GraphicsList.Clear();
                drawArea.CleanDrawObject();
                drawArea.BsObjList.InitBsObjList();
                //重新装载打开;
                OpenTemplate(dlg.FileName);
                docName = dlg.FileName;
            }
            else
            {
                // Button2 (Cancel) is the default, so pressing Enter does not overwrite the file.
                DialogResult dr = MessageBox.Show(ResourceManager.GetString("IDS_PRINT_OVERRIDEORNOT"), docName + " " + ResourceManager.GetString("IDS_PRINT_FILEEXIST"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (DialogResult.OK != dr)
                {
                    return false;
                }

                if (!fileInfo.IsReadOnly)
                {
                    res = SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList,
                                                     dlg.FileName, tplHeadInfo);
                    if (!res)
                    {
                        return false;
                    }
                    //清除内存中图形;
                    drawArea.GraphicsList.Clear();
                    drawArea.CleanDrawObject();
                    drawArea.BsObjList.InitBsObjList();

                    //重新装载打开;
                    OpenTemplate(dlg.FileName);

                    docName = dlg.FileName;
                }
                else
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILEREADONLY"));
                    res = false;
                }
            }
            return res;
        }
        private void PageZoom(float zoom)
        {
            if (tplHeadInfo == null)
            {
                return;
            }
            // The zoom is turned into a whole percent before the integer multiply and divide. For
            // example A4 at 0.75 gives 210 * 75 / 100 = 157 and 297 * 75 / 100 = 222 mm, which
            // SetPageSize then converts to pixels.
            Size size = new Size();
            size = tplHeadInfo.PaperSize;
            SetPageSize(
            size.Width * Convert.ToInt32((100 * zoom)) / 100,
            size.Height * Convert.ToInt32((100 * zoom)) / 100);
        }
        public void Zoom(float zoom)
        {

            // The field is stored first, so PageZoom and later reads use the new value; the draw
            // area receives the same factor for drawing its objects.
            this.zoom = zoom;
            if (drawArea != null)
            {

                drawArea.Zoom = zoom;
                drawArea.RemoveTextBox();
            }
            // PageZoom ends in SetControlSize, so zooming also resets both scroll positions to
            // zero.
            PageZoom(zoom);
            this.Refresh();
        }
        public void Zoom(String scale)
        {
            // Only the eight preset strings from "25%" to "200%" change the zoom; any other text
            // is ignored.
            switch (scale)
            {
                case "25%":
                    Zoom(0.25f);
                    zoom = 0.25f;
                    break;
                case "50%":
                    Zoom(0.5f);
                    zoom = 0.5f;
                    break;
                case "75%":
                    Zoom(0.75f);
                    zoom = 0.75f;
                    break;
                case "100%":
                    Zoom(1.0f);
                    zoom = 1.0f;
                    break;
                case "125%":
                    Zoom(1.25f);
                    zoom = 1.25f;
                    break;
                case "150%":
                    Zoom(1.5f);
                    zoom = 1.5f;
                    break;
                case "175%":
                    Zoom(1.75f);
                    zoom = 1.75f;
                    break;
                case "200%":
                    Zoom(2.0f);
                    zoom = 2.0f;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 设置工具栏图形对象;
        /// </summary>
        public void SetActiveTool(DrawToolType toolType)
        {
            // The tool choice is passed straight to the draw area.
            drawArea.ActiveTool = toolType;
        }
        public void InsterHospitalLogo()
        {
            // A refresh follows so that the inserted logo is painted at once.
            drawArea.InsterHoopitalLogo();
            drawArea.Refresh();
        }
        public void InsertBarcode()
        {
            // The barcode insertion receives the paper size in millimetres from the header.
            drawArea.InsertBarcode(tplHeadInfo.PaperSize.Width,tplHeadInfo.PaperSize.Height);
        }       

        /******************操作*************************/
        public void Undo()
        {
            // RemoveTextBox runs before the history step.
            if (drawArea != null)
            {
                drawArea.RemoveTextBox();
            }
            drawArea.Undo();
        }
        public void Redo()
        {
            // RemoveTextBox runs before the history step, as in Undo.
            if (drawArea != null)
            {
                drawArea.RemoveTextBox();
            }
            drawArea.Redo();
        }
        public void Cut()
        {
            // Cut, Copy, Paste, Delete and ToolFormat pass straight through to the draw area.
            drawArea.Cut();
        }
        public void Copy()
        {
            drawArea.CopyObjs();
        }
        public void Paste()
        {
            drawArea.PasteObjs();
        }
        public void Delete()
        {
            drawArea.Delete();
        }
        public void ToolFormat(DrawObjFormat format)
        {
            drawArea.ToolFormat(format);
        }


        private void vScrollBarValueChange()
        {
            // visibleHeight is the part of the ruler that lies beyond the left panel, which is the
            // distance scrolling has to cover. The offset scales it by Value over the reachable
            // range of 81. For example a ruler 1173 px tall in a 446 px panel gives 727; Value 40
            // gives 727 * 40 / 81 = 359, and Value 81 gives the full 727.
            int visibleHeight = vRulerControl.Height - panelLeft.Height;
            int ScrollBarHeight = visibleHeight * vScrollBar.Value / (vScrollBar.Maximum + 1 - vScrollBar.LargeChange);
            // The old ruler Top is kept so the page can move by the same delta as the ruler, which
            // keeps the two aligned even if the page was not at its origin.
            int i = vRulerControl.Top;
            vRulerControl.Top = -ScrollBarHeight;
            pnlDraw.Top = pnlDraw.Top - ( i - vRulerControl.Top );
        }
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            vScrollBarValueChange();

        }

        private void hScrollBarValueChange()
        {
            // The horizontal counterpart of vScrollBarValueChange, measured against the width of
            // the top splitter's second panel that holds the ruler.
            int visibleWidth = hRulerControl.Width - splitContainerTop.Panel2.Width;
            int ScrollBarWidth = visibleWidth * hScrollBar.Value / (hScrollBar.Maximum + 1 - hScrollBar.LargeChange);
            int i = hRulerControl.Left;
            hRulerControl.Left = -ScrollBarWidth;
            pnlDraw.Left = pnlDraw.Left - (i - hRulerControl.Left);
        }
        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            hScrollBarValueChange();
        }

        public void SetPageSize(int w, int h)
        {
            // The millimetre sizes are converted to pixels separately for each axis, since
            // UnitChange has X and Y variants.
            width = UnitChange.MmToPixX(w);
            height = UnitChange.MmToPixY(h);
            
            SetControlSize(); 
        }
        private void SetControlSize()
        {
            // The page panel and the draw area are sized together and placed at the origin.
            pnlDraw.Size = new System.Drawing.Size(width, height);
            pnlDraw.Location = new System.Drawing.Point(0, 0);

            drawArea.Size = new System.Drawing.Size(width, height);
            drawArea.Location = new System.Drawing.Point(0, 0);

            // The rulers are re-sized to the new page before scroll-bar visibility is decided.
            ResizeRuler();

            // A scroll bar shows when the page is at least as large as the background in that
            // direction; equal sizes count as needing one.
            splitContainerRight.Visible = ((pnlBackground.Height > pnlDraw.Height) ? false : true);
            panelBottom.Visible = ((pnlBackground.Width > pnlDraw.Width) ? false : true);
            
            // When there is no horizontal bar, the right column's bottom cell is collapsed so that
            // the vertical bar can use the full height.
            if (!panelBottom.Visible)
            {
                splitContainerRight.Panel2Collapsed = true;
            }
            else
            {
                splitContainerRight.Panel2Collapsed = false;
            }
            //恢复原状
            pnlDraw.Left = 0;
            hRulerControl.Left = 0;
            hScrollBar.Value = 0;

            pnlDraw.Top = 0;
            vRulerControl.Top = 0;
            vScrollBar.Value = 0;
        }
        /******************操作*************************/
        private void InitDrawArea()
        {
            // Uses the default A4 pixel size from the field initialisers, before any template sets
            // a paper size.
            pnlDraw.Size = new System.Drawing.Size(width, height);
            pnlDraw.Location = new System.Drawing.Point(0, 0);
            drawArea = new DrawArea();
            drawArea.Location = new Point(0, 0);
            drawArea.Size = new System.Drawing.Size(width, height);
            drawArea.Owner = this;
            pnlDraw.Controls.Add(drawArea);
           
            // Initialize runs after the draw area has its size, its owner and its parent panel.
            drawArea.Initialize(this);

        }
        private void MakeTemplateForm_Load(object sender, EventArgs e)
        {
            // The rulers are sized once at load, from the page size set during construction.
            ResizeRuler();
            
        }



        //防止form resize之后没有刷新出来 
        private void MakeTemplateForm_Resize(object sender, EventArgs e)
        {
            // After a resize the rulers and the scroll-bar visibility are recomputed, and then the
            // current scroll values are applied again, because the visible lengths have changed.
            ResizeRuler();
            ResizeScroll();
            hScrollBarValueChange();
            vScrollBarValueChange();
        }
        private void ResizeRuler()
        {
            // The left panel is made as wide as the top-left corner plus its splitter, so the
            // vertical ruler lines up under the corner. Both rulers run 50 px past the page; for
            // example a 794 px page gets an 844 px horizontal ruler.
            panelLeft.Width = splitContainerTop.Panel1.Width + splitContainerTop.SplitterWidth;
            vRulerControl.Width = panelLeft.Width;
            vRulerControl.Height = pnlDraw.Height + 50;

            hRulerControl.Height = splitContainerTop.Panel1.Height;
            hRulerControl.Width = pnlDraw.Width + 50;
        }
        private void ResizeScroll(){
            // Applies the same visibility rules as SetControlSize, but leaves the scroll positions
            // alone.
            splitContainerRight.Visible = ((pnlBackground.Height > pnlDraw.Height) ? false : true);
            panelBottom.Visible = ((pnlBackground.Width > pnlDraw.Width) ? false : true);
            if (!panelBottom.Visible)
            {
                splitContainerRight.Panel2Collapsed = true;
            }
            else
            {
                splitContainerRight.Panel2Collapsed = false;
            }   
        }

        /// <summary>
        /// 判断所选模板的大小是否合适,不合适,则弹出要求重新选择的消息;
        /// </summary>
        /// <returns>是否超出范围:超出返回TRUE;否则返回FALSE</returns>
        public bool IsOutOffRange()
        {
            bool result = false;
            // The page rectangle is taken from PaperSize in millimetres with its origin at 0, 0.
            Rectangle rect = new Rectangle(0, 0, TplHeadInfo.PaperSize.Width, TplHeadInfo.PaperSize.Height);
            foreach (DrawObject dw in drawArea.GraphicsList.DrawList)
            {
                // Table wrapper objects are skipped; their member drawings are in the list and are
                // checked on their own.
                if (dw is DrawTableProperty)
                {
                    continue;
                }
                // Every drawing is tested, even after a failure has been found, but a single one
                // outside the page is enough to make the result true.
                if (!dw.Contains(rect))
                {
                    result = true;
                }
            }

            // The warning is shown here, so callers do not show one of their own.
            if (result)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_CONTROLOUTOFFRANGE"));
            }
            return result;
        }


        /// <summary>
        /// 用总控制器保存均内部调用该方法
        /// </summary>
        private bool SaveTemplate(BusinessObjList bsObjList, GraphicsList gList,
                                        string docName, TplHeadInfo tplHeadInfo)
        {

            bool res = false;


            if (drawArea != null)
            {
                // Any open text box is removed before saving, the same step that editing, printing
                // and zooming take first.
                drawArea.RemoveTextBox();
            }
            // Drawings outside the page trigger IsOutOffRange's message and then a continue prompt
            // whose default is Cancel; anything other than OK aborts the save.
            if (IsOutOffRange())
            {
                DialogResult dr = MessageBox.Show(ResourceManager.GetString("IDS_PRINT_SAVECONTINUEORNOT"), ResourceManager.GetString("IDS_PRINT_CONTROLOUTOFFRANGE"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (DialogResult.OK != dr)
                {
                    return false;
                }
            }

            ArrayList al = new ArrayList();
            //获取业务对象
            foreach (DrawBusinessObjs dbo in bsObjList.ObjList)
            {
                al.Add(dbo);
            }
            //如果表格的成员没有出现在Graphics里面，就把它从表格类中去掉
            foreach (DrawTableProperty dtp in drawArea.TableList)
            {
                // Members that have left the graphics list are first dropped from the table, and a
                // table left with no members is not saved.
                DeleteObj(gList, dtp);
                if (dtp.subObjs.Count != 0)
                {
                    al.Add(dtp);
                }
            }
            foreach (DrawObject dwobj in gList.DrawList)
            {
                //把不是ＴａｂｌｅＰｒｏｐｅｒｔｙ对象,并且不属于ｔａｂｌｅ的ｍｅｍｂｅｒ放入
                if (!(dwobj is DrawTableProperty) && !IsMemberOfTable(dwobj)
                   && !bsObjList.ContainDrawObj(dwobj))
                {
                    al.Add(dwobj);
                }
            }
            // Validation uses the template name derived from the target path; any error text is
            // shown and the save is abandoned.
            string strErrorMessage = ValidateService.ValidateTemplate(TemplateNameService.TryGetTemplateName(docName), al); // 检查模板的容错性
            if (!string.IsNullOrEmpty(strErrorMessage ))
            {
                MessageBox.Show(strErrorMessage);
                return false;
            }

            TemplateWriter tw = new TemplateWriter();
            res = tw.Write(al, docName, tplHeadInfo);
            // Only a successful write clears the change flag, removes the title star and ends
            // new-template mode.
            if (res)
            {
                isChanged = false;
                RemoveStar();
                isNew = false;
            }
            return res;
        }

        /// <summary>
        ///梳理图形和表格的关系
        /// </summary>
        /// <param name="gList"></param>
        /// <param name="tableProp"></param>
        private static void DeleteObj(GraphicsList gList, DrawTableProperty tableProp)
        {
            // Stale members are collected first and removed afterwards, because removing items
            // from subObjs while enumerating it would make the enumeration throw.
            List<DrawObject> tmp = new List<DrawObject>();
            foreach (DrawObject d in tableProp.subObjs)
            {
                if (!gList.DrawList.Contains(d))
                {
                    tmp.Add(d);
                }
            }
            foreach (DrawObject dwobj in tmp)
            {
                tableProp.subObjs.Remove(dwobj);
            }
        }

        private bool IsMemberOfTable(DrawObject o)
        {
            bool res = false;

            // Every table is checked; an object in any table's member list counts as a member.
            foreach (DrawTableProperty dtp in drawArea.TableList)
            {
                if (dtp.subObjs.Contains(o))
                {
                    res = true;
                }
            }
            return res;
        }

        public void PrintTemplate()
        {
            if (drawArea != null)
            {
                drawArea.RemoveTextBox();
            }
            // The print and preview helpers both read the whole graphics list and lay it out with
            // the current header.
            PrintCustomTemplate printCustomTemplate = new PrintCustomTemplate();
            printCustomTemplate.LoadTemplateData(drawArea.GraphicsList);
            printCustomTemplate.PrintTemplate(tplHeadInfo);
        }
        public void RefreshDrawArea()
        {
            drawArea.Refresh();
        }
        private void MakeTemplateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //释放一个窗口资源
            tplHeadInfo = null;
            // The graphics list is cleared while drawArea can still be reached, and only then is
            // drawArea itself released.
            drawArea.GraphicsList = null;
            drawArea = null;
            bsObjInfo = null;
            drawBsObj = null;
        }
        public void PreviewTemplate()
        {
            if (drawArea != null)
            {
                drawArea.RemoveTextBox();
            }
            // Preview follows the same steps as PrintTemplate, but ends in the preview call.
            PrintCustomTemplate printCustomTemplate = new PrintCustomTemplate();
            printCustomTemplate.LoadTemplateData(drawArea.GraphicsList);
            printCustomTemplate.PreviewTemlate(tplHeadInfo);
        }
        private void MakeTemplateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are checked; other close reasons close without a
            // prompt.
            if (e.CloseReason == CloseReason.UserClosing)
            {

                // dr starts as No, so an unchanged window closes without being asked.
                DialogResult dr = DialogResult.No;
                string msg = null;
                string caption = null;
                // The prompt text depends on the mode.
                switch (makeFormType)
                {
                    case MakeFormType.Template:
                        msg = ResourceManager.GetString("IDS_PRINT_SAVETEMPLATEORNOT");
                        caption = ResourceManager.GetString("IDS_PRINT_TEMPLATEEXIT");
                        break;
                    case MakeFormType.BusinessObj:
                        msg = ResourceManager.GetString("IDS_PRINT_SAVEBUSINESSORNOT");
                        caption = ResourceManager.GetString("IDS_PRINT_BUSINESSEXIT");
                        break;
                    default:
                        break;
                }
                if (isChanged)
                {
                    dr = MessageBox.Show(msg, caption, 
                                                   MessageBoxButtons.YesNoCancel,
                                                   MessageBoxIcon.Question,
                                                   MessageBoxDefaultButton.Button1);
                }
                bool res;
                switch (dr)
                {
                    // Yes runs SaveTemplate(); a false result (a cancelled dialog, a failed
                    // validation or a refused save) cancels the close. Cancel always keeps the
                    // window open.
                    case DialogResult.Yes:
                        res = SaveTemplate();
                        if (!res)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            e.Cancel = false;
                        }
                        break;
                    case DialogResult.No:
                        e.Cancel = false;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    default:
                        break;
                }
            }
        }
        private void MakeTemplateForm_Paint(object sender, PaintEventArgs e)
        {

            // On every paint the scroll-bar visibility is recomputed from the panel sizes.
            splitContainerRight.Visible = ((pnlBackground.Height > pnlDraw.Height) ? false : true);
            panelBottom.Visible = ((pnlBackground.Width > pnlDraw.Width) ? false : true);
            if (!panelBottom.Visible)
            {
                splitContainerRight.Panel2Collapsed = true;
            }
            else
            {
                splitContainerRight.Panel2Collapsed = false;
            }
            // When a bar is hidden, the page and its ruler go back to zero on that axis, so that
            // no scroll offset remains that the user can no longer undo.
            if (!panelBottom.Visible)
            {
                pnlDraw.Left = 0;
                hRulerControl.Left = 0;
            }
            if (!splitContainerRight.Visible)
            {
                pnlDraw.Top = 0;
                vRulerControl.Top = 0;
            }
        }

        /// <summary>
        /// 另存为业务对象
        /// 1.定义不可以为空
        /// 2.定义为某个大类
        /// </summary>
        /// <returns></returns>
        public bool SaveAsBussinessObj()
        {
            // BusinessObj mode only; template windows get a message and false.
            if (makeFormType != MakeFormType.BusinessObj)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILESAVE"));
                return false;
            }
            //错误的业务对象路径
            if (string.IsNullOrEmpty(bsFilePath))
            {
                return false;
            }

            // Index 1 selects the user file of the pair; new business objects are written only
            // there.
            const int indexOfUserFile = 1;

            BsObjSaveInfoFrom frm = new BsObjSaveInfoFrom();
            if (DialogResult.OK != frm.ShowDialog())
            {
                return false;
            }
            // An invalid dialog entry returns false without a message.
            if (!frm.Valid)
            {
                return false;
            }
            BsObjType bt = frm.BsObjType;
            string typeName = frm.TypeName;
            PaperType paper = frm.PaperType;
            bool res = true;

            if (string.IsNullOrEmpty(typeName))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_TYPENAMENOTNULL"));
                return false;
            }

            // Both the system and the user file are searched, so a new name must not clash with
            // either one.
            string[] fileNames = GetFilePathsByBsType(bt);
            bool isExisted = TypeNameIsExist(typeName, fileNames);

            if (!isExisted)
            {
                // The new business object takes every drawing currently in the graphics list.
                drawBsObj = new DrawBusinessObjs();
                drawBsObj.TypeName = typeName;
                drawBsObj.Paper = paper;
                foreach (DrawObject dwObj in drawArea.GraphicsList.DrawList)
                {
                    drawBsObj.ObjList.Add(dwObj);
                }
                bsObjInfo.Name = drawBsObj.TypeName;
                res = WriteBsObj(drawBsObj, fileNames, indexOfUserFile);
            }
            else
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSEXISTED"));
                res = false;
            }
            // On success the title becomes the type name and the change mark is removed.
            if (res)
            {
                this.isChanged = false;
                this.Text = drawBsObj.TypeName;
                RemoveStar();
            }
            return res;
        }
        

        /// <summary>
        /// 保存业务对象
        /// 1. 如果是新建的业务对象直接弹出,另存为窗口
        /// 2. 如果不是新建的业务对象直接写入
        /// 3. 如果类型不存在,则添加到;
        /// </summary>
        /// <returns></returns>
        public bool SaveBussinessObj()
        {
            // BusinessObj mode only, as in SaveAsBussinessObj.
            if (makeFormType != MakeFormType.BusinessObj)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILESAVE"));
                return false;
            }
            if (string.IsNullOrEmpty(bsFilePath))
            {
                return false;
            }
            bool res = true;

            const int indexOfSystemFile = 0;
            const int indexOfUserFile = 1;
            // An object already in memory is updated where it is; without one, the save-as path
            // runs.
            if (drawBsObj != null)
            {
                string[] fileNames = GetFilePathsByBsType(bsObjInfo.BsType);
                // Type names found in the system file (index 0) cannot be overwritten; only
                // entries in the user file are refreshed.
                if (TypeNameIsExist(drawBsObj.TypeName, new string[] { fileNames[indexOfSystemFile] }))
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSCANNOTCHANGE"));
                    return false;
                }
                else
                {
                    res = RefreshBsObj(drawBsObj, fileNames, indexOfUserFile);
                }
            }
            else
            {
                res = SaveAsBussinessObj();
            }

            if (res)
            {
                this.isChanged = false;
                RemoveStar();
            }
            return res;
        }
        /// <summary>
        /// 判断类型是否已经存在
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="fileNames"></param>
        /// <returns></returns>
        public static bool TypeNameIsExist(string typeName, string[] fileNames)
        {
            bool res = false;
            // Files that do not exist, or that have no BusinessObjs nodes, are skipped.
            foreach (string fileName in fileNames)
            {
                // Files that do not exist are skipped.
                if (File.Exists(fileName))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(fileName);
                    XmlElement root = xmlDoc.DocumentElement;
                    // Only BusinessObjs elements directly under the root are compared, and
                    // TypeName must match exactly, including case.
                    XmlNodeList bsObjs = root.SelectNodes("BusinessObjs");
                    if (bsObjs.Count == 0)
                    {
                        continue;
                    }
                    foreach (XmlNode xmlNode in bsObjs)
                    {
                        XmlElement xmlElement = xmlNode as XmlElement;

                        if (xmlElement.GetAttribute("TypeName").Equals(typeName))
                        {
                            res = true;
                            // The break leaves only the inner loop; later files are still loaded,
                            // but res stays true.
                            break;
                        }
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// 根据业务对象类型返回相应的业务对象文件名数组
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        private string[] GetFilePathsByBsType(BsObjType bt)
        {
            string[] bsObjFileName = null;
            switch (bt)
            {
                // bt must be Head, Body or Tail; for any other value bsObjFileName stays null and
                // reading its Length throws.
                case BsObjType.Head:
                    bsObjFileName = headBsObjFileName;
                    break;
                case BsObjType.Body:
                    bsObjFileName = bodyBsObjFileName;
                    break;
                case BsObjType.Tail:
                    bsObjFileName = tailBsObjFileName;
                    break;
                default:
                    break;
            }
            // Two full paths are returned, system file first and user file second.
            string[] bsObjFilePath = new string[bsObjFileName.Length];
            for (int i = 0; i < bsObjFileName.Length; i++)
            {
                bsObjFilePath[i] = bsFilePath + "\\" + bsObjFileName[i];
            }
            return bsObjFilePath;
        }
        private bool WriteBsObj(DrawBusinessObjs bsObj, string[] fileNames, int indexOfUserFile)
        {
            bool res = true;
            // The user file is loaded, the business object node is written into it, and the file
            // is saved, in that order.
            TemplateWriter templateWriter = new TemplateWriter();
            if (fileNames.Length >= indexOfUserFile)
            {
                //加载需要写入的文件
                templateWriter.Load(fileNames[indexOfUserFile]);
                //写入业务对象节点;
                templateWriter.WriteObj(bsObj);
                //保存业务对象文件;
                templateWriter.Save();
            }
            else
            {
                res = false;
            }
            return res;
        }
        private bool RefreshBsObj(DrawBusinessObjs bsObj, string[] fileNames, int indexOfUserFile)
        {
            bool res = true;
            TemplateWriter templateWriter = new TemplateWriter();
            if (fileNames.Length >= indexOfUserFile)
            {
                //加载需要写入的文件
                templateWriter.Load(fileNames[indexOfUserFile]);
                // Objects deleted from the canvas are collected first and removed afterwards, so
                // the collection is not changed while it is enumerated. Only removals are
                // mirrored; drawings added to the canvas since then are not put into ObjList here.
                List<DrawObject> toBeRemove = new List<DrawObject>();
                //找出要删除的控件;
                foreach (DrawObject dwObj in bsObj.ObjList)
                {
                    if (!drawArea.GraphicsList.DrawList.Contains(dwObj))
                    {
                        toBeRemove.Add(dwObj);
                    }
                }
                //删除控件;
                foreach (DrawObject dwObj in toBeRemove)
                {
                    bsObj.ObjList.Remove(dwObj);
                }
                //更新业务对象;
                templateWriter.RefreshBsObj(bsObj);
                //保存业务对象文件;
                templateWriter.Save();
            }
            else
            {
                res = false;
            }
            return res;
        }
        /// <summary>
        /// 高度，位置相同
        /// </summary>
        public void HorizontalSame()
        {
            // Horizontal and Vertical select which spacing the draw area makes equal among the
            // selected objects.
            drawArea.AdjustDistance(SameDistance.Horizontal);
        }
        /// <summary>
        /// 宽度，垂直位置相同
        /// </summary>
        public void VerticalSame()
        {
            drawArea.AdjustDistance(SameDistance.Vertical);
        }
        /// <summary>
        /// 插入表
        /// </summary>
        /// <param name="para"></param>
        public void InsterTable(TablePara para)
        {
            // The table parameters are passed straight to the draw area.
            drawArea.InsterTable(para);
        }



        public void CreateNewTemplate(TemplateInfo info)
        {
            // A null info or a null header leaves the window unchanged.
            if (info == null)
            {
                return;
            }
            if (info.TplHeadInfo == null)
            {
                return;
            }
            tplHeadInfo = info.TplHeadInfo;
            // The page is sized from the new header before the business objects are placed.
            SetPageSize(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);

            DrawBusinessObjs dboH = null;
            if (!string.IsNullOrEmpty(info.HeadBsObjName))
            {
                // Each named business object is read only from the system file (index 0) of its
                // kind, with the header's paper type; a blank name or no match adds nothing.
                dboH = TemplateReader.ReadDrawBusinessObjs(bsFilePath + "\\" + headBsObjFileName[0], info.HeadBsObjName, tplHeadInfo.PaperType);
            }
            if (dboH != null)
            {
                drawArea.AddNewBsObj(dboH);
            }

            DrawBusinessObjs dboB = null;
            if (!string.IsNullOrEmpty(info.BodyBsObjName))
            {
                dboB = TemplateReader.ReadDrawBusinessObjs(bsFilePath + "\\" + bodyBsObjFileName[0], info.BodyBsObjName, tplHeadInfo.PaperType);
            }
            if (dboB != null)
            {
                drawArea.AddNewBsObj(dboB);
            }

            DrawBusinessObjs dboT = null;
            if (!string.IsNullOrEmpty(info.TailBsObjName))
            {
                dboT = TemplateReader.ReadDrawBusinessObjs(bsFilePath + "\\" + tailBsObjFileName[0], info.TailBsObjName, tplHeadInfo.PaperType);
            }
            if (dboT != null)
            {
                drawArea.AddNewBsObj(dboT);
            }
        }
        public bool DeleteTemplate()
        {
            bool res = false;
            DialogResult dr = MessageBox.Show(ResourceManager.GetString("IDS_PRINT_SURETODELETE"), ResourceManager.GetString("IDS_PRINT_TEMPLATEDELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // Yes deletes; No and any other result return false.
            switch (dr)
            {
                case DialogResult.Yes:
                    return DoDelete();
                case DialogResult.No:
                    return false;
                default:
                    break;
            }
            return res;
        }

        private bool DoDelete()
        {
            bool res = false;
            // The window is disposed in both branches. The file is deleted after disposing, and a
            // missing file still counts as success.
            if (File.Exists(docName))
            {
                this.Dispose();
                try
                {
                    File.Delete(docName);
                    res = true;
                }
                catch (Exception exc)
                {
                    ExceptionLog.WriteToLogFile(exc);
                    res = false;
                }
               
            }
            else
            {
                this.Dispose();
                res = true;
            }
            return res;
        }
        public void AddStar()
        {
            // The star is added only while changes are pending, and only once; "Report" becomes
            // "*Report".
            if (isChanged)
            {
                if (!this.Text.Contains("*"))
                {
                    this.Text = "*" + this.Text;
                }
            }

        }

        public void RemoveStar()
        {
            if (this.Text == null)
            {
                return;
            }
            // TrimStart removes every leading star, so "**Report" becomes "Report"; nothing
            // changes while changes are still pending.
            if ((!isChanged) && this.Text.Contains("*"))
            {
                this.Text = this.Text.TrimStart(new char[] { '*' });
            }
        }

        /// <summary>
        /// 保存3107模板到指定的位置
        /// </summary>
        public bool Save3107Tpl()
        {
            bool res = false;
            Tpl3107Info tpl3107Info = new Tpl3107Info();
            // The 3107 settings come from a dialog, and an invalid entry ends the save with false.
            DialogResult dr = tpl3107Info.ShowDialog();
            if (DialogResult.OK != dr)
            {
                return false;
            }
            if (!tpl3107Info.Valid)
            {
                return false;
            }

            Tpl3107Converter printFormatConvert = new Tpl3107Converter(tpl3107Info);

            //保存界面上的模板，以便转换.
            if (SaveAsTemplate())
            {
                string strNewDocName = GetTplDocName();
                res = printFormatConvert.TplTo3107(strNewDocName,docName);
            }
           
            return res;
        }
        /// <summary>
        /// 保存5500plus模板
        /// </summary>
        public bool Save5500Plus()
        {
            bool res = false;

            //检查ID是否合法,只有保存为一个切实可用的文件时,才有这个功能
            if (!Tpl55Converter.Tpl55IdValid(drawArea.GraphicsList.DrawList, printIDManager, MainForm.AssistantIdManager))
            {
                drawArea.Refresh();
                return false;
            }

            Tpl55Converter tpl5500 = new Tpl55Converter();

            HeadBottomTypeForm headBottomTypeForm = new HeadBottomTypeForm();
            if (DialogResult.OK != headBottomTypeForm.ShowDialog())
            {
                return false;
            }

            // The head/bottom type from the dialog is set on the converter before conversion.
            tpl5500.HeadBottomType = headBottomTypeForm.HeadBottomType;
            //保存界面上的模板，以便转换.
            if (SaveAsTemplate())
            {
                string strNewDocName = GetTplDocName();
                tpl5500.ReportType = ReportType.Count;

                res = tpl5500.TplTo5500Plus(strNewDocName,docName);
            }
            return res;
        }
        //Save As.Tpl
        private string GetTplDocName()
        {
            string strNewDocName = null;
            try
            {
                // Replace is case-sensitive and replaces every ".xml" in the path; "D:\T\cbc.xml"
                // becomes "D:\T\cbc.tpl", while a name ending in ".XML" stays unchanged.
                strNewDocName = docName.Replace(".xml", ".tpl");
            }
            catch (ArgumentNullException e)
            {
                ExceptionLog.WriteToLogFile(e);
                strNewDocName = docName + ".tpl";
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                strNewDocName = docName + ".tpl";
            }
            return strNewDocName;       
        }

        public string GetZoom()
        {
            // The factor becomes a whole percent, so 0.75 gives "75%".
            int i = Convert.ToInt32(zoom * 100);
            return i.ToString() + "%";
        }
        public void RefreshTemplate()
        {
            // The edits are discarded: the flag and the star are cleared before reloading.
            if (isChanged)
            {
                isChanged = false;
                RemoveStar();
            }
            // 清理 redo 和 undo 记录
            drawArea.ClearHistory();
            drawArea.CleanDrawObject();
            drawArea.BsObjList.InitBsObjList();
            OpenTemplate(docName,false);
        }

        /// <summary>
        /// 自动保存当前模板
        /// 仅适用于模板方式，业务对象方式不保存
        /// 业务对象通过append加入后，不影响模板中的业务对象
        /// 保存前检查改变标志，如果模板已经保存或没有修改，不再保存 
        /// </summary>
        /// <returns>保存是否成功</returns>
        public bool SaveCurrentTemplate()
        {
            try
            {
                // 业务对象方式，不保存 
                if (makeFormType != MakeFormType.Template)
                {
                    return false;
                }

                // 没有修改，不保存
                if (!isChanged)
                {
                    return true;
                }
                

                // Writes to the current docName with no dialog; the out-of-range and validation
                // messages can still appear.
                return SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList,
                                                    docName, tplHeadInfo);
            }
            catch (Exception exc)
            {
                ExceptionLog.WriteToLogFile(exc);
                // Exceptions are logged; critical ones, as ExceptionHelper decides, are rethrown
                // and the rest become false.
                if (ExceptionHelper.IsCritialException(exc))
                {
                    throw;
                }
                return false;
            }
        }
    }
}
