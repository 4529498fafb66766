/*
 * A design canvas for print templates: it holds a GraphicsList of draw objects, paints them scaled
 * by a zoom factor, and hands left-button mouse events to the tool chosen by activeTool. Edits
 * follow one pattern: a CommandChangeState snapshot is taken before the change, NewState is called
 * after it, and AddCommandToHistory pushes the command so UndoManager can undo or redo it. Copy
 * and paste go through a static CopyManager, while tableList keeps table property objects and
 * their header and statistics cells, and RefreshTable re-syncs these on every paint. Property
 * edits arrive by name through ChangeSelectObjProperty, and special picture rectangles for the
 * hospital logo and the barcode get their own insert methods. The constructor only builds the
 * designer components, so Initialize must run before any mouse handler, undo call or tool use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using PrintPlatform.TemplateConverter;
using PrintPlatform.DrawObjs;
using PrintPlatform.Common;
using PrintPlatform.TemplateManager;
using PrintPlatform.IDManager;
using Quavito.Hematology.Utility;

namespace CustomPrintTemplate
{
    internal partial class DrawArea : Quavito.Hematology.PublicControls.ModulePanel
    {
        #region Private static constant
        /// <summary>
        /// These paths are relative, so they resolve against the process's current directory.
        /// GetHospitalLogo creates this folder on demand, and the logo is always saved or copied to
        /// the one fixed file below it, which every template shares.
        /// </summary>
        private const string TemplateLibPath = ".\\PrintTemplate";
        private const string HospitalLogoPath = ".\\PrintTemplate\\HopitalLogo.bmp";
        /// <summary>
        /// Marks a DrawPicRect as the hospital logo. HandlePicFileName, HasHospitalLogo and
        /// InsterHoopitalLogo compare against it with exact string equality. The two maximums are
        /// in mm, because they are compared with PixToDoubleMm results and passed to SetWidth and
        /// SetHeight.
        /// </summary>
        private const string HospitalLogoPrintID = "PRINTID_HOSPITAL_LOGO";
        private const int HosptialLogoMaxWidth = 100;
        private const int HosptialLogoMaxHeight = 100;

        /// <summary>
        /// Marks the barcode placeholder, and HasBarcodePrintIDControl uses it to allow only one.
        /// InsertBarcode measures the right margin from the paper's right edge to the rectangle's
        /// left edge, so a 30 mm wide box at 40 mm leaves 10 mm clear on the right.
        /// </summary>
        private const string BarcodePrintID = "PRINTID_SAMPLEINFO_SAMPLEBARCODE";
        private const int barcodeRectWidth = 30; // unit: mm
        private const int barcodeRectHeight = 15; // unit: mm
        private const int barcodeRectTopMargin = 5; // unit: mm
        private const int barcodeRectRightMargin = 40; // unit: mm
        #endregion

        #region Private bussiness objects
        /// <summary>
        /// bsObjList gets its entries from AddNewBsObj and is trimmed by Delete. tableList holds
        /// table property objects whose subObjs hold their header and statistics cells, and
        /// RefreshTable keeps both pointing at the instances now in graphicsList.
        /// </summary>
        private BusinessObjList bsObjList = null; // 业务对象键表
        private List<DrawTableProperty> tableList = null;  // 打印单元表格键表
        #endregion

        /// <summary>
        /// Static, so every DrawArea in the process shares one copy store: objects copied on one
        /// canvas can be pasted onto another.
        /// </summary>
        private static CopyManager copyManager = new CopyManager();

        /// <summary>
        /// Last mouse position with the zoom removed by BackTrackMouse. Mouse down, mouse move and
        /// the logo and barcode inserts update it; panning takes its deltas from it, and the
        /// context menu's Opening handler hit-tests with it.
        /// </summary>
        private Point lastPoint;
        /// <summary>
        /// Pan offsets in unzoomed pixels, built up by left-dragging while panning is set.
        /// </summary>
        private int panX;
        private int panY;
        private Boolean panning;
        private GraphicsList graphicsList;
        /// <summary>
        /// Cast to int and used as an index into tools, so each DrawToolType value must match the
        /// slot filled for it in Initialize.
        /// </summary>
        private DrawToolType activeTool;
        private Tool[] tools;
        /// <summary>
        /// Scale factor that Paint applies and BackTrackMouse inverts. Setting it through Zoom does
        /// not repaint on its own.
        /// </summary>
        private float zoom = 1.0f;
        private MakeTemplateForm owner;
        private UndoManager undoManager;
        /// <summary>
        /// One RichTextBox reused for every in-place text edit. Whether it is in Controls is what
        /// ProcessCmdKey treats as edit mode, and removing it writes its text back through
        /// DrawArea_ControlRemoved.
        /// </summary>
        private RichTextBox textBox;

        #region Set Refresh property window delegate
        /// <summary>
        /// Static, so a subscriber receives raises from every DrawArea instance. The handlers pass
        /// graphicsList.LastSelected, which is null when nothing is last selected.
        /// </summary>
        public static event DelegateEventRefreshProperty EventRefreshProperty;
        #endregion

        #region Refresh draw area delegate
        public static event DelegateEventRefreshDrawArea EventRefreshDrawArea;
        #endregion

        /// <summary>
        /// Initialize replaces any list assigned here earlier with a new empty one.
        /// </summary>
        public BusinessObjList BsObjList
        {
            get { return this.bsObjList; }
            set { this.bsObjList = value; }
        }

        /// <summary>
        /// InsterTable recreates the list if it is null, and RefreshTable and CleanDrawObject skip
        /// a null list.
        /// </summary>
        public List<DrawTableProperty> TableList
        {
            get
            {
                return this.tableList;
            }
            set
            {
                this.tableList = value;
            }
        }
        
        public float Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                zoom = value;
            }
        }
        public Boolean Panning
        {
            get
            {
                return panning;
            }
            set
            {
                panning = value;
            }
        }
        public int PanX
        {
            get
            {
                return panX;
            }
            set
            {
                panX = value;
            }
        }
        public int PanY
        {
            get
            {
                return panY;
            }
            set
            {
                panY = value;
            }
        }
        public MakeTemplateForm Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }
        public DrawToolType ActiveTool
        {
            get
            {
                return activeTool;
            }
            set
            {
                activeTool = value;
            }
        }
        public GraphicsList GraphicsList
        {
            get
            {
                return graphicsList;
            }
            set
            {
                graphicsList = value;
            }
        }
        /// <summary>
        /// False until Initialize creates the undo manager; CanRedo behaves the same way.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return undoManager != null && undoManager.CanUndo;
            }
        }
        public bool CanRedo
        {
            get
            {
                return undoManager != null && undoManager.CanRedo;
            }
        }

        /// <summary>
        /// WinForms treats arrow keys as navigation keys that move focus before KeyDown sees them.
        /// Catching them here sends them to DrawArea_KeyDown, and returning true marks them
        /// handled. keyData includes modifiers, so only plain arrows match; Shift+Left and similar
        /// go on to base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the in-place editor is shown, every key takes the normal path, so the arrows
            // move the caret in the text box and not the selected objects.
            if (this.Controls.Contains(textBox))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (Keys.Left == keyData
                || Keys.Right == keyData
                || Keys.Up == keyData
                || Keys.Down == keyData)
            {
                DrawArea_KeyDown(this, new KeyEventArgs(keyData));

                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Builds only the designer parts; graphicsList, tools and undoManager stay null until
        /// Initialize runs.
        /// </summary>
        public DrawArea()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the drawing canvas
        /// </summary>
        public void Initialize(MakeTemplateForm owner)
        {
            // Double-buffered user painting, because Paint refills the whole surface and redraws
            // every object each time.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            this.Owner = owner;

            // Initially, use the pointer tool
            this.activeTool = DrawToolType.Pointer;

            // Create the graphic objects list
            this.graphicsList = new GraphicsList();

            this.bsObjList = new BusinessObjList();

            this.tableList = new List<DrawTableProperty>();

            // Bound to the list created just above. AddCommandToHistory, Undo, Redo and
            // ClearHistory call it without a null check, so they need Initialize to have run
            // first.
            this.undoManager = new UndoManager(this.graphicsList);

            // Define the array of tools used with this drawing canvas
            this.tools = new Tool[13];
            //Order is important. See DrawToolType
            this.tools[0] = new ToolPointer();
            // Each slot's index equals its (int)DrawToolType value. The mouse handlers index this
            // array directly, so a tool value of 13 or more throws IndexOutOfRangeException.
            this.tools[1] = new ToolLine();
            this.tools[2] = new ToolRectEdit();
            this.tools[3] = new ToolRectLable();
            this.tools[4] = new ToolRectTitle();
            this.tools[5] = new ToolRectPic();
            this.tools[6] = new ToolBusinessObjs();
            this.tools[7] = new ToolTable();
            this.tools[8] = new ToolStrip();
            this.tools[9] = new ToolParamTable();
            this.tools[10] = new ToolChromaTable();
            this.tools[11] = new ToolParamTableEx();
            this.tools[12] = new ToolColorLump();

            // Created once and left out of Controls until a double-click lands on a text
            // rectangle.
            this.textBox = new RichTextBox();
        }

        /// <summary>
        /// Add a new Command to the undoManager  to support undo/merge
        /// </summary>
        /// <param name="command">The command to add </param>
        public void AddCommandToHistory(Command command)
        {
            // Throws NullReferenceException if Initialize has not run yet, because undoManager is
            // still null.
            undoManager.AddCommandToHistory(command);
        }

        /// <summary>
        /// Asks for a type name in a modal dialog, then reads the first file in fileNames that
        /// exists and gives a non-null DrawBusinessObjs. That object is put at the front of
        /// BsObjList and its drawing objects are placed on the canvas through the other overload.
        /// Returns true only when one file was loaded.
        /// </summary>
        public bool AddNewBsObj(string[] fileNames, PaperType paperType)
        {
            bool ret = false;
            BsObjInfoForm frm = new BsObjInfoForm();
            frm.FileNames = fileNames;
            DialogResult dlgRst = frm.ShowDialog();
            // Cancelling, an empty type name or a null fileNames returns false with no message.
            // The error message is shown only after real files were tried and none gave an object.
            if (dlgRst != DialogResult.OK)
            {
                return false;
            }

            if (frm.TypeName == null || frm.TypeName.Length == 0)
                return false;

            if (fileNames == null)
                return false;

            // The break after the first success means later files are ignored. Insert(0, …) puts
            // the newest business object at index 0.
            foreach (string strFileName in fileNames)
            {
                if (System.IO.File.Exists(strFileName))
                {
                    DrawBusinessObjs drawBsObj = TemplateReader.ReadDrawBusinessObjs(strFileName, frm.TypeName, paperType);
                    if (drawBsObj != null)
                    {
                        this.BsObjList.Insert(0, drawBsObj);
                        AddNewBsObj(drawBsObj);
                        ret = true;
                        break;
                    }
                }
            }

            if (!ret)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSERROR"));
            }
            return ret;
        }

        /// <summary>
        /// Adds every object of the business object as selected and pushes one CommandPaste over
        /// the whole ObjList, so the group goes into history as a single command. Capture holds the
        /// mouse on this control after the insert.
        /// </summary>
        public void AddNewBsObj(DrawBusinessObjs drawBsObj)
        {
            if (drawBsObj == null)
                return;

            foreach (DrawObject o in drawBsObj.ObjList)
            {
                o.IsSelected = true;
                this.GraphicsList.Add(o);
            }

            this.Capture = true;

            CommandPaste commandPaste = new CommandPaste(drawBsObj.ObjList);

            SetDirty();
            this.Refresh();
            AddCommandToHistory(commandPaste);
        }

        /// <summary>
        /// Clear the command history
        /// </summary>
        public void ClearHistory()
        {
            undoManager.ClearHistory();
        }

        /// <summary>
        /// Undo the last edit
        /// </summary>
        public void Undo()
        {
            // Undo can restore or remove objects, so LastSelected is worked out again from the
            // current selection before repainting; Redo does the same.
            undoManager.Undo();
            GetLastSelected();
            this.Refresh();
        }

        /// <summary>
        /// Walks Selection and keeps the last object it yields. For a selection yielding A, B, C,
        /// LastSelected becomes C; an empty selection sets it to null.
        /// </summary>
        private void GetLastSelected()
        {
            if (0 == (this.GraphicsList.SelectionCount))
            {
                this.GraphicsList.LastSelected = null;
            }
            else
            {
                foreach (DrawObject o in this.GraphicsList.Selection)
                {
                    this.GraphicsList.LastSelected = o;
                }
            }
        }
        /// <summary>
        /// Redo the last undo
        /// </summary>
        public void Redo()
        {
            undoManager.Redo();
            GetLastSelected();
            this.Refresh();
        }

        public void SetDirty()
        {
        }

        /// <summary>
        /// Uses the same hit-and-select rule as contextMenuStripDrawArea_Opening, but turns the raw
        /// event coordinates straight into mm without calling BackTrackMouse.
        /// </summary>
        private void OnContextMenu(MouseEventArgs e)
        {
            Point location = new Point(UnitChange.PixToMmX(e.X), UnitChange.PixToMmY(e.Y));

            // Find the clicked object and select it
            // If there is not an object clicked this will clear the selection
            int count = this.GraphicsList.Count;
            DrawObject hitO = null;
            for (int i = 0; i < count; i++)
            {
                // A HitTest result of 0 counts as a hit, and the loop stops at the lowest index
                // that matches.
                if (this.GraphicsList[i].HitTest(location) == 0)
                {
                    hitO = this.GraphicsList[i];
                    break;
                }
            }

            if (hitO != null)
            {
                // Right-clicking an object that is already selected keeps the whole
                // multi-selection. Right-clicking an unselected one makes it the only selection.
                if (!hitO.IsSelected)
                {
                    this.GraphicsList.UnselectAll();
                }
                hitO.IsSelected = true;
                this.GraphicsList.LastSelected = hitO;
            }
            else
            {
                this.GraphicsList.UnselectAll();
            }

            this.Refresh();

            location.X += this.Left;
            location.Y += this.Top;
        }

        private void DrawArea_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The scale transform applies to the background fill and to everything graphicsList
            // draws. The pan offsets are not part of this transform.
            Matrix m = new Matrix();
            m.Scale(this.zoom, this.zoom, MatrixOrder.Append);
            e.Graphics.Transform = m;
            using (SolidBrush backgrd = new SolidBrush(Color.FromArgb(255, 255, 255)))
            {
                e.Graphics.FillRectangle(backgrd, ClientRectangle); 
                if (graphicsList != null)
                {
                    graphicsList.Draw(e.Graphics);
                }

                // Runs on every paint, so tableList and its cells are re-synced after any change
                // that replaced instances in graphicsList, such as undo or redo.
                RefreshTable();
            }
        }

        /// <summary>
        /// Backtrack the mouse to the original location (without zoom and pan)
        /// </summary>
        /// <param name="p">Orignal mouse position</param>
        /// <returns>Orignal position without the zoom and pan</returns>
        public Point BackTrackMouse(Point p)
        {
            // Applies the inverse of the paint transform, giving unzoomed pixels. At zoom 2, (100,
            // 50) becomes (50, 25). Callers convert the result to mm with UnitChange where they
            // need it.
            Point[] points = new Point[] { p };
            Matrix m = new Matrix();
            m.Scale(this.zoom, this.zoom, MatrixOrder.Append);
            m.Invert();
            m.TransformPoints(points);
            return points[0];
        }

        /// <summary>
        /// Handle the mouse down event
        /// Calls the active tool event handler 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawArea_MouseDown(object sender, MouseEventArgs e)
        {
            // Taking the editor out first fires DrawArea_ControlRemoved, which writes the typed
            // text into the object before the tool acts on this click.
            RemoveTextBox();

            // Recorded for every button. The right-button value is the one the context menu's
            // Opening handler hit-tests.
            lastPoint = BackTrackMouse(e.Location);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.tools[(int)this.activeTool].OnMouseDown(this, e);
                return;
            }

            // A right click stops panning and goes back to the pointer tool; the menu itself opens
            // through ContextMenuStrip.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (this.panning)
                {
                    this.panning = false;
                }

                this.ActiveTool = DrawToolType.Pointer;
            }
        }

        /// <summary>
        /// Handle the mouse move event
        /// Calls the active tool event handler 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawArea_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = BackTrackMouse(e.Location);

            // Pan example: lastPoint (40, 40) and p (45, 38) add 5 to panX and -2 to panY, and
            // Invalidate schedules a repaint.
            if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.None)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left && this.panning)
                {
                    if (p.X != lastPoint.X)
                    {
                        panX += p.X - lastPoint.X;
                    }
                    if (p.Y != lastPoint.Y)
                    {
                        panY += p.Y - lastPoint.Y;
                    }
                    this.Invalidate();
                }
                else
                {
                    // Moves with no button pressed reach the tool too. The tool gets the raw event
                    // arguments, not the back-tracked p.
                    this.tools[(int)this.activeTool].OnMouseMove(this, e);
                }
            }
            else
            {
                // Drags with any other button only reset the cursor.
                this.Cursor = Cursors.Default;
            }
            // Updated on every move, so each pan step measures only the distance since the
            // previous event.
            lastPoint = BackTrackMouse(e.Location);
        }
        /// <summary>
        /// Handle the mouse up event
        /// Calls the active tool event handler 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawArea_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the left button reaches the tool, but both refresh events are raised after any
            // button is released.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.tools[(int)this.activeTool].OnMouseUp(this, e);
            }

            if (graphicsList.LastSelected != null)
            {
                EventRefreshDrawArea();
            }

            // The property window gets LastSelected even when it is null, which is the case after
            // clicking empty space.
            EventRefreshProperty(graphicsList.LastSelected);
        }

        /// <summary>
        /// Lines the selection up on LastSelected's edge. Example: anchor LeftX 20 and object LeftX
        /// 35 give deltaX -15, so the object moves 15 left. Only the delta for the chosen axis is
        /// set and the other stays 0. For size formats both stay 0, so each object gets Move(0, 0).
        /// The anchor is in the selection itself and gets a delta of 0.
        /// </summary>
        private void FormatAlign(DrawObjFormat format)
        {
            int deltaX = 0;
            int deltaY = 0;
            int finalX = 0;
            int finalY = 0;

            foreach (DrawObject o in graphicsList.Selection)
            {
                switch (format)
                {
                    case DrawObjFormat.LeftAlign:
                        finalX = graphicsList.LastSelected.LeftX();
                        deltaX = finalX - o.LeftX();
                        break;
                    case DrawObjFormat.RightAlign:
                        finalX = graphicsList.LastSelected.RightX();
                        deltaX = finalX - o.RightX();
                        break;
                    case DrawObjFormat.TopAlign:
                        finalY = graphicsList.LastSelected.TopY();
                        deltaY = finalY - o.TopY();
                        break;
                    case DrawObjFormat.BottomAlign:
                        finalY = graphicsList.LastSelected.BottomY();
                        deltaY = finalY - o.BottomY();
                        break;
                }

                o.Move(deltaX, deltaY);
            }
        }

        /// <summary>
        /// Copies LastSelected's height, width or both onto every selected object, the anchor
        /// included. Align formats fall through the switch with no effect.
        /// </summary>
        private void FormatSize(DrawObjFormat format)
        {
            foreach (DrawObject o in graphicsList.Selection)
            {
                switch (format)
                {
                    case DrawObjFormat.SameHeight:
                        o.SetHeight(graphicsList.LastSelected.Height());
                        break;
                    case DrawObjFormat.SameWidth:
                        o.SetWidth(graphicsList.LastSelected.Width());
                        break;
                    case DrawObjFormat.SameSize:
                        o.SetHeight(graphicsList.LastSelected.Height());
                        o.SetWidth(graphicsList.LastSelected.Width());
                        break;

                }
            }
        }

        /// <summary>
        /// Both helpers run for every format, and each ignores formats outside its own switch. The
        /// snapshot is taken before either one moves anything, so one history command covers the
        /// whole change.
        /// </summary>
        public void ToolFormat(DrawObjFormat format)
        {
            if (graphicsList.LastSelected == null)
            {
                return;
            }

            CommandChangeState cmd = new CommandChangeState(this.GraphicsList);
            FormatAlign(format);
            FormatSize(format);

            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.Refresh();
            cmd.NewState(this.GraphicsList);

            AddCommandToHistory(cmd);
            cmd = null;
        }

        #region Copy/Paste/Delete 方法
        /// <summary>
        /// 复制选中对象到剪切板
        /// </summary>
        public void CopyObjs()
        {
            // Which objects are taken from graphicsList is up to CopyManager.
            copyManager.CopyObjs(graphicsList);
        }

        /// <summary>
        /// 粘贴剪切板中的对象到DrawArea
        /// </summary>
        public void PasteObjs()
        {
            // Objects are added in the order the copy store returns them, so LastSelected ends up
            // at the last one. Their selection state is whatever the copy store gave them.
            List<DrawObject> objList = copyManager.GetCopyObjes();
            foreach (DrawObject drawObj in objList)
            {
                graphicsList.Add(drawObj);
                this.GraphicsList.LastSelected = drawObj;
            }

            #region 撤销栈操作
            CommandPaste commandPaste = new CommandPaste(objList);
            SetDirty();
            this.Refresh();
            AddCommandToHistory(commandPaste);

            // Table bookkeeping runs only when the copy store holds a selected DrawTableProperty;
            // CheckTable then registers the pasted table.
            if (SelectTableForCopy())
            {
                CheckTable(objList);
            }
            #endregion
        }

        /// <summary>
        /// Uses only the first DrawTableProperty in the pasted list, and every matching pasted cell
        /// goes to it. Example: pasting a table property with PRINTID_TABLE_HEAD1,
        /// PRINTID_TABLE_HEAD2 and PRINTID_STAT_STATIS1 leaves those three cells as its subObjs.
        /// </summary>
        private void CheckTable(List<DrawObject> pastedObjs)
        {
            DrawTableProperty tableProDrawObj = null;
            foreach (DrawObject drawObj in pastedObjs)
            {
                if (drawObj is DrawTableProperty)
                {
                    tableProDrawObj = (DrawTableProperty)drawObj;
                    break;
                }
            }

            if (tableProDrawObj == null)
            {
                return;
            }

            tableProDrawObj.subObjs.Clear();
            // Every pasted cell whose PrintID contains either text is attached to the pasted table
            // property; the tables already on the canvas keep their own cells.
            foreach (DrawObject drawObj in pastedObjs)
            {
                if (drawObj.PrintID.Contains("PRINTID_TABLE_HEAD") || drawObj.PrintID.Contains("PRINTID_STAT_STATIS"))
                {
                    tableProDrawObj.subObjs.Add(drawObj);
                }
            }

            tableList.Add(tableProDrawObj);
        }

        /// <summary>
        /// 剪切选中对象，放入剪切板
        /// </summary>
        public void Cut()
        {
            // Copy runs first, while the selection still exists; Delete then removes the same
            // selection.
            CopyObjs();
            Delete();
        }

        /// <summary>
        /// 删除选中对象
        /// </summary>
        public void Delete()
        {
            // The delete command is built before DeleteSelection so it can still see the objects
            // to be removed. It is pushed to history only when something was actually deleted.
            CommandDelete commandDelete = new CommandDelete(this.GraphicsList);
            if (this.GraphicsList.DeleteSelection())
            {
                this.SetDirty();
                this.GraphicsList.LastSelected = null;
                this.Refresh();
                this.AddCommandToHistory(commandDelete);
            }

            // Runs even when nothing was deleted, and passes the objects that remain on the canvas
            // to BsObjList.Delete.
            this.BsObjList.Delete(this.GraphicsList.DrawList);
        }
        #endregion

        /// <summary>
        /// 调整几个选择绘画对象的间距
        /// </summary>
        /// <param name="sd">调整等间距的类型，横向调整还是纵向调整</param>
        public void AdjustDistance(SameDistance sd)
        {
            // Enum values other than Horizontal and Vertical have no effect.
            switch (sd)
            {
                case SameDistance.Horizontal:
                    HorizontalSame();
                    break;
                case SameDistance.Vertical:
                    VerticalSame();
                    break;
            }
            return;
        }

        // 按照横坐标大小从小到大的顺序，比较两点
        private static int CompareHorizontalLocation(Point scr, Point des)
        {
            // Returns -1, 0 or 1 for an ascending sort by X. List.Sort is not stable, so objects
            // with the same X can come out in either order.
            int order = 0;
            if (scr.X > des.X)
            {
                order = 1;
            }
            else if (scr.X == des.X)
            {
                order = 0;
            }
            else
            {
                order = -1;
            }
            return order;
        }

        // 按照横坐标大小从小到大的顺序，比较两点
        // driSrc 为两点中的第一点
        private static int CompareHorizontalLocation(DrawObject droSrc, DrawObject droDes)
        {
            return CompareHorizontalLocation(droSrc.GetLocation(), droDes.GetLocation());
        }

        // 把要横向调整的点，按照横坐标大小进行排序
        private List<DrawObject> HorizontalSort()
        {
            // Sorts a copy, so the selection's own order, which GetLastSelected depends on, is
            // left as it is.
            List<DrawObject> tempDro = new List<DrawObject>();
            foreach (DrawObject dro in this.GraphicsList.Selection)
            {
                tempDro.Add(dro);
            }

            // 按升序排序
            tempDro.Sort(CompareHorizontalLocation);

            return tempDro;
        }

        // 横向调整几个绘画对象的间距
        private void HorizontalSame()
        {
            // Needs at least three selected objects; two have only one gap, which is already its
            // own average.
            if (2 >= this.GraphicsList.SelectionCount)
            {
                return;
            }

            CommandChangeState cmdState = new CommandChangeState(this.GraphicsList);

            List<DrawObject> tempPro = HorizontalSort();
            // Sums the gaps between sorted neighbours. Example: A spans 0–10, B 15–25 and C 40–50,
            // giving gaps 5 and 15, a sum of 20, and an average of 10 over two gaps. Overlaps give
            // negative gaps, so the average can be negative.
            int sumSpan = 0;
            for (int i = 1; i < tempPro.Count; i++)
            {
                sumSpan += tempPro[i].LeftX() - tempPro[i - 1].RightX();
            }

            // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one: 2.5
            // becomes 2 and 3.5 becomes 4. The divisor equals the gap count because tempPro holds
            // the whole selection.
            int averSpan = System.Convert.ToInt32((double)sumSpan / (double)(this.GraphicsList.SelectionCount - 1));
            for (int i = 0; i < tempPro.Count - 1; i++)
            {
                // Each step reads its left neighbour after that neighbour has moved, so the
                // spacing carries from left to right and the first object stays put. In the
                // example, B gets moveX = 15 − (10 + 10) = −5 and moves to 20–30; then C gets 40 −
                // (30 + 10) = 0 and stays.
                int moveX = tempPro[(i + 1)].LeftX() - (tempPro[i].RightX() + averSpan);

                tempPro[(i + 1)].Move(-moveX, 0);
            }

            this.Refresh();               // 重绘
            cmdState.NewState(this.GraphicsList);    // 保存绘画对象的新状态
            AddCommandToHistory(cmdState);
            cmdState = null;
        }


        // 按照纵向坐标大小从小到大的顺序，比较两点
        private static int CompareVerticalLocation(Point scr, Point des)
        {
            // Same ordering as the horizontal comparer, applied to Y.
            int order = 0;
            if (scr.Y > des.Y)
            {
                order = 1;
            }
            else if (scr.Y == des.Y)
            {
                order = 0;
            }
            else
            {
                order = -1;
            }

            return order;
        }

        // 按照纵向坐标大小从小到大的顺序，比较两点
        // driSrc 为两点中的第一点
        private static int CompareVerticalLocation(DrawObject droSrc,DrawObject droDes)
        {
            return CompareVerticalLocation(droSrc.GetLocation(), droDes.GetLocation());
        }

        // 把要纵向调整的点，按照纵坐标大小进行排序
        private List<DrawObject> VerticalSort()
        {
            // Sorts a copy of the selection, as HorizontalSort does.
            List<DrawObject> tempDro = new List<DrawObject>();
            foreach (DrawObject dro in this.GraphicsList.Selection)
            {
                tempDro.Add(dro);
            }

            //按升序排序
            tempDro.Sort(CompareVerticalLocation);

            return tempDro;
        }

        // 纵向调整几个绘画对象的间距
        private void VerticalSame()
        {
            // Works like HorizontalSame, using TopY and BottomY. Example: A spans 0–5, B 8–12 and
            // C 20–30, giving gaps 3 and 8. 11/2 = 5.5 rounds to 6, so B moves down 3 to 11–15 and
            // C moves down 1 to 21–31. Rounding makes the total spacing 12, not 11.
            if (2 >= this.GraphicsList.SelectionCount)
            {
                return;
            }

            CommandChangeState cmdState = new CommandChangeState(this.GraphicsList);

            List<DrawObject> tempPro = VerticalSort();

            int sumSpan = 0;
            for (int i = 1; i < tempPro.Count; i++)
            {
                sumSpan += tempPro[i].TopY() - tempPro[i-1].BottomY();
            }

            int averSpan = System.Convert.ToInt32((double)sumSpan / (double)(this.GraphicsList.SelectionCount - 1));
            for (int i = 0; i < tempPro.Count - 1; i++)
            {
                int moveY = tempPro[(i + 1)].TopY() - (tempPro[i].BottomY() + averSpan);

                tempPro[(i + 1)].Move(0, -moveY);
            }

            this.Refresh();               // 重绘
            cmdState.NewState(this.GraphicsList);    // 保存绘画对象的新状态
            AddCommandToHistory(cmdState);
            cmdState = null;
        }

        #region 方向键进行位置调整
        /// <summary>
        /// 改变选中对象的位置
        /// </summary>
        /// <param name="deltaX">x坐标增量，单位为毫米</param>
        /// <param name="deltaY">y坐标增量，单位为毫米</param>
        private void MoveSelection(int deltaX, int deltaY)
        {
            // Moves every selected object by the same amount; the arrow keys pass a step of 1 on
            // one axis.
            foreach (DrawObject o in this.GraphicsList.Selection)
            {
                o.Move(deltaX, deltaY);
            }
        }

        /// <summary>
        /// 按方向键相应地改变选中对象的位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrawArea_KeyDown(object sender, KeyEventArgs e)
        {
            // The snapshot is taken for every key before it is known whether anything will move.
            CommandChangeState cmd = new CommandChangeState(this.GraphicsList);
            Boolean doMove = false;
            switch (e.KeyCode)
            {
                case Keys.Right:
                    MoveSelection(1, 0);
                    doMove = true;
                    break;
                case Keys.Left:
                    MoveSelection(-1, 0);
                    doMove = true;
                    break;
                case Keys.Up:
                    MoveSelection(0, -1);
                    doMove = true;
                    break;
                case Keys.Down:
                    MoveSelection(0, 1);
                    doMove = true;
                    break;
                // Delete pushes its own CommandDelete, so the snapshot taken above is not used for
                // this key.
                case Keys.Delete:
                    doMove = true;
                    Delete();
                    break;
            }

            if (doMove)
            {
                if (e.KeyCode != Keys.Delete)
                {
                    this.Refresh();
                    cmd.NewState(this.GraphicsList);
                    AddCommandToHistory(cmd);
                    cmd = null;
                }

                EventRefreshProperty(this.GraphicsList.LastSelected);
            }

            // Both refresh events fire for every key that reaches this handler, including keys it
            // does not act on.
            EventRefreshDrawArea();
            EventRefreshProperty(graphicsList.LastSelected);
        }
        #endregion

        /// <summary>
        /// 改变选中对象的属性
        /// </summary>
        /// <param name="propertyName">选中对象属性名</param>
        /// <param name="propertyValue">需要改变为的属性值</param>
        public void ChangeSelectObjProperty(string propertyName, object propertyValue, object propertyOldValue)
        {
            // Does nothing when no object is last selected, even if a selection exists.
            if (this.GraphicsList.LastSelected == null)
            {
                return;
            }

            // Puts the old value back on LastSelected before the snapshot, so the before-state
            // stored in the command holds the old value for that object whatever it holds now.
            SetObjPropertyByName(this.GraphicsList.LastSelected, propertyName, propertyOldValue);

            CommandChangeState cmd = new CommandChangeState(this.GraphicsList);

            // The new value then goes to every selected object, LastSelected included, and one
            // command covers them all.
            foreach (DrawObject dro in this.GraphicsList.Selection)
            {
                SetObjPropertyByName(dro, propertyName, propertyValue);
            }

            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.Refresh();
            cmd.NewState(this.GraphicsList);

            AddCommandToHistory(cmd);
            cmd = null;
        }

        /// <summary>
        /// Ordinary picture rectangles take the path as given. The hospital logo goes through
        /// SetAndSaveHospitalLogo, which resizes it and points it at the shared copy. Objects that
        /// are not DrawPicRect are ignored.
        /// </summary>
        private static void HandlePicFileName(DrawObject dro, string srcFileName)
        {
            if (dro == null)
            {
                return;
            }
            DrawPicRect logoPicRect = dro as DrawPicRect;
            if (logoPicRect != null)
            {
                // check if is hospital logo
                if (!logoPicRect.PrintID.Equals(HospitalLogoPrintID))
                {
                     logoPicRect.PicFileName = srcFileName;
                     return;
                }

                
                    // The bool result is ignored. If the picture cannot be read or copied,
                    // PicFileName stays empty; an empty path returns before anything changes, so
                    // the old name is kept.
                    SetAndSaveHospitalLogo(logoPicRect, srcFileName);
            }
        }

        /// <summary>
        /// 设置并保存原始医院Logo
        /// 设置原始医院Logo到模板目录下
        /// </summary>
        /// <param name="logoPicRect">需要设置的Logo图片控件</param>
        /// <param name="picPath">原始医院Logo路径</param>
        /// <returns>成功:true;失败:false</returns>
        private static bool SetAndSaveHospitalLogo(DrawPicRect logoPicRect, string picPath)
        {
            // Reads the picture to size the rectangle, copies the file over HospitalLogoPath, and
            // only then points the rectangle at the copy. Returns false for a null rectangle, an
            // empty path, a failed copy or a non-critical exception.
            if (logoPicRect == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(picPath))
            {
                return false;
            }

            try
            {
                // when use same path in different Drawrect instance, it cause a <GDI+ General Error>
                logoPicRect.PicFileName = string.Empty;

                // FileShare.ReadWrite lets the file be read while another process has it open. The
                // stream and the image are both closed before CopyFile runs, so this process holds
                // no handle on the source during the copy.
                using (FileStream srcLogoFileStream = new FileStream(picPath
                            , FileMode.Open
                            , FileAccess.Read
                            , FileShare.ReadWrite))
                {
                    // Check picture fit in the rect.
                    using (Image l = Image.FromStream(srcLogoFileStream))
                    {
                        int picWidh = (int)UnitChange.PixToDoubleMmX(l.Width);
                        int picHeight = (int)UnitChange.PixToDoubleMmY(l.Height);

                        // Each side is clamped to 100 mm on its own, so a picture that converts to
                        // 150 × 60 mm becomes 100 × 60 and loses its aspect ratio.
                        logoPicRect.SetWidth(picWidh > HosptialLogoMaxWidth ? HosptialLogoMaxWidth : picWidh);
                        logoPicRect.SetHeight(picHeight > HosptialLogoMaxHeight ? HosptialLogoMaxHeight : picHeight);
                    }
                }

                // copy to template lib path
                if (!PrintFileSystemOperator.CopyFile(picPath, HospitalLogoPath, true))
                {
                    // The size has already been changed at this point, while PicFileName stays
                    // empty.
                    return false;
                }

                // The rectangle points at the shared copy in the template folder, not at the file
                // the user picked.
                logoPicRect.PicFileName = HospitalLogoPath;

                return true;
            }
            catch (Exception ex)
            {
                // Every exception is logged. Critical ones are rethrown and the rest end in false.
                ExceptionLog.WriteToLogFile(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// Sets one property on one object by name. Names that belong to a subtype take effect only
        /// when dro is that subtype; any name left unmatched falls back to a reflection setter of
        /// the same name.
        /// </summary>
        private static void SetObjPropertyByName(DrawObject dro, string propertyName, object propertyValue)
        {
            bool isNameMatch = false;

            switch (propertyName)
            {
                case "Name":
                    // Name and PrintID are kept as a pair: setting either one looks up the other
                    // through the PrintIDManager. A null propertyValue throws
                    // NullReferenceException at ToString.
                    dro.Name = propertyValue.ToString();
                    dro.PrintID = MakeTemplateForm.PrintIDManager.GetStrIdByText(dro.Name);
                    isNameMatch = true;
                    break;
                case "PrintID":
                    dro.PrintID = propertyValue.ToString();
                    dro.Name = MakeTemplateForm.PrintIDManager.GetTextStrId(dro.PrintID);
                    isNameMatch = true;
                    break;
                case "BorderLineColor":
                    // These casts are unboxing, so the value must be boxed as exactly the target
                    // type. A boxed long for BorderLineWidth, for example, throws
                    // InvalidCastException, and nothing in the switch catches it.
                    dro.BorderLineColor = (Color)(propertyValue);
                    isNameMatch = true;
                    break;
                case "BorderLineStyle":
                    dro.BorderLineStyle = (DashStyle)(propertyValue);
                    isNameMatch = true;
                    break;
                case "BorderLineWidth":
                    dro.BorderLineWidth = (int)(propertyValue);
                    isNameMatch = true;
                    break;
                case "EveryPagePrint":
                    dro.EveryPagePrint = (bool)(propertyValue);
                    isNameMatch = true;
                    break;
                case "IsPrint":
                    dro.IsPrint = (bool)(propertyValue);
                    isNameMatch = true;
                    break;
                case "IsSelected":
                    dro.IsSelected = (bool)(propertyValue);
                    isNameMatch = true;
                    break;
                case "PageRepeatPrint":
                    dro.PageRepeatPrint = (bool)(propertyValue);
                    isNameMatch = true;
                    break;
                case "GroupIndex":
                    dro.GroupIndex = (int)(propertyValue);
                    isNameMatch = true;
                    break;
                case "StartPoint":
                    // Line-only property. On other types the case leaves isNameMatch false, so the
                    // reflection fallback then looks for a property named StartPoint on that type.
                    if (dro is DrawLine)
                    {
                        ((DrawLine)dro).StartPoint = (Point)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "StartPoint_X":
                    if (dro is DrawLine)
                    {
                        // Point is a struct, so the code reads a copy, changes one coordinate and
                        // writes the whole point back. For example, StartPoint (10, 20) with
                        // StartPoint_X 15 becomes (15, 20).
                        Point p = ((DrawLine)dro).StartPoint;
                        p.X = (int)(propertyValue);
                        ((DrawLine)dro).StartPoint = p;
                        isNameMatch = true;
                    }
                    break;
                case "StartPoint_Y":
                    if (dro is DrawLine)
                    {
                        Point p = ((DrawLine)dro).StartPoint;
                        p.Y = (int)(propertyValue);
                        ((DrawLine)dro).StartPoint = p;
                        isNameMatch = true;
                    }
                    break;
                case "EndPoint":
                    if (dro is DrawLine)
                    {
                        ((DrawLine)dro).EndPoint = (Point)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "EndPoint_X":
                    if (dro is DrawLine)
                    {
                        Point p = ((DrawLine)dro).EndPoint;
                        p.X = (int)(propertyValue);
                        ((DrawLine)dro).EndPoint = p;
                        isNameMatch = true;
                    }
                    break;
                case "EndPoint_Y":
                    if (dro is DrawLine)
                    {
                        Point p = ((DrawLine)dro).EndPoint;
                        p.Y = (int)(propertyValue);
                        ((DrawLine)dro).EndPoint = p;
                        isNameMatch = true;
                    }
                    break;
                case "Align":
                    // Align applies to both text and picture rectangles; any other type falls to
                    // reflection.
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).Align = (Alignment)(propertyValue);
                        isNameMatch = true;
                    }
                    else if (dro is DrawPicRect)
                    {
                        ((DrawPicRect)dro).Align = (Alignment)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "StringTrimming":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).StrTrimming = (StringTrimming)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "LineAlign":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).LineAlign = (StringAlignment)(propertyValue);
                        isNameMatch = true;
                    }
                    else if (dro is DrawPicRect)
                    {
                        ((DrawPicRect)dro).LineAlign = (StringAlignment)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "Angle":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).Angle = (int)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "BackColor":
                    if (dro is DrawRgn)
                    {
                        ((DrawRgn)dro).BackColor = (Color)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "IsPrintBorderLine":
                    if (dro is DrawRgn)
                    {
                        ((DrawRgn)dro).IsPrintBorderLine = (bool)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "IsCharAlignment":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).IsCharAlignment = (bool)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "IsRotated":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).IsRotated = (bool)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "NoWrap":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).NoWrap = (bool)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "ScrPoint":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).ScrPoint = (Point)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "ScrPoint_X":
                    if (dro is DrawTextRect)
                    {
                        Point p = ((DrawTextRect)dro).ScrPoint;
                        p.X = (int)(propertyValue);
                        ((DrawTextRect)dro).ScrPoint = p;
                        isNameMatch = true;
                    }
                    break;
                case "ScrPoint_Y":
                    if (dro is DrawTextRect)
                    {
                        Point p = ((DrawTextRect)dro).ScrPoint;
                        p.Y = (int)(propertyValue);
                        ((DrawTextRect)dro).ScrPoint = p;
                        isNameMatch = true;
                    }
                    break;
                case "Text":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).Text = (propertyValue.ToString());
                        isNameMatch = true;
                    }
                    break;
                case "TextColor":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).TextColor = (Color)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "TextFont":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).TextFont = (Font)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "TextFont_Name":
                    if (dro is DrawTextRect)
                    {
                        // Builds a new Font that keeps the old size, style, unit, character set
                        // and vertical flag, and changes only the family. An empty name falls back
                        // to a fixed family. The FontFamily constructor throws ArgumentException
                        // for a family that is not installed.
                        Font old = (Font)(((DrawTextRect)dro).TextFont.Clone());
                        string familyName = (string)(propertyValue);
                        if (string.IsNullOrEmpty(familyName))
                        {
                            familyName = "宋体";
                        }
                        FontFamily f = new FontFamily(familyName);
                        Font newFont = new Font(f, old.Size, old.Style, old.Unit, old.GdiCharSet, old.GdiVerticalFont);

                        ((DrawTextRect)dro).TextFont = newFont;
                        isNameMatch = true;
                    }
                    break;
                case "TextFont_Size":
                    if (dro is DrawTextRect)
                    {
                        Font old = (Font)(((DrawTextRect)dro).TextFont.Clone());
                        float size = (float)(propertyValue);
                        // Sizes below 0.1 or above float.MaxValue, which is positive infinity,
                        // become 10.5; for example, 0.05 becomes 10.5.
                        if (size < 0.1 || size > float.MaxValue)
                        {
                            size = 10.5F;
                        }

                        Font newFont = new Font(old.FontFamily, size, old.Style, old.Unit, old.GdiCharSet, old.GdiVerticalFont);

                        ((DrawTextRect)dro).TextFont = newFont;
                        isNameMatch = true;
                    }
                    break;
                case "TextFont_Unit":
                    if (dro is DrawTextRect)
                    {
                        Font old = (Font)(((DrawTextRect)dro).TextFont.Clone());
                        // Only the unit changes, and the numeric size is kept, so the text's
                        // physical size changes with the new unit.
                        GraphicsUnit unit = (GraphicsUnit)(propertyValue);

                        Font newFont = new Font(old.FontFamily, old.Size, old.Style, unit, old.GdiCharSet, old.GdiVerticalFont);

                        ((DrawTextRect)dro).TextFont = newFont;
                        isNameMatch = true;
                    }
                    break;
                case "TextFont_Bold":
                case "TextFont_Italic":
                case "TextFont_Strikeout":
                case "TextFont_Underline":
                case "TextFont_Regular":
                    if (dro is DrawTextRect)
                    {
                        Font old = (Font)(((DrawTextRect)dro).TextFont.Clone());
                        FontStyle style = old.Style;
                        // A true value sets the flag and false clears it. Example: Bold|Italic
                        // with TextFont_Bold false leaves Italic.
                        bool bChecked = (bool)(propertyValue);

                        // FontStyle.Regular is 0, so TextFont_Regular neither sets nor clears
                        // anything and the style stays as it was.
                        FontStyle processStyle = FontStyle.Regular;
                        switch (propertyName)
                        {
                            case "TextFont_Bold":
                                processStyle = FontStyle.Bold;
                                break;
                            case "TextFont_Italic":
                                processStyle = FontStyle.Italic;
                                break;
                            case "TextFont_Strikeout":
                                processStyle = FontStyle.Strikeout;
                                break;
                            case "TextFont_Underline":
                                processStyle = FontStyle.Underline;
                                break;
                            case "TextFont_Regular":
                                processStyle = FontStyle.Regular;
                                break;
                        }

                        if (bChecked)
                        {
                            style |= processStyle;
                        }
                        else
                        {
                            style &= (~processStyle);
                        }

                        Font newFont = new Font(old.FontFamily, old.Size, style, old.Unit, old.GdiCharSet, old.GdiVerticalFont);

                        ((DrawTextRect)dro).TextFont = newFont;
                        isNameMatch = true;
                    }
                    break;
                case "TextFont_GdiCharSet":
                    if (dro is DrawTextRect)
                    {
                        Font old = (Font)(((DrawTextRect)dro).TextFont.Clone());
                        // The value must be a boxed byte; a boxed int throws at the unboxing cast.
                        byte gdiCharSet = (byte)(propertyValue);

                        Font newFont = new Font(old.FontFamily, old.Size, old.Style, old.Unit, gdiCharSet, old.GdiVerticalFont);

                        ((DrawTextRect)dro).TextFont = newFont;
                        isNameMatch = true;
                    }
                    break;
                case "TextFont_GdiVerticalFont":
                    if (dro is DrawTextRect)
                    {
                        Font old = (Font)(((DrawTextRect)dro).TextFont.Clone());
                        bool gdiVerticalFont = (bool)(propertyValue);

                        Font newFont = new Font(old.FontFamily, old.Size, old.Style, old.Unit, old.GdiCharSet, gdiVerticalFont);

                        ((DrawTextRect)dro).TextFont = newFont;
                        isNameMatch = true;
                    }
                    break;
                case "RectWidth":
                    // The three type checks are separate ifs, not else-ifs, and each needs the
                    // value boxed as uint.
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).RectWidth = (uint)(propertyValue);
                        isNameMatch = true;
                    }
                    if (dro is DrawPicRect)
                    {
                        ((DrawPicRect)dro).RectWidth = (uint)(propertyValue);
                        isNameMatch = true;
                    }
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).RectWidth = (uint)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "RectHeight":
                    if (dro is DrawTextRect)
                    {
                        ((DrawTextRect)dro).RectHeight = (uint)(propertyValue);
                        isNameMatch = true;
                    }
                    if (dro is DrawPicRect)
                    {
                        ((DrawPicRect)dro).RectHeight = (uint)(propertyValue);
                        isNameMatch = true;
                    }
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).RectHeight = (uint)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "PicFileName":
                    // Counted as matched for every type, so the reflection fallback never runs for
                    // this name. HandlePicFileName ignores objects that are not pictures.
                    HandlePicFileName(dro, propertyValue.ToString());
                    isNameMatch = true;
                    break;
                case "ParamValue":
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).ParamValue = (int)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "NormalColor":
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).NormalColor = (Color)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "LowValueColor":
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).LowValueColor = (Color)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "HighValueColor":
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).HighValueColor = (Color)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "RectDis":
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).RectDis = (int)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
                case "ParaRectWidth":
                    if (dro is DrawStrip)
                    {
                        ((DrawStrip)dro).ParaRectWidth = (int)(propertyValue);
                        isNameMatch = true;
                    }
                    break;
            }

            // Looks up a public property by its exact name. Errors such as a wrong value type or a
            // read-only property are logged and swallowed, and an unknown name does nothing.
            if (!isNameMatch && !string.IsNullOrEmpty(propertyName))
            {
                try
                {
                    Type t = dro.GetType();
                    System.Reflection.PropertyInfo pInfo = t.GetProperty(propertyName);
                    if (pInfo != null)
                    {
                        pInfo.SetValue(dro, propertyValue, null);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
            }
        }

        /// <summary>
        /// Builds a table from a property frame, one header row and one statistics row, puts every
        /// piece directly into graphicsList and registers the frame in tableList.
        /// </summary>
        public void InsterTable(TablePara para)
        {
            if (this.tableList == null)
            {
                this.tableList = new List<DrawTableProperty>();
            }

            this.GraphicsList.UnselectAll();

            DrawTable table = new DrawTable();

            List<DrawObject> drawList = new List<DrawObject>();

            List<DrawObject> subList = new List<DrawObject>();

            // Integer division. A width of 100 over 3 columns gives colWidth 33, and the table
            // width is reduced to 99 so the cells fill it exactly. A column count of 0 throws
            // DivideByZeroException.
            int colWidth = para.width/para.column;

            // Both rows are six units tall, in the same units as srcX and srcY.
            int rowHeight = 6;

            para.width = colWidth * para.column;

            //
            // 表格属性
            //
            DrawTableProperty tableProperty = new DrawTableProperty(para.srcX, para.srcY, para.width, para.height, TextType.Table_Cell);
            tableProperty.PrintID = "PRINTID_TABLE_PROPERTY";
            tableProperty.Text = "";
            tableProperty.BorderLineStyle = DashStyle.Dash;
            // drawList holds only the property frame, so the CommandPaste built from it covers the
            // frame and not the cells.
            drawList.Add(tableProperty);

            this.graphicsList.Add(tableProperty);


            //
            // 表列标题
            //
            int managerId = 1;
            for (int i = 0; i < para.column; i++)
            {
                DrawTextRect colTitle = new DrawTextRect(para.srcX + i * colWidth, para.srcY, colWidth, rowHeight, TextType.Table_Cell);
                // The suffixes run from 1 to the column count. CheckTable uses these prefixes to
                // pick out the cells of a pasted table.
                colTitle.PrintID = "PRINTID_TABLE_HEAD" + (managerId).ToString();
                colTitle.PageRepeatPrint = false;
                colTitle.IsPrintBorderLine = true;
                colTitle.Text = "";
                
                managerId++;

                subList.Add(colTitle);

                this.graphicsList.Add(colTitle);
            }

            //
            // 统计行
            //
            managerId = 1;
            for (int i = 0; i < para.column; i++)
            {
                // The statistics row sits just under the header row, at srcY + rowHeight.
                DrawTextRect statTitle = new DrawTextRect(para.srcX + i * colWidth, para.srcY + rowHeight, colWidth, rowHeight, TextType.Table_Cell);
                statTitle.PrintID = "PRINTID_STAT_STATIS" + (managerId).ToString();
                statTitle.Text = "";
                statTitle.PageRepeatPrint = false;
                managerId++;

                subList.Add(statTitle);
                this.graphicsList.Add(statTitle);
            }

            // 表格属性添加子对象
            tableProperty.AddSubobjects(subList);

            this.tableList.Add(tableProperty);

            // draw it
            this.Capture = true;

            CommandPaste commandPaste = new CommandPaste(drawList);

            SetDirty();
            this.Refresh();

            AddCommandToHistory(commandPaste);
        }

        /// <summary>
        /// Re-points stored tables and cells at the objects now in graphicsList. When an entry and
        /// a list object share a UniqueID but Equals says they differ, as with a restored copy, the
        /// list object takes the entry's place.
        /// </summary>
        private void RefreshTable()
        {
            if (tableList == null)
            {
                return;
            }

            for (int i = 0; i < tableList.Count; i++)
            {
                foreach (DrawObject drawObj in graphicsList.DrawList)
                {
                    DrawObject tempDrawObj = tableList[i];
                    if (tempDrawObj.UniqueID == drawObj.UniqueID)
                    {
                        if (!tempDrawObj.Equals(drawObj))
                        {
                            // The cast assumes that the object sharing a table property's UniqueID
                            // is itself a DrawTableProperty.
                            tableList[i] = (DrawTableProperty)drawObj;
                            break;
                        }
                    }
                }
            }

            // The same matching is done for each table's cells, so cell edits made on canvas
            // objects stay visible through subObjs.
            foreach (DrawTableProperty outerObj in tableList)
            {
                for (int i = 0; i < outerObj.subObjs.Count; i++)
                {
                    foreach (DrawObject drawObj in graphicsList.DrawList)
                    {
                        DrawObject tempDrawObj = outerObj.subObjs[i];
                        if (tempDrawObj.UniqueID == drawObj.UniqueID)
                        {
                            if (!tempDrawObj.Equals(drawObj))
                            {
                                outerObj.subObjs[i] = drawObj;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查画板是否有医院Logo
        /// </summary>
        /// <returns> false: 没有医院Logo
        ///           True: 存在医院Logo</returns>
        public bool HasHospitalLogo()
        {
            // Scans the canvas for a picture rectangle that carries the logo PrintID.
            if (this.graphicsList == null
                || this.graphicsList.Count == 0)
            {
                return false;
            }

            foreach (DrawObject dro in graphicsList.DrawList)
            {
                DrawPicRect logoPicRect = dro as DrawPicRect;

                if (logoPicRect != null
                    && logoPicRect.PrintID.Equals(HospitalLogoPrintID))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Places a logo rectangle at the origin, sized to the stored logo image within 100 × 100
        /// mm, selects it alone, switches back to the pointer tool and records a CommandAdd.
        /// </summary>
        public void InsterHoopitalLogo()
        {
            this.RemoveTextBox();

            lastPoint = BackTrackMouse(new Point(0, 0));
            DrawPicRect drawPic = new DrawPicRect(0, 0, HosptialLogoMaxWidth, HosptialLogoMaxHeight);
            drawPic.BorderLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            drawPic.BorderLineColor = Color.Black;
            drawPic.BackColor = Color.Transparent;
            drawPic.IsSelected = true;
            drawPic.PrintID = HospitalLogoPrintID;

            // The image is used only to measure its size and is disposed right away. The rectangle
            // points at HospitalLogoPath only when an image could be loaded; otherwise it keeps
            // the full 100 × 100 mm size with no file.
            using (Image logoImage = GetHospitalLogo())
            {
                if (logoImage != null)
                {
                    int picWidh = (int)UnitChange.PixToDoubleMmX(logoImage.Width);
                    int picHeight = (int)UnitChange.PixToDoubleMmY(logoImage.Height);

                    drawPic.SetWidth(picWidh > HosptialLogoMaxWidth ? HosptialLogoMaxWidth : picWidh);
                    drawPic.SetHeight(picHeight > HosptialLogoMaxHeight ? HosptialLogoMaxHeight : picHeight);
                    drawPic.PicFileName = HospitalLogoPath;
                }
                else
                {
                    drawPic.PicFileName = string.Empty;
                }
            }

            this.GraphicsList.UnselectAll();
            this.graphicsList.Add(drawPic);
            this.GraphicsList.LastSelected = drawPic;

            ActiveTool = DrawToolType.Pointer;
            AddCommandToHistory(new CommandAdd(drawPic));
            
        }

        /// <summary>
        /// On the first call, this creates the template folder, saves the embedded default logo to
        /// HospitalLogoPath and opens its permissions. Later calls read the saved file. Returns
        /// null after a non-critical exception.
        /// </summary>
        private static Image GetHospitalLogo()
        {
            try
            {
                if (!Directory.Exists(TemplateLibPath))
                {
                    PrintFileSystemOperator.CreateDir(TemplateLibPath, true);
                }

                Image picImage = null;
                if (!File.Exists(HospitalLogoPath))
                {
                    picImage = global::CustomPrintTemplate.Properties.Resources.HospitalLogo;
                    picImage.Save(HospitalLogoPath);
                    PrintFileSystemOperator.SetFileEveryoneFullCtrl(HospitalLogoPath);
                    
                    return picImage;
                }

                using (FileStream hospitalLogoFileStream = new FileStream(HospitalLogoPath
                                        , FileMode.Open
                                        , FileAccess.Read
                                        , FileShare.ReadWrite))
                {
                    picImage = Image.FromStream(hospitalLogoFileStream);
                }

                return picImage;
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return null;
            }
        }

        /// <summary>
        /// Adds the barcode placeholder only when none exists yet. With a paper width of 210 it
        /// lands at x = 170 and y = 5. A paper narrower than 40 or shorter than 5 puts it at 0 on
        /// that axis.
        /// </summary>
        public void InsertBarcode(int paperWidth, int paperHeight)
        {
            if (this.HasBarcodePrintIDControl())
            {
                return;
            }

            this.RemoveTextBox();

            int offsetX = paperWidth < barcodeRectRightMargin ?
                          0 : paperWidth - barcodeRectRightMargin;
            int offsetY = paperHeight < barcodeRectTopMargin ?
                          0 : barcodeRectTopMargin;

            lastPoint = BackTrackMouse(new Point(offsetX, offsetY));
            DrawPicRect drawPic = new DrawPicRect(offsetX, offsetY, barcodeRectWidth, barcodeRectHeight);
            drawPic.BackColor = Color.Transparent;
            drawPic.IsSelected = true;
            drawPic.PrintID = BarcodePrintID;

            this.GraphicsList.UnselectAll();
            this.graphicsList.Add(drawPic);
            this.GraphicsList.LastSelected = drawPic;
            this.Refresh();

            AddCommandToHistory(new CommandAdd(drawPic));
        }

        /// <summary>
        /// False when there is no list, or when DrawObjectUniqueHelper does not treat the type as
        /// unique. Otherwise it reports whether an object of that type is already on the canvas.
        /// </summary>
        public bool HasUniqueDrawObject(Type type)
        {
            if (graphicsList == null)
            {
                return false;
            }

            if (!DrawObjectUniqueHelper.IsUnique(type))
            {
                return false;
            }

            return graphicsList.HasDrawObject(type);
        }

        /// <summary>
        /// Shows the name picker as a modal dialog and returns its SelectNodeName.
        /// </summary>
        private string SelectedPrintIDName()
        {
            string selectPrintName = string.Empty;
            using (SetIDNameForm selectNameForm = new SetIDNameForm())
            {
                selectNameForm.ShowDialog(this);
                selectPrintName = selectNameForm.SelectNodeName;
            }

            return selectPrintName;
        }

        /// <summary>
        /// Scans the canvas for a picture rectangle that carries the barcode PrintID.
        /// </summary>
        private bool HasBarcodePrintIDControl()
        {
            if (this.graphicsList == null
                || this.graphicsList.Count == 0)
            {
                return false;
            }

            foreach (DrawObject dro in graphicsList.DrawList)
            {
                DrawPicRect barcodePicRect = dro as DrawPicRect;

                if (barcodePicRect != null
                    && barcodePicRect.PrintID.Equals(BarcodePrintID))
                {
                    return true;
                }
            }

            return false;
        }

        private void ToolStripMenuItemPrintName_Click(object sender, EventArgs e)
        {
            string selectName = SelectedPrintIDName();
            // The dialog gives an empty name when it is closed without a confirmed pick.
            if (string.IsNullOrEmpty(selectName))
            {
                return;
            }
            CommandChangeState cmd = new CommandChangeState(this.GraphicsList);

            foreach (DrawObject dro in this.graphicsList.Selection)
            {
                dro.Name = selectName;
                // A new PrintIDManager is loaded from the ID file for each selected object. Name
                // is always overwritten, but PrintID changes only when the lookup finds an ID.
                PrintIDManager pidManger = new PrintIDManager();
                pidManger.LoadPrintId(SetIDNameForm.IdConFileName);
                string newPid = pidManger.GetStrIdByText(selectName);
                dro.PrintID = newPid == null ? dro.PrintID : newPid;
            }

            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.Refresh();
            cmd.NewState(this.GraphicsList);

            AddCommandToHistory(cmd);
            cmd = null;

            // The property window is refreshed after the snapshot, so it shows the state that was
            // recorded.
            EventRefreshProperty(this.graphicsList.LastSelected);
        }

        private void ToolStripMenuItemText_Click(object sender, EventArgs e)
        {
            CommandChangeState cmd = new CommandChangeState(this.GraphicsList);

            TextForm set = new TextForm();
            // The dialog is pre-filled only when LastSelected is a text rectangle; otherwise it
            // opens with its own defaults.
            if (this.graphicsList.LastSelected != null && this.graphicsList.LastSelected is DrawTextRect)
            {
                DrawTextRect textObj = (DrawTextRect)(this.graphicsList.LastSelected);
                set.TheText = textObj.Text;
                set.TheFont = textObj.TextFont;
                set.TheColor = textObj.TextColor;
            }
            if (System.Windows.Forms.DialogResult.OK == set.ShowDialog())
            {
                // Only text rectangles in the selection take the new text, font and colour; other
                // types are skipped.
                foreach (DrawObject dro in this.graphicsList.Selection)
                {
                    if (dro is DrawTextRect)
                    {
                        DrawTextRect textObj = (DrawTextRect)dro;
                        textObj.Text = set.TheText;
                        textObj.TextFont = set.TheFont;
                        textObj.TextColor = set.TheColor;
                    }
                }
            }

            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.Refresh();
            cmd.NewState(this.GraphicsList);

            AddCommandToHistory(cmd);
            cmd = null;

            EventRefreshProperty(this.graphicsList.LastSelected);
            this.Refresh();
        }

        private void contextMenuStripDrawArea_Opening(object sender, CancelEventArgs e)
        {
            // lastPoint comes from the right-button MouseDown in unzoomed pixels and is turned
            // into mm here for the hit test.
            Point location = UnitChange.PixToMmPoint(this.lastPoint);

            // 查找右键单击的对象,并选中它
            // 如果没有找到,清除选中状态
            int count = this.GraphicsList.Count;
            DrawObject hitO = null;
            for (int i = 0; i < count; i++)
            {
                if (this.GraphicsList[i].HitTest(location) == 0)
                {
                    hitO = this.GraphicsList[i];
                    break;
                }
            }

            if (hitO != null)
            {
                if (!hitO.IsSelected)
                {
                    this.GraphicsList.UnselectAll();
                }

                hitO.IsSelected = true;
                this.graphicsList.LastSelected = hitO;
            }
            else
            {
                this.GraphicsList.UnselectAll();
            }

            this.Refresh();

            // Every item is re-enabled each time the menu opens, because the disables below would
            // otherwise carry over from the last opening.
            foreach (ToolStripMenuItem item in this.ContextMenuStrip.Items)
            {
                item.Enabled = true;
            }

            //
            // 根据选择对象的类型不同，对右键菜单进行相应的处理
            //
            if (graphicsList.LastSelected is DrawPicRect)
            {
                // Index 1 is the Text item in the designer's order (PrintName, Text, Top, Bottom,
                // EditColumn), so pictures and strips cannot take text.
                int index = 1;
                if (index < this.ContextMenuStrip.Items.Count)
                {
                    this.ContextMenuStrip.Items[index].Enabled = false;
                }
            }
            if (graphicsList.LastSelected is DrawStrip)
            {
                int index = 1;
                if (index < this.ContextMenuStrip.Items.Count)
                {
                    this.ContextMenuStrip.Items[index].Enabled = false;
                }
            }

            if (graphicsList.LastSelected is DrawLine)
            {
                // Lines lose the first two items, PrintName and Text.
                int index = 0;
                foreach (ToolStripMenuItem item in this.ContextMenuStrip.Items)
                {
                    if (2 <= index)
                    {
                        break;
                    }
                    item.Enabled = false;
                    ++index;
                }
            }

            // Edit column is shown only for objects derived from TableBase.
            ToolStripMenuItemEditColumn.Visible = graphicsList.LastSelected is TableBase;

            // Cancelling when nothing is selected keeps the menu from opening over empty space.
            if (graphicsList.LastSelected == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// True when the copy store holds a DrawTableProperty marked as selected; PasteObjs uses
        /// this to decide whether to call CheckTable.
        /// </summary>
        public bool SelectTableForCopy()
        {
            bool ret = false;

            List<DrawObject> list = copyManager.GetCopyObjes();
            foreach (DrawObject drawObj in list)
            {
                if (drawObj.IsSelected && drawObj is DrawTableProperty)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }


        private void ToolStripMenuItemTop_Click(object sender, EventArgs e)
        {
            // Acts on LastSelected, not on the whole selection; SendToBack below does the same.
            SendToFront(this.GraphicsList.LastSelected);
        }

        private void ToolStripMenuItemBottom_Click(object sender, EventArgs e)
        {
            SendToBack(this.GraphicsList.LastSelected);
        }

        private void OnToolStripMenuItemEditColumnClick(object sender, EventArgs e)
        {
            TableBase tableBase = graphicsList.LastSelected as TableBase;
            if (tableBase == null)
            {
                return;
            }

            // Columns change only when the dialog returns OK, and this edit is not added to
            // history.
            using (EditColumnForm frm = new EditColumnForm(tableBase))
            {
                if (DialogResult.OK == frm.ShowDialog(this))
                {
                    tableBase.UpdateColumns(frm.EditecColumns);
                    this.Refresh();    
                }
            }
        }

        /// <summary>
        /// Removes o and adds it again with Add; SendToBack uses Append. Where each puts o in
        /// drawing order is up to GraphicsList.
        /// </summary>
        public void SendToFront(DrawObject o)
        {

            this.GraphicsList.DrawList.Remove(o);
            this.GraphicsList.Add(o);
            this.Refresh();
        }


        public void SendToBack(DrawObject o)
        {
            this.GraphicsList.DrawList.Remove(o);
            this.GraphicsList.Append(o);
            this.Refresh();
        }

        private void DrawArea_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Turns the click into unzoomed pixels and then mm, so it can be compared with object
            // rectangles.
            Point location = BackTrackMouse(e.Location);
            Point mousePoint = UnitChange.PixToMmPoint(location);

            foreach (DrawObject dro in graphicsList.DrawList)
            {
                // Table property objects are skipped before the type checks, so they never open an
                // editor even if they are text or picture rectangles.
                if (dro is DrawTableProperty)
                {
                    continue;
                }

                if (dro is DrawTextRect)
                {
                    DrawTextRect textRect = dro as DrawTextRect;
                    Rectangle rect = textRect.Rectangle;
                    // Every matching object is handled, so overlapping rectangles under the click
                    // each open their own editor or dialog in turn.
                    if (rect.Contains(mousePoint))
                    {
                        textBox.Multiline = true;
                        textBox.Text = textRect.Text;
                        textBox.Font = textRect.TextFont;
                        // Placed by converting mm to pixels and multiplying by zoom; the pan
                        // offsets are not added. If MmToPixX gives 40 at zoom 1.5, the box starts
                        // at x = 60.
                        int iLeftX = Convert.ToInt32(UnitChange.MmToPixX(textRect.LeftX()) * zoom);
                        int iTopY = Convert.ToInt32(UnitChange.MmToPixY(textRect.TopY()) * zoom);
                        this.textBox.Location = new Point(iLeftX, iTopY);
                        this.textBox.Width = Convert.ToInt32(UnitChange.MmToPixX(textRect.Width()) * zoom);
                        this.textBox.Height = Convert.ToInt32(UnitChange.MmToPixY(textRect.Height()) * zoom);
                        this.AddTextBox();
                        this.textBox.Focus();
                        // The caret goes to the end of the existing text.
                        this.textBox.SelectionStart = textRect.Text.Length;
                    }
                }

                if (dro is DrawPicRect)
                {
                    DrawPicRect drawPicRect = dro as DrawPicRect;
                    if (drawPicRect.Rectangle.Contains(mousePoint))
                    {
                        OpenFileDialog openFileDlg = new OpenFileDialog();
                        openFileDlg.Filter = "Image files (*.*)|*.jpg; *.jpeg; *.bmp; *.gif; *.png; *.ico|JPEG (*.jpg; *.jpeg)|*.jpg; *.jpeg|PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|ICO (*.ico)|*.ico";
                        if (DialogResult.OK == openFileDlg.ShowDialog())
                        {
                            // Goes through HandlePicFileName, so picking a file for the hospital
                            // logo copies it into the template folder.
                            HandlePicFileName(drawPicRect, openFileDlg.FileName);
                        }
                    }
                }
            }
        }

        private void DrawArea_ControlRemoved(object sender, ControlEventArgs e)
        {
            // The text goes to whatever LastSelected is when a control is removed, not necessarily
            // to the rectangle that was double-clicked.
            DrawObject lastSelected = this.graphicsList.LastSelected;

            if (lastSelected is DrawTextRect)
            {
                ((DrawTextRect)lastSelected).Text = textBox.Text;
            }
        }

        public void AddTextBox()
        {
            // Safe to call repeatedly: it adds the editor only when it is absent, and
            // RemoveTextBox removes it only when present.
            if (this.Controls.Contains(textBox) == false)
            {
                this.Controls.Add(textBox);
            }
        }

        public void RemoveTextBox()
        {
            if (this.Controls.Contains(textBox))
            {
                this.Controls.Remove(textBox);
            }
        }

        public override void LoadCtrlsText()
        {
            // The Edit column caption comes from its own resource key after the base texts are
            // loaded.
            base.LoadCtrlsText();
            this.ToolStripMenuItemEditColumn.Text = ResourceManager.GetString("IDS_EDIT_COLUMN");
        }

        /// <summary>
        /// Empties the table list and the canvas, leaving bsObjList and the undo history as they
        /// are.
        /// </summary>
        public void CleanDrawObject()
        {
            if(tableList != null)
            {
                tableList.Clear();
            }

            if(graphicsList != null)
            {
                graphicsList.Clear();
            }
        }
    }
}
