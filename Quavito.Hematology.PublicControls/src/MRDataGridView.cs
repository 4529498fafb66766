/*
 * A DataGridView subclass that, while UnifyUI is on, paints column headers, row headers and
 * selected cells in ThemeManager colours and images, and draws a sort glyph for virtual-mode
 * sorting. For the IPrint Draw call it renders itself into a bitmap. Keyboard handling is changed
 * in several ways: Enter and Tab validate the whole form. In multi-select row modes, Delete is
 * wrapped in MultipleRowsUserDeleting and MultipleRowsUserDeleted, carrying the rows collected by
 * OnUserDeletedRow. Up and down can leave an MRTextBox editor. Validation results pass through
 * private flags set in OnCellValidating and OnRowValidating and read by CommitEditWithValidation
 * and OnCellMouseDown. Check box cells commit on click, IME mode is saved when an edit starts and
 * restored when it ends, and paint messages are held back while a virtual-mode cell value is being
 * supplied.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    ///     Extends the DataGridView control to track changes of the rows.
    /// </summary>
    public class MRDataGridView : DataGridView, IPrint
    {
        #region Constants

        /// <summary>
        /// Image names passed to DrawHelper: SortBar2 is drawn behind column headers, and
        /// SelectedBar2 behind the current row header and dark selected cells.
        /// </summary>
        public const string DgvSortBar1 = "SortBar1";
        public const string DgvSortBar2 = "SortBar2";
        public const string DgvSortBar3 = "SortBar3";
        public const string DgvSelectedBar2 = "SelectedBar2";
        /// <summary>
        /// Applied in the constructor to the row template and to the column header height; header
        /// resizing is switched off so the 27-pixel header stays fixed.
        /// </summary>
        public const int DefaultRowHeight = 27;
        public const int DefaultColumnHeaderHeight = 27;
        private const int HAdded = 1;
        private const int VAdded = 1;
        /// <summary>
        /// Win32 paint message number, matched in WndProc to drop paint messages while a cell value
        /// is being supplied.
        /// </summary>
        private const int WmPaint = 0x000F;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the MRDataGridView class.
        /// </summary>
        public MRDataGridView()
        {
            // Double buffering reduces flicker from the custom cell painting. Header visual styles
            // are turned off so the header cell styles apply. Cell text keeps the same theme
            // colour whether or not the cell is selected.
            DoubleBuffered = true;
            RowTemplate.Height = DefaultRowHeight;
            EnableHeadersVisualStyles = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = DefaultColumnHeaderHeight;
            DefaultCellStyle.ForeColor = ThemeManager.Instance.ColorTable.DgvText;
            DefaultCellStyle.SelectionForeColor = ThemeManager.Instance.ColorTable.DgvText;
            RowHeadersDefaultCellStyle.ForeColor = ThemeManager.Instance.ColorTable.DgvText;
            RowHeadersDefaultCellStyle.SelectionForeColor = ThemeManager.Instance.ColorTable.DgvText;
            AllowUserToResizeRows = false;
            // BackColor is overridden below; since unifyUI starts as true, the setter stores the
            // theme's DgvBkg whatever value is passed.
            BackColor = ThemeManager.Instance.ColorTable.DgvBkg;
            // Keeps the saved IME mode in step when ImeMode changes during an edit; see
            // OnImeModeChanged.
            ImeModeChanged +=OnImeModeChanged;
        }
        #endregion

        #region Public propertys

        /// <summary>
        /// 是否统一界面风格
        /// </summary>
        [DefaultValue(true)]
        public bool UnifyUI
        {
            get
            {
                return unifyUI;
            }
            set
            {
                // Repaints only when the value really changes and the control has a live, visible
                // window; otherwise the next normal paint picks up the new value.
                if (value != unifyUI)
                {
                    unifyUI = value;
                    if (IsHandleCreated && !IsDisposed && Visible)
                    {
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        ///     To distinguish the instance of DataGridView in printing options
        /// </summary>
        [DefaultValue("")]
        public string Identifier { get; set; }

        /// <summary>
        ///     PrintId
        /// </summary>
        [DefaultValue("")]
        public string PrintId
        {
            get
            {
                return printId;
            }
            set
            {
                printId = value;
            }
        }

        /// <summary>
        ///     HasSetData
        /// </summary>
        [DefaultValue(false)]
        public bool HasSetData { get; set; }

        /// <summary>
        ///     PageRepeatPrint
        /// </summary>
        [DefaultValue(true)]
        public bool PageRepeatPrint { get; set; }

        /// <summary>
        ///     Set Print options
        /// </summary>
        [DefaultValue(true)]
        public bool IsPrintBorderLine
        {
            get
            {
                return printBorderLine;
            }
            set
            {
                printBorderLine = value;
            }
        }

        /// <summary>
        ///     Define the drawing area aera of the printing control
        /// </summary>
        public virtual Rectangle Rect
        {
            get
            {
                return Bounds;
            }
        }

        /// <summary>
        /// The text to show in printing cell(0,0).
        /// </summary>
        [DefaultValue("")]
        public string CrossHeadText { get; set; }
        /// <summary>
        ///     VirtualModeSortOrder
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public SortOrder VirtualModeSortOrder
        {
            get
            {
                return virtualModeSortOrder;
            }
            set
            {
                if (value != virtualModeSortOrder)
                {
                    virtualModeSortOrder = value;
                    // Only the column header strip is invalidated, because the sort glyph is drawn
                    // there. Example: Width 500 and RowHeadersWidth 41 give the rectangle (41, 0,
                    // 459, ColumnHeadersHeight).
                    Invalidate(new Rectangle(RowHeadersWidth, 0,
                                               Width - RowHeadersWidth, ColumnHeadersHeight));
                }
            }
        }

        /// <summary>
        ///     VirtualModeSortedColumn
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DataGridViewColumn VirtualModeSortedColumn
        {
            get
            {
                return virtualModeSortedColumn;
            }
            set
            {
                if (value != virtualModeSortedColumn)
                {
                    virtualModeSortedColumn = value;
                    // Uses the same header-only repaint as VirtualModeSortOrder; assigning the
                    // column that is already set causes no repaint.
                    Invalidate(new Rectangle(RowHeadersWidth, 0,
                                                Width - RowHeadersWidth, ColumnHeadersHeight));

                }
            }
        }

        #region Hide properties

        /// <summary>
        ///     Hide BackgroundImage
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        ///     Hide BackColor
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // While unifyUI is true the requested colour is ignored and the theme's DgvBkg is
                // stored. The assigned value takes effect only with UnifyUI off. Changing UnifyUI
                // later only repaints; it does not set BackColor again.
                base.BackColor = unifyUI?ThemeManager.Instance.ColorTable.DgvBkg:value;
            }
        }

        /// <summary>
        ///     Hide RowTemplate
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewRow RowTemplate
        {
            get
            {
                return base.RowTemplate;
            }
            set
            {
                base.RowTemplate = value;
            }
        }

        /// <summary>
        ///     Hide DefaultCellStyle
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCellStyle DefaultCellStyle
        {
            get
            {
                return base.DefaultCellStyle;
            }
            set
            {
                base.DefaultCellStyle = value;
            }
        }

        /// <summary>
        ///     Hide RowHeadersDefaultCellStyle
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCellStyle RowHeadersDefaultCellStyle
        {
            get
            {
                return base.RowHeadersDefaultCellStyle;
            }
            set
            {
                base.RowHeadersDefaultCellStyle = value;
            }
        }

        /// <summary>
        ///     Hide EnableHeadersVisualStyles
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool EnableHeadersVisualStyles
        {
            get
            {
                return base.EnableHeadersVisualStyles;
            }
            set
            {
                base.EnableHeadersVisualStyles = value;
            }
        }

        /// <summary>
        ///     Hide ColumnHeadersHeight
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ColumnHeadersHeight
        {
            get
            {
                return base.ColumnHeadersHeight;
            }
            set
            {
                base.ColumnHeadersHeight = value;
            }
        }

        /// <summary>
        ///     Hide ColumnHeadersHeightSizeMode
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
        {
            get
            {
                return base.ColumnHeadersHeightSizeMode;
            }
            set
            {
                base.ColumnHeadersHeightSizeMode = value;
            }
        }

        /// <summary>
        ///     Hide AllowUserToResizeRows
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool AllowUserToResizeRows
        {
            get
            {
                return base.AllowUserToResizeRows;
            }
            set
            {
                // The assigned value is ignored and user row resizing stays disabled, so rows keep
                // the template height.
                base.AllowUserToResizeRows = false;
            }
        }

        /// <summary>
        /// Read by OnCustomPaintGeneralCell. When false, selected cells still get custom content
        /// and separators, but no SelectedBar2 image, no DgvSelection overlay and no dotted
        /// current-cell frame.
        /// </summary>
        private bool showSelection = true;
        /// <summary>
        ///     Hide ShowSelection
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        public bool ShowSelection
        {
            get
            {
                return showSelection;
            }
            set
            {
                showSelection = value;
            }
        }
        /// <summary>
        /// When true, while the grid does not contain focus and EditMode is EditOnEnter, OnEnter
        /// skips the base handler and OnCellBeginEdit cancels the edit. Focus arriving from
        /// elsewhere therefore does not start editing.
        /// </summary>
        private bool isFilterEnter = false;
        /// <summary>
        ///     设置是否允许输入，用于筛选框扫描时回车失效
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool IsFilterEnter
        {
            set
            {
                isFilterEnter = value;
            }
            get
            {
                return isFilterEnter;
            }
        }

        /// <summary>
        /// Read only in OnEditModeChanged: while true and EditMode is EditOnEnter, the base handler
        /// is skipped, so the EditModeChanged event is not raised for that change.
        /// </summary>
        private bool isFilterEditModeChanged = false;
        /// <summary>
        ///     当isFilterEnter=false; isFilterEditModeChanged=true 表示单元格被编辑后，由于datasource变化，单元格不会进入编辑模式
        ///     当isFilterEnter=false; isFilterEditModeChanged=false 表示单元格被编辑后,datasource变化， 单元格进入编辑模式
        ///     这个变量只在isFilterEnter=false时有意义
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool IsFilterEditModeChanged
        {
            set
            {
                isFilterEditModeChanged = value;
            }
            get
            {
                return isFilterEditModeChanged;
            }
        }

        /// <summary>
        ///     是否画右上角箭头，在增量模式中用到
        /// </summary>
        private bool isRowHeaderWithoutArrow = false;
        /// <summary>
        /// While UnifyUI is on, chooses OnCustomPaintRowHeaderWithoutArrow over
        /// OnCustomPaintRowHeader for row header cells; the former draws only the formatted text
        /// instead of the base row header content.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool IsRowHeaderWithoutArrow
        {
            set
            {
                isRowHeaderWithoutArrow = value;
            }
            get
            {
                return isRowHeaderWithoutArrow;
            }
        }
        #endregion

        #endregion

        #region Public Events

        /// <summary>
        ///     The event MultipleRowsUserDeleting is raised before the "deleting rows" operation execute.
        /// </summary>
        public event CancelEventHandler MultipleRowsUserDeleting;

        /// <summary>
        ///     The event MultipleRowsUserDeleted is raised after the "deleting rows" operation execture.
        /// </summary>
        public event EventHandler<MultipleRowsUserDeletedEventArgs> MultipleRowsUserDeleted;

        #endregion

        #region Internal Operations

        /// <summary>
        /// Commits a dirty value that is being edited only if validation accepts it, and stays on
        /// the cell. While isCommitingWithValidation is set, any cell validation raised by
        /// ProcessEnterKey stores the handlers' verdict in appvalidatingCancel and is then forced
        /// to cancel. CommitEdit runs only if no handler cancelled.
        /// </summary>
        internal void CommitEditWithValidation()
        {
            DataGridViewCell cell = null;
            var oldEditing = false;
            var oldDirty = false;

            try
            {
                cell = CurrentCell;
                oldEditing = cell != null && cell.IsInEditMode;
                oldDirty = IsCurrentCellDirty;
                // There is nothing to commit without a current cell, an active edit or a changed
                // value; the finally block still clears the flag.
                if (cell == null || !oldEditing || !oldDirty)
                {
                    return;
                }
                isCommitingWithValidation = true;
                ProcessEnterKey(Keys.Return);
                if (!appvalidatingCancel)
                {
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            finally
            {
                // Cleared in finally so that a throwing validation handler cannot leave
                // OnCellValidating cancelling later validations.
                isCommitingWithValidation = false;
            }
        }

        #endregion

        #region IPrint implement

        /// <summary>
        /// Draw method that called from result of MRDatagridView
        /// </summary>
        /// <param name="gphs">Printing's ILogicGraphics interface</param>
        /// <param name="rect">Draw rectangle</param>
        public virtual void Draw(ILogicGraphics gphs, Rectangle rect)
        {
            // A null target, or a rectangle with zero or negative width or height, draws nothing.
            if (gphs == null || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            BorderStyle oldBorderStyle = BorderStyle;
            DataGridViewCellBorderStyle oldCellBorderStyle = CellBorderStyle;
            Color oldBackgroundColor = BackgroundColor;
            // With IsPrintBorderLine off, the borders are removed and the background set to white
            // just for the bitmap capture; the old values are put back afterwards.
            if (!IsPrintBorderLine)
            {
                BorderStyle = BorderStyle.None;
                CellBorderStyle = DataGridViewCellBorderStyle.None;
                BackgroundColor = Color.White;
            }
            // The bitmap has the control's own size; the whole control is captured and handed to
            // gphs.DrawImage with rect as the target.
            using (var bitmap = new Bitmap(Width, Height))
            {
                var rec = new Rectangle(0, 0, Width, Height);
                DrawToBitmap(bitmap, rec);
                gphs.DrawImage(bitmap, rect, GraphicsUnit.Pixel);
            }
            if (!IsPrintBorderLine)
            {
                BorderStyle = oldBorderStyle;
                CellBorderStyle = oldCellBorderStyle;
                BackgroundColor = oldBackgroundColor;
            }
        }

        /// <summary>
        /// Data accessment for printing
        /// </summary>
        /// <param name="data">data parameter from MrdataGridView Printinfo</param>
        public void SetDrawData(object data)
        {
        }
        #endregion

        #region Protected Operations

        /// <summary>
        /// Shared by all instances and used by OnPaintSortOrderArrow. The format places the glyph
        /// at the far edge of the header cell, centred vertically.
        /// </summary>
        static Font sortOrderFont = new Font("Marlett", 12);
        static StringFormat sortOrderStringFormat = CreateSortOrderStringFormat();
        static SolidBrush sortOrderBrush = new SolidBrush(Color.FromArgb(160, 160, 160));

        /// <summary>
        ///     Raises the System.Windows.Forms.DataGridView.EditingControlShowing event.
        /// </summary>
        /// <param name="e">
        ///    A System.Windows.Forms.DataGridViewEditingControlShowingEventArgs that contains
        ///     the event data.
        ///    </param>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // Runs after the base, so EditingControl already refers to the editor being shown. An
            // MRTextBoxEditingControl with DisableImeMode set gets IME disabled; any other editor
            // takes the grid's current ImeMode.
            base.OnEditingControlShowing(e);
            if (EditingControl is MRTextBoxEditingControl && ((MRTextBoxEditingControl)EditingControl).DisableImeMode)
            {
                EditingControl.ImeMode = ImeMode.Disable;
                return;
            }
            EditingControl.ImeMode = ImeMode;
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            // Sets ImeMode back to oldEnableImeMode, which OnCellBeginEdit captured and
            // OnImeModeChanged refreshes while a cell is in edit mode.
            ImeMode = oldEnableImeMode;
            base.OnCellEndEdit(e);
        }

        /// <summary>
        ///     Raises the CellValidating event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellValidatingEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // A null argument returns without raising CellValidating.
            if (e == null)
            {
                return;
            }
            base.OnCellValidating(e);
            // appvalidatingCancel keeps the application handlers' decision from before the forced
            // cancel below; CommitEditWithValidation reads it.
            appvalidatingCancel = e.Cancel;
            if (isCommitingWithValidation)
            {
                // During CommitEditWithValidation every cell validation is cancelled, whatever the
                // handlers decided, so the move started by ProcessEnterKey does not leave the
                // cell.
                e.Cancel = true;
            }
            if (e != null)
            {
                // validatingCancel holds the final verdict, forced cancel included;
                // OnCellMouseDown uses it to decide whether a failed change of current cell may be
                // swallowed.
                validatingCancel = e.Cancel;
            }
        }

        /// <summary>
        ///     Raises the System.Windows.Forms.DataGridView.RowValidating event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellCancelEventArgs that contains the event data.
        ///    </param>
        protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            base.OnRowValidating(e);
            if (e != null)
            {
                // Row validation also updates validatingCancel, so a cancelled row validation
                // likewise lets OnCellMouseDown swallow the failed cell change.
                validatingCancel = e.Cancel;
            }
        }

        /// <summary>
        ///     Raises the Scroll event.
        /// </summary>
        /// <param name="e">
        ///    A ScrollEventArgs that contains the event data.
        ///    </param>
        protected override void OnScroll(ScrollEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            base.OnScroll(e);
            // With row headers hidden, a horizontal scroll repaints the whole control instead of
            // only the area the base would invalidate.
            if (RowHeadersVisible == false && e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                Invalidate();
            }
        }

        /// <summary>
        ///     Raises the System.Windows.Forms.DataGridView.CellMouseDown event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellMouseEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // A mouse down is ignored completely, base handling included, unless a cell is being
            // edited or focus is already inside the grid.
            if (!IsCurrentCellInEditMode && !ContainsFocus)
            {
                return;
            }
            base.OnCellMouseDown(e);
            if (e == null)
            {
                return;
            }
            // filterMouseMove is true only when the reported row index is at or beyond RowCount.
            // OnMouseMove then drops mouse moves while the vertical scroll bar is visible. Any
            // later mouse down on a row clears the flag again.
            filterMouseMove = e.RowIndex >= RowCount;
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.RowIndex < RowCount && e.ColumnIndex >= 0 && e.ColumnIndex <= ColumnCount)
            {
                // Right-clicking an unselected cell other than the current one makes that cell
                // current, so a context menu acts on it. Right-clicking a cell that is already
                // selected keeps the existing selection.
                DataGridViewCell clickedCell = this[e.ColumnIndex, e.RowIndex];

                // Check if right clicked cell is different than the current cell. Notice Control.MouseButtons reflects the current state.
                //if not would the setCurrentCell create problem when scrollbar clicked in the contextmenushowing event.
                if (CurrentCell != null &&
                       (e.RowIndex != CurrentCell.RowIndex ||
                        e.ColumnIndex != CurrentCell.ColumnIndex))

                {
                    // Check if contextmenu will operate on the right clicked cell
                    if (!clickedCell.Selected)
                    {
                        // Check  if datagridview will allow contextmenu to operate on the right clicked cell
                        try
                        {
                            CurrentCell = clickedCell;        // This operator can fail
                        }
                        catch (InvalidOperationException)
                        {
                            // and this failure is because about cell validation setups.
                            if (!validatingCancel)
                            {
                                // The exception is rethrown unless the last cell or row validation
                                // was cancelled; in that case the grid stays on the old cell.
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Raises the System.Windows.Forms.Control.MouseMove event.
        /// </summary>
        /// <param name="e">
        ///    A System.Windows.Forms.MouseEventArgs that contains the event data.
        ///    </param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e == null)
            {
                base.OnMouseMove(e);
                return;
            }
            bool isVerticalScrollBarVisible = VerticalScrollBar != null && VerticalScrollBar.Visible;
            // Base mouse-move handling is skipped only when filterMouseMove is set and the
            // vertical scroll bar is visible.
            if (filterMouseMove)
            {
                if (isVerticalScrollBarVisible)
                {
                    return;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        ///     Raises the CellContentClick event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (e != null)
            {
                // Commits at once, so a check box change reaches the cell's Value on the click
                // itself instead of when the cell is left.
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0 &&
                       this[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell)
                {
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        ///     Raises the CellContentDoubleClick event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellContentDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentDoubleClick(e);
            if (e != null)
            {
                // Double clicks on a check box cell commit in the same way.
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0 &&
                    this[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell)
                {
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        ///     Extend Validating-CheckBoxClick-CommitEdit procedure
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellMouseEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Toggles the check box when the click lands near the box, before the base raises
            // CellMouseClick.
            ExtendCheckBoxClickResponse(e);
            base.OnCellMouseClick(e);
        }

        /// <summary>
        ///     Extend Validating-CheckBoxClick-CommitEdit procedure
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellMouseEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            // Double clicks use the same enlarged hit area, and each one toggles again here.
            ExtendCheckBoxClickResponse(e);
            base.OnCellMouseDoubleClick(e);
        }

        /// <summary>
        ///     Raises the System.Windows.Forms.Control.Enter event.
        /// </summary>
        /// <param name="e">
        ///    An System.EventArgs that contains the event data.
        ///    </param>
        protected override void OnEnter(EventArgs e)
        {
            if (e == null)
            {
                base.OnEnter(e);
                return;
            }
            // Under the IsFilterEnter condition the base Enter handling is skipped, and with it
            // the edit that EditOnEnter would start.
            if (isFilterEnter && !ContainsFocus && EditMode == DataGridViewEditMode.EditOnEnter)
            {
                return;
            }
            base.OnEnter(e);
        }

        /// <summary>
        ///     Raises the System.Windows.Forms.DataGridView.CellBeginEdit event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellCancelEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // The IME mode is captured first, even for a null argument or a cancelled edit, so
            // OnCellEndEdit always has a value to restore.
            oldEnableImeMode = ImeMode;
            if (e == null)
            {
                base.OnCellBeginEdit(e);
                return;
            }
            if (isFilterEnter && !ContainsFocus && EditMode == DataGridViewEditMode.EditOnEnter)
            {
                // Cancelling here stops an edit from starting while the grid lacks focus in filter
                // mode, and the base CellBeginEdit event is not raised.
                e.Cancel = true;
                return;
            }
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        ///     Raises the System.Windows.Forms.DataGridView.EditModeChanged event.
        /// </summary>
        /// <param name="e">
        ///    An System.EventArgs that contains the event data.
        ///    </param>
        protected override void OnEditModeChanged(EventArgs e)
        {
            if (e == null)
            {
                base.OnEditModeChanged(e);
                return;
            }
            // Matches the IsFilterEditModeChanged rule; any other combination raises
            // EditModeChanged normally.
            if (isFilterEditModeChanged && EditMode == DataGridViewEditMode.EditOnEnter)
            {
                return;
            }
            base.OnEditModeChanged(e);
        }

        /// <summary>
        /// Deal with hot key of down arrow and up arrow
        /// </summary>
        /// <param name="keydata">keys combination value</param>
        /// <returns>true:processed;false:not processed</returns>
        private bool ProcessUpDownCmdKey(Keys keydata)
        {
            // Modifiers are masked off, so Shift+Down or Ctrl+Up also match. The full keydata,
            // modifiers included, is passed on to ProcessUpKey or ProcessDownKey.
            var keycode = (keydata & Keys.KeyCode);

            switch (keycode)
            {
                case Keys.Down:
                case Keys.Up:
                    Control editingControl = EditingControl;
                    var textBox = editingControl as MRTextBox;
                    // Each check below returns the key to normal processing. The editor must be an
                    // MRTextBox with no auto-complete, which uses the arrows for its list; it must
                    // have focus; and it must opt in through
                    // AdvancedProperty.HandleUpDownAsCmdKey.
                    if (textBox == null)
                    {
                        return false;
                    }
                    if (textBox.AutoCompleteMode != AutoCompleteMode.None)
                    {
                        return false;
                    }
                    if (!textBox.Focused)
                    {
                        return false;//Invoke base
                    }
                    if (!textBox.AdvancedProperty.HandleUpDownAsCmdKey)
                    {
                        return false;
                    }
                    // Moves the current cell as the grid's own arrow handling would. Returning
                    // true keeps the text box from also receiving the key.
                    if (keycode == Keys.Up)
                    {
                        ProcessUpKey(keydata);
                    }
                    else
                    {
                        ProcessDownKey(keydata);
                    }
                    return true;//Make the message processed
            }

            return false;
        }

        /// <summary>
        ///     Determines whether the key data represents a normal key or a dialog key.
        /// </summary>
        /// <param name="e">Summary description for e.</param>
        /// <returns>
        ///    <b>true</b> if the key data is a dialog key; otherwise, <b>false</b>.
        ///   </returns>
        /// <remarks>
        ///    This member overrides <see cref="M:System.Windows.Forms.DataGridView.ProcessDataGridViewKey(System.Windows.Forms.KeyEventArgs)" />.
        ///   </remarks>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e != null)
            {
                // e.KeyCode ignores modifiers, so Ctrl+C and Ctrl+Insert reach the copy cases and
                // Shift+Delete reaches the delete case.
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                        // Delete never reaches base.ProcessDataGridViewKey;
                        // ProcessDeleteKeyInternal decides, and calls the base ProcessDeleteKey
                        // when deletion applies.
                        return ProcessDeleteKeyInternal(e.KeyData);

                    case Keys.Return:

                        // Enter is passed on with the Control modifier added, so the base handles
                        // it as Ctrl+Enter. Handled and SuppressKeyPress are copied from the
                        // original arguments.
                        var newKeyArgs = new KeyEventArgs(e.KeyData | Keys.Control);
                        newKeyArgs.Handled = e.Handled;
                        newKeyArgs.SuppressKeyPress = e.SuppressKeyPress;
                        return base.ProcessDataGridViewKey(newKeyArgs);

                    case Keys.Insert:
                    case Keys.C:
                        if (IsCurrentCellInEditMode)
                        {
                            // Prevent copy on the edit cell, let the cell deal with it.
                            return false;
                        }
                        break;
                }
            }
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        ///     Determines whether a dialog key should be processed.
        /// </summary>
        /// <param name="keyData">A  combination of key code.</param>
        /// <returns>
        ///    <b>true</b> if keyData combination value is a tab or enter key; otherwise, <b>false</b>.
        ///   </returns>
        /// <remarks>
        ///    This member overrides <see cref="M:System.Windows.Forms.DataGridView.ProcessDialogKey(System.Windows.Forms.Keys)" />.
        ///   </remarks>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // When a usable form exists, Tab and Enter validate the whole form and end the edit
            // only if validation passes. True is returned either way, so the base never moves the
            // current cell or focus for these keys.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                    var form = FindForm();
                    if (form != null && !form.IsDisposed && form.IsHandleCreated)
                    {
                        if (form.Validate())
                        {
                            EndEdit();
                        }
                        return true;
                    }
                    // Without a form that has a live handle, Tab and Enter fall through to the
                    // base handling.
                    break;
                case Keys.Insert:
                case Keys.C:
                    if (IsCurrentCellInEditMode)
                    {
                        // Prevent copy on the edit cell, let the cell deal with it.
                        return false;
                    }
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        ///     Processes a command key.
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="msg"></param>
        /// <remarks>
        ///    This member overrides <see cref="M:System.Windows.Forms.DataGridView.ProcessCmdKey(System.Windows.Forms.Message@,System.Windows.Forms.Keys)" />.
        ///   </remarks>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The up/down editor shortcut is checked before the base, so it takes priority over
            // the normal command-key processing.
            if (ProcessUpDownCmdKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        ///     Raises the SelectionChanged event.
        /// </summary>
        /// <param name="e">
        ///    A EventArgs that contains the event data.
        ///    </param>
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            // The whole grid is repainted because a selected cell's custom look depends on the
            // current row and cell (see IscellPaintDark). That can change for cells the base would
            // not invalidate.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The sort glyph is drawn after the base, so it appears on top of the column header
            // that was just painted.
            OnPaintSortOrderArrow(e);
        }

        /// <summary>
        /// While cellValueNeededCounter is above zero, paint messages are swallowed and
        /// needRepaintAfterCellValueNeeded records that one was missed; OnCellValueNeeded issues
        /// the repaint when it exits.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (cellValueNeededCounter > 0 && m.Msg == WmPaint)
            {
                //经过试验发现ViutalMode下代码进入OnCellValueNeeded后仍然有绘制发生，并且WndProc外绘制区域和WndProc内绘制区域有重叠，
                //这可能是系统Bug，这个bug导致OnCellValueNeeded如果包含耗时操作会不停的重复调用OnCellValueNeeded，为了避免这一点，在
                //第一次进入OnCellValueNeeded后屏蔽后续的绘制消息，等到第一次OnCellValueNeeded退出后再执行重绘。
                Logging.Source.TraceInformation("MRDataGridView.WndProc:abond WmPaint when cell value needed, m is {0}, cellValueNeededCounter is {1}, needRepaintAfterCellValueNeeded is {2}.", m,cellValueNeededCounter,needRepaintAfterCellValueNeeded);
                needRepaintAfterCellValueNeeded = true;
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            bool reentry = false;
            try
            {
                // reentry is true when a value request arrives while another is still running.
                // Example: the outer call raises the counter to 1; a nested call sees 1, sets
                // reentry and raises the counter to 2. The flag only affects logging.
                reentry = cellValueNeededCounter > 0;
                cellValueNeededCounter++;
                base.OnCellValueNeeded(e);
                if (reentry || needRepaintAfterCellValueNeeded)
                {
                    Logging.Source.TraceInformation("MRDataGridView:reentry deteched, e is {0}, cellValueNeededCounter is {1}, needRepaintAfterCellValueNeeded is {2}.", e, cellValueNeededCounter, needRepaintAfterCellValueNeeded);
                }
            }
            finally
            {
                // Decremented in finally, so an exception in a handler cannot leave the counter
                // raised and WndProc swallowing paints. A dropped paint is replaced by one full
                // Invalidate. On a nested exit the counter is still positive, so that paint may be
                // dropped again and retried at the outer exit.
                cellValueNeededCounter--;
                if (needRepaintAfterCellValueNeeded)
                {
                    needRepaintAfterCellValueNeeded = false;
                    Invalidate();
                }
            }
        }


        protected override void Dispose(bool disposing)
        {
            //set invisible firstly for avoding re-paint
            Visible = false;
            base.Dispose(disposing);
        }

        #region Sort

        #region Draw column header sortBase on VirtualMode*SortOrder

        /// <summary>
        /// Far alignment puts the glyph at the trailing end of the header rectangle, centred
        /// vertically.
        /// </summary>
        private static StringFormat CreateSortOrderStringFormat()
        {
            var sortOrderStringFormat = new StringFormat();

            sortOrderStringFormat.Alignment = StringAlignment.Far;
            sortOrderStringFormat.LineAlignment = StringAlignment.Center;
            return sortOrderStringFormat;
        }

        protected virtual void OnPaintSortOrderArrow(PaintEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // Drawn only in VirtualMode, with a sort order other than None and a sorted column
            // assigned.
            if (VirtualMode && virtualModeSortOrder != SortOrder.None)
            {
                if (virtualModeSortedColumn != null)
                {
                    // Row index -1 selects the column header cell. A column scrolled out of view
                    // gives an empty rectangle, so nothing visible is drawn.
                    var headerBounds = GetCellDisplayRectangle(virtualModeSortedColumn.Index, -1, false);
                    if (virtualModeSortOrder == SortOrder.Ascending)
                    {
                        // Ascending and descending each draw a different single character in the
                        // Marlett font; SortOrder.None draws nothing.
                        e.Graphics.DrawString("t", sortOrderFont, sortOrderBrush, headerBounds, sortOrderStringFormat);
                    }
                    else if (virtualModeSortOrder == SortOrder.Descending)
                    {
                        e.Graphics.DrawString("u", sortOrderFont, sortOrderBrush, headerBounds, sortOrderStringFormat);
                    }
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        ///     Raises the CellPainting event.
        /// </summary>
        /// <param name="e">
        ///    A DataGridViewCellPaintingEventArgs that contains the event data.
        ///    </param>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // Null arguments go straight to the base.
            if (e == null)
            {
                base.OnCellPainting(e);
                return;
            }
            if (unifyUI )
            {
                // Row -1 is the column header row, including the top-left cell where column -1
                // meets it; OnCustomPaintColumnHeader handles both.
                if (-1 == e.RowIndex)//ColumnHeader
                {
                    OnCustomPaintColumnHeader(e);
                }
                // Row header cells of data rows; the header row itself is handled above.
                if ((-1 == e.ColumnIndex) && (e.RowIndex >= 0))//RowHeader
                {
                    if (IsRowHeaderWithoutArrow)
                    {
                        OnCustomPaintRowHeaderWithoutArrow(e);
                    }
                    else
                    {
                        OnCustomPaintRowHeader(e);
                    }
                }
                // Data cells; OnCustomPaintGeneralCell paints only the selected ones, and the rest
                // keep the default look.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)//general cell hocus-pocus
                {
                    OnCustomPaintGeneralCell(e);
                }
            }
            // The base still raises CellPainting, so subscribers run with e.Handled possibly
            // already set by the custom painters and can paint on top.
            base.OnCellPainting(e);
        }

        /// <summary>
        /// Raises MultipleRowsUserDeleting; a handler that sets Cancel stops the whole multi-row
        /// delete in ProcessDeleteKeyInternal.
        /// </summary>
        protected virtual void OnMultipleRowsUserDeleting(CancelEventArgs e)
        {
            if (MultipleRowsUserDeleting != null)
            {
                MultipleRowsUserDeleting(this, e);
            }
        }

        /// <summary>
        /// Raises MultipleRowsUserDeleted with the rows collected while the delete ran.
        /// </summary>
        protected virtual void OnMultipleRowsUserDeleted(MultipleRowsUserDeletedEventArgs e)
        {
            if (MultipleRowsUserDeleted != null)
            {
                MultipleRowsUserDeleted(this, e);
            }
        }

        protected override void OnUserDeletedRow(DataGridViewRowEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            // Each deleted row is recorded only in MultiSelect mode, so ProcessDeleteKeyInternal
            // can report all of them together afterwards. Example: deleting three selected rows
            // adds three entries before the Deleted event.
            if (MultiSelect)
            {
                multipleUserDeletedRows.Add(e.Row);
            }
            base.OnUserDeletedRow(e);
        }

        /// <summary>
        /// Delete is taken over only when rows may be deleted, no editing control is showing and a
        /// whole-row selection mode is active. Otherwise ProcessDeleteKeyInternal returns false and
        /// the grid does not process the key.
        /// </summary>
        protected virtual bool CheckProcessDeleteKey()
        {
            if (!AllowUserToDeleteRows)
            {
                return false;
            }
            if (EditingControl != null)
            {
                return false; // Let the user edit the cell text.
            }
            switch (SelectionMode)
            {
                case DataGridViewSelectionMode.FullRowSelect:
                case DataGridViewSelectionMode.RowHeaderSelect:
                    return true;
            }
            return false;
        }
        #endregion

        #region Private Operations
        /// <summary>
        /// The order matters. The row list is cleared, the cancelable Deleting event runs, the base
        /// ProcessDeleteKey removes rows (each one added by OnUserDeletedRow), and then Deleted
        /// reports the collected rows and the list is cleared again. Single-select grids skip both
        /// events and delete directly.
        /// </summary>
        private bool ProcessDeleteKeyInternal(Keys keydata)
        {
            if (!CheckProcessDeleteKey())
            {
                return false;
            }
            if (!MultiSelect)
            {
                return ProcessDeleteKey(keydata);
            }
            multipleUserDeletedRows.Clear();

            var e = new CancelEventArgs();
            OnMultipleRowsUserDeleting(e);
            if (e.Cancel)
            {
                // A cancelled delete still reports the key as processed, so nothing else acts on
                // Delete.
                return true; //processed
            }
            bool processed = ProcessDeleteKey(keydata); //invoke special handler
            // Raised even when ProcessDeleteKey removed nothing; the list is then empty. The list
            // is cleared as soon as the event returns.
            OnMultipleRowsUserDeleted(new MultipleRowsUserDeletedEventArgs(multipleUserDeletedRows));
            multipleUserDeletedRows.Clear();
            return processed;
        }

        /// <summary>
        ///     Unify display of header
        /// </summary>
        private void OnCustomPaintColumnHeader(DataGridViewCellPaintingEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            Rectangle headerBounds = e.CellBounds;   // like as e.ClipBounds
            // For zero-sized cells Handled stays false and the base paints them.
            if (headerBounds.Width > 0 && headerBounds.Height > 0)
            {
                //grid cells
                if (IsPrintBorderLine)
                {
                    // When border lines are printed, the header gets the SortBar2 image scaled to
                    // the cell, a dark separator on its right edge and a light one on its left
                    // edge.
                    DrawHelper.DrawImageScale(e.Graphics, DgvSortBar2, headerBounds);
                    using (var pen = new Pen(ThemeManager.Instance.ColorTable.SortBarVSepLineDark)) // Add separator lines
                    {
                        e.Graphics.DrawLine(pen,
                                                 new Point(headerBounds.Right - 1, headerBounds.Top),
                                                 new Point(headerBounds.Right - 1, headerBounds.Bottom));
                        pen.Color = ThemeManager.Instance.ColorTable.SortBarVSepLineLight;
                        e.Graphics.DrawLine(pen,
                                                 headerBounds.Location,
                                                 new Point(headerBounds.Left, headerBounds.Bottom));
                    }
                }
                else if (DataGridViewPaintParts.Background == (DataGridViewPaintParts.Background & e.PaintParts))
                {
                    // Without border lines the header is filled plain white, but only if the
                    // background part was requested.
                    e.Graphics.FillRectangle(Brushes.White, headerBounds);
                }

                // Paint the content foreground
                e.PaintContent(headerBounds);
                // Column -1 here is the top-left cross header; CrossHeadText is drawn over it
                // after the base content.
                if (-1 == e.ColumnIndex)//crossHead
                {
                    OnCustomPaintCrossHeader(e);
                }
                // Handled stops the base from painting this header cell again over the custom
                // drawing.
                e.Handled = true;
            }
        }

        /// <summary>
        ///     For print.
        /// </summary>
        private void OnCustomPaintCrossHeader(DataGridViewCellPaintingEventArgs e)
        {
            // Nothing is drawn without text; the text is centred horizontally and trimmed with an
            // ellipsis when too long.
            if (e == null || e.Graphics == null || string.IsNullOrEmpty(CrossHeadText))
            {
                return;
            }
            using (var sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                // The quality settings live inside a graphics container, so EndContainer restores
                // the caller's smoothing, compositing and text-rendering settings.
                var cs = e.Graphics.BeginContainer();
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                e.Graphics.DrawString(CrossHeadText, Font, Brushes.Black, e.CellBounds, sf);
                e.Graphics.EndContainer(cs);
            }
        }

        /// <summary>
        ///     Unify display of header
        /// </summary>
        private void OnCustomPaintRowHeader(DataGridViewCellPaintingEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            Rectangle headerBounds = e.CellBounds;   // like as e.ClipBounds
            if (headerBounds.Width > 0 && headerBounds.Height > 0)
            {
                // In FullRowSelect mode the current row's header gets the SelectedBar2 image
                // stretched across it. Every other row alternates by index, even light and odd
                // dark. Example: rows 0 and 2 are light, rows 1 and 3 dark.
                if (DataGridViewSelectionMode.FullRowSelect == SelectionMode &&
                     CurrentRow != null &&
                     e.RowIndex == CurrentRow.Index)
                {
                    DrawHelper.DrawHorizontalScale(e.Graphics, DgvSelectedBar2, headerBounds);
                }
                else
                {
                    var color = e.RowIndex % 2 == 0
                                    ? ThemeManager.Instance.ColorTable.DgvRowHeaderLight
                                    : ThemeManager.Instance.ColorTable.DgvRowHeaderDark;

                    using (var brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, headerBounds);
                    }
                }
                // The same pair of separators as the column header: dark on the right edge, light
                // on the left.
                using (var pen = new Pen(ThemeManager.Instance.ColorTable.SortBarVSepLineDark)) //  Add separator lines
                {
                    e.Graphics.DrawLine(pen,
                                             new Point(headerBounds.Right - 1, headerBounds.Top),
                                             new Point(headerBounds.Right - 1, headerBounds.Bottom));
                    pen.Color = ThemeManager.Instance.ColorTable.SortBarVSepLineLight;
                    e.Graphics.DrawLine(pen,
                                             headerBounds.Location,
                                             new Point(headerBounds.Left, headerBounds.Bottom));
                }


                // Paint the content foreground
                e.PaintContent(headerBounds);
                // Handled keeps the base from repainting over this header.
                e.Handled = true;
            }
        }
        /// <summary>
        ///     Unify display of header,there is not arrow on the right of the cell.
        /// </summary>
        void OnCustomPaintRowHeaderWithoutArrow(DataGridViewCellPaintingEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            Rectangle headerBounds = e.CellBounds;   // like as e.ClipBounds
            if (headerBounds.Width > 0 && headerBounds.Height > 0)
            {
                // The background and separators match OnCustomPaintRowHeader.
                if (DataGridViewSelectionMode.FullRowSelect == SelectionMode &&
                     CurrentRow != null &&
                     e.RowIndex == CurrentRow.Index)
                {
                    DrawHelper.DrawHorizontalScale(e.Graphics, DgvSelectedBar2, headerBounds);
                }
                else
                {
                    var color = e.RowIndex % 2 == 0
                                    ? ThemeManager.Instance.ColorTable.DgvRowHeaderLight
                                    : ThemeManager.Instance.ColorTable.DgvRowHeaderDark;
                    using (var brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, headerBounds);
                    }
                }
                using (var pen = new Pen(ThemeManager.Instance.ColorTable.SortBarVSepLineDark)) //  Add separator lines
                {
                    e.Graphics.DrawLine(pen,
                                             new Point(headerBounds.Right - 1, headerBounds.Top),
                                             new Point(headerBounds.Right - 1, headerBounds.Bottom));
                    pen.Color = ThemeManager.Instance.ColorTable.SortBarVSepLineLight;
                    e.Graphics.DrawLine(pen,
                                             headerBounds.Location,
                                             new Point(headerBounds.Left, headerBounds.Bottom));
                }
                // Only the formatted text is drawn, through the private PaintContent, instead of
                // e.PaintContent with the base row header content.
                PaintContent(e);
                e.Handled = true;
            }
        }
        /// <summary>
        ///     Paint the content with right jumpy LineAlignment
        /// </summary>
        /// <param name="e"></param>
        private void PaintContent(DataGridViewCellPaintingEventArgs e)
        {
            // cellHasFocus compares the painted cell with CurrentCellAddress. No text is drawn for
            // the cell whose editing control is showing, because that control displays the value.
            Point cellFocusAddress = CurrentCellAddress;
            bool cellHasFocus =  cellFocusAddress.X == e.ColumnIndex && cellFocusAddress.Y == e.RowIndex;
            bool cellInEdit = cellHasFocus && EditingControl != null;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;

            // Null or non-string formatted values draw nothing here.
            var formattedString = e.FormattedValue as string;
            if (formattedString != null && !cellInEdit)
            {
                #region Copy core code from System system class

                // The text format flags come from the framework's internal
                // DataGridViewUtilities.ComputeTextFormatFlagsForCellStyleAlignment, reached
                // through reflection. Alignment, wrapping and right-to-left layout therefore match
                // what a standard cell would use.
                Assembly assembly = Assembly.GetAssembly(typeof(DataGridView));

                Type dataGridViewUtilitiesType = assembly.GetType("System.Windows.Forms.DataGridViewUtilities");

                MethodInfo methodInfo = dataGridViewUtilitiesType.
                                        GetMethod("ComputeTextFormatFlagsForCellStyleAlignment",
                                        BindingFlags.Static | BindingFlags.NonPublic);

                var flags = (TextFormatFlags)
                                methodInfo.Invoke(null, new object[] {  RightToLeft == RightToLeft.Yes ,
                                                                        e.CellStyle.Alignment,
                                                                        e.CellStyle.WrapMode   });
                #endregion

                #region Paint DefaultText
                if ((e.PaintParts & DataGridViewPaintParts.ContentForeground) != 0)
                {
                    // Single-line text gets an ellipsis when it overflows; wrapping text is left
                    // as it is.
                    if ((flags & TextFormatFlags.SingleLine) != 0)
                    {
                        flags |= TextFormatFlags.EndEllipsis;
                    }
                    // The colour follows the Selected state: SelectionForeColor for selected
                    // cells, ForeColor otherwise.
                    TextRenderer.DrawText(e.Graphics,
                        formattedString,
                        e.CellStyle.Font,
                        e.CellBounds,
                        selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
                        flags);
                }
                #endregion
            }
        }

        /// <summary>
        ///     Unify display of general cell
        ///     <param name="e"></param>
        /// </summary>
        private void OnCustomPaintGeneralCell(DataGridViewCellPaintingEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Only selected cells are custom painted; for the others Handled stays false and the
            // base draws them.
            if (this[e.ColumnIndex, e.RowIndex].Selected)
            {
                Rectangle backgroundBounds = e.CellBounds;   // like as e.ClipBounds
                if (backgroundBounds.Width > 0 && backgroundBounds.Height > 0)
                {
                    // Dark cells get the SelectedBar2 image. Other selected cells get the base
                    // background without its selection colour, because the second argument is
                    // false.
                    bool isDark = IscellPaintDark(e.ColumnIndex, e.RowIndex);
                    if (isDark && showSelection)
                    {
                        DrawHelper.DrawHorizontalScale(e.Graphics, DgvSelectedBar2, backgroundBounds);
                    }
                    else
                    {
                        e.PaintBackground(e.ClipBounds, false);
                    }


                    // Paint the content foreground
                    e.PaintContent(backgroundBounds);

                    // Lighter selected cells are filled with the DgvSelection colour after their
                    // content has been painted.
                    if (showSelection && !isDark)
                    {
                        if (this[e.ColumnIndex, e.RowIndex].Selected)// 防止选择被去掉，还在绘制选择背景导致单元格无法回滚。
                        {
                            using (var brush = new SolidBrush(ThemeManager.Instance.ColorTable.DgvSelection))
                            {
                                e.Graphics.FillRectangle(brush, backgroundBounds);
                            }
                        }
                    }

                    // Vertical separators are drawn unless the cell border style is None or one of
                    // the horizontal-only styles.
                    if (DataGridViewCellBorderStyle.None != CellBorderStyle &&
                         DataGridViewCellBorderStyle.RaisedHorizontal != CellBorderStyle &&
                         DataGridViewCellBorderStyle.SingleHorizontal != CellBorderStyle &&
                         DataGridViewCellBorderStyle.SunkenHorizontal != CellBorderStyle
                        )
                    {
                        using (var pen = new Pen(ThemeManager.Instance.ColorTable.SortBarVSepLineDark)) // Add separator lines
                        {
                            e.Graphics.DrawLine(pen,
                                                     new Point(backgroundBounds.Right - 1, backgroundBounds.Top),
                                                     new Point(backgroundBounds.Right - 1, backgroundBounds.Bottom));
                            pen.Color = ThemeManager.Instance.ColorTable.SortBarVSepLineLight;
                            e.Graphics.DrawLine(pen,
                                                     backgroundBounds.Location,
                                                     new Point(backgroundBounds.Left, backgroundBounds.Bottom));
                        }
                    }

                    // The dotted frame marks the current cell only while the grid contains focus
                    // and selection is shown.
                    if (showSelection && ContainsFocus && CurrentCell != null)
                    {
                        if (e.ColumnIndex == CurrentCellAddress.X)
                        {
                            if (e.RowIndex == CurrentCellAddress.Y)
                            {
                                // Determine if grid is focused and have a CurrentCell, than paint a frame around it.
                                using (var currentCellPen = new Pen(ThemeManager.Instance.ColorTable.DgvCurrentCellFrame))
                                {
                                    currentCellPen.DashStyle = DashStyle.Dot;
                                    // The frame is inset by the cell padding and shortened for the
                                    // separator lines. Example: a 100x27 cell with 2-pixel padding
                                    // on every side gives an offset of (2, 2) and a 94x22
                                    // rectangle.
                                    var padding = CurrentCell.InheritedStyle.Padding;
                                    var rect = backgroundBounds;
                                    rect.X += padding.Left;
                                    rect.Y += padding.Top;
                                    rect.Width -= padding.Horizontal + 2;       // Add the cell seperator width
                                    rect.Height -= padding.Vertical + 1;        // Add the cell seperator width
                                    e.Graphics.DrawRectangle(currentCellPen, rect);
                                }
                            }
                        }
                    }

                    // Handled is set for every selected cell painted here, so the base does not
                    // draw over the custom selection.
                    e.Handled = true;
                }
            }//if(isSelected)
        }


        /// <summary>
        ///     determine if cell is dark
        /// </summary>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool IscellPaintDark(int col, int row)
        {
            // && binds tighter than ||, so this is true in three cases. A cell is dark if it is in
            // FullRowSelect, in the current row and selected; if it is in FullColumnSelect, in the
            // current column and selected; or if it is the current cell in any mode. Example: in
            // FullRowSelect with current row 4, selected cell (2,4) is dark and selected cell
            // (2,5) is not.
            return DataGridViewSelectionMode.FullRowSelect == SelectionMode &&
                   CurrentRow != null &&
                   CurrentRow.Index == row && this[col, row].Selected ||
                   DataGridViewSelectionMode.FullColumnSelect == SelectionMode &&
                   CurrentCell != null &&
                   CurrentCell.ColumnIndex == col && this[col, row].Selected ||
                   CurrentCell != null &&
                   CurrentCell.ColumnIndex == col && CurrentCell.RowIndex == row;
        }

        private string printId;

        /// <summary>
        ///     Avoid SortOrder applyed to rowsHeader
        /// </summary>
        private SortOrder virtualModeSortOrder = SortOrder.None;

        /// <summary>
        ///     Avoid SortedColumn applyed to rowsHeader
        /// </summary>
        private DataGridViewColumn virtualModeSortedColumn = null;

        /// <summary>
        /// Backing field for IsPrintBorderLine; read by Draw and by the column header painter.
        /// </summary>
        private bool printBorderLine = true;

        /// <summary>
        /// The last Cancel value seen in cell or row validation, forced cancels included.
        /// </summary>
        private bool validatingCancel = false;

        /// <summary>
        /// True only while CommitEditWithValidation runs; it makes OnCellValidating cancel every
        /// validation.
        /// </summary>
        private bool isCommitingWithValidation = false;

        /// <summary>
        /// The handlers' verdict from the latest cell validation, before any forced cancel.
        /// </summary>
        private bool appvalidatingCancel = false;
        /// <summary>
        /// Rows the user removed during a MultiSelect delete. OnUserDeletedRow fills the list, and
        /// it is cleared before and after each ProcessDeleteKeyInternal run.
        /// </summary>
        private List<DataGridViewRow> multipleUserDeletedRows = new List<DataGridViewRow>();

        /// <summary>
        ///     指示是否对该控件运用统一的界面风格
        /// </summary>
        private bool unifyUI = true;

        /// <summary>
        /// Widens the click target of an editable check box. A left click inside the enlarged area
        /// but outside the box flips the value; clicks on the box itself are left to the base
        /// toggle. Example: row height 27 and box height 13 give (27 - 13) / 2 = 7, so the box
        /// grows by 7 pixels on every side.
        /// </summary>
        private void ExtendCheckBoxClickResponse(DataGridViewCellMouseEventArgs e)
        {
            if (MouseButtons.Left == e.Button &&
                e.RowIndex >= 0 &&
                e.ColumnIndex >= 0 &&
                DataGridViewEditMode.EditProgrammatically != EditMode)
            {
                var checkBoxCell = this[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                // Read-only cells, a disabled grid and EditProgrammatically mode get no extra
                // toggle.
                if (checkBoxCell != null && !checkBoxCell.ReadOnly && Enabled)
                {
                    Rectangle contentBounds = checkBoxCell.ContentBounds;
                    Rectangle hitemTestBounds = contentBounds;
                    int heightDelta = (Rows[e.RowIndex].Height - hitemTestBounds.Height) / 2;
                    hitemTestBounds.Inflate(heightDelta, heightDelta);
                    if (hitemTestBounds.Contains(e.Location)
                         && !contentBounds.Contains(e.Location))
                    {
                        // A null or database null value counts as unchecked. Any other non-bool
                        // value fails the cast.
                        bool val = checkBoxCell.Value == null || checkBoxCell.Value == DBNull.Value || !(bool)(checkBoxCell.Value);
                        // The editing formatted value and the stored Value are both set to the
                        // flipped state, so they agree.
                        checkBoxCell.EditingCellFormattedValue = val;
                        checkBoxCell.Value = val;
                    }
                }
            }
        }
        /// <summary>
        /// When a Character is entered by user.,sets the <b>ImeMode</b> property to the state
        /// when the cell that entered edit mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImeModeChanged(object sender, EventArgs e)
        {
            // Only changes made while a cell is in edit mode are saved, so OnCellEndEdit keeps the
            // mode chosen during editing.
            if (IsCurrentCellInEditMode)
            {
                oldEnableImeMode = ImeMode;
            }  
        }

        /// <summary>
        /// Set by OnCellMouseDown and read by OnMouseMove.
        /// </summary>
        private bool filterMouseMove = false;

        /// <summary>
        /// Nesting depth of OnCellValueNeeded calls; WndProc drops paint messages while it is above
        /// zero.
        /// </summary>
        private int cellValueNeededCounter = 0;

        /// <summary>
        /// Set when a paint message was dropped; OnCellValueNeeded clears it and invalidates the
        /// control once.
        /// </summary>
        private bool needRepaintAfterCellValueNeeded;
        /// <summary>
        /// IME mode to restore when an edit ends; it stays Disable until the first edit captures
        /// the current mode.
        /// </summary>
        private ImeMode oldEnableImeMode = ImeMode.Disable;
        #endregion
    }
}
