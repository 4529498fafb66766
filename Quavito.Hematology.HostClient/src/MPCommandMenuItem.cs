/*
 * Defines a menu button control whose background image and color follow its enabled, checked,
 * focus, press and hover state. It also defines the event-argument and data types for questions
 * with selectable answers and for progress-reporting work. Checked-related colors go through
 * UpdateColor, which reapplies ForeColor and reruns RefreshBackGround; the state colors only store
 * the value and repaint. RefreshBackGround overrides a base hook and picks exactly one image/color
 * pair per state. AskResultEventArgs splits an AskResult flags value into single options and picks
 * a default. BeginWorkEventArgs derives step and expected end from a range, scaling by 1000 when
 * progress advances automatically.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Quavito.Hematology.HostClient {
	public class MPCommandMenuItem : MPMenuItemBase {

        /// <summary>
        /// OnPaintBackground uses this color to draw a 2-pixel frame while the control is focused
        /// but neither pressed nor hovered.
        /// </summary>
        private System.Drawing.Color focusBorderColor = Color.FromArgb(0, 206, 0);
        private System.Drawing.Color avaiableBackColor = Color.FromArgb(57, 94, 133);
        private System.Drawing.Color floatBackColor = Color.FromArgb(70, 116, 166);
        private System.Drawing.Color focusBackColor = Color.FromArgb(56, 134, 110);
        private System.Drawing.Color pressBackColor = Color.FromArgb(36, 60, 88);
        /// <summary>
        /// By default the idle, disabled and checked background colors share one RGB value, so the
        /// state images tell those states apart.
        /// </summary>
        private System.Drawing.Color invalidBackColor = Color.FromArgb(57, 94, 133);

        private bool ischecked;
        private System.Drawing.Color checkedBackColor = Color.FromArgb(57, 94, 133);
        private System.Drawing.Color checkedForeColor = Color.White;
        private System.Drawing.Color uncheckedForeColor = Color.White;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// UpdateColor runs after InitializeComponent so ForeColor and BackColor already match the
		/// unchecked state when the control is created.
		/// </summary>
		public MPCommandMenuItem() {
			InitializeComponent();
			UpdateColor();
		}

		[DefaultValue(false)]
		public bool Checked {
			get {
				return ischecked;
			}
			// Unlike the color setters, this setter refreshes and invalidates even when the value
			// does not change.
			set {
				ischecked = value;
				UpdateColor();
				base.Invalidate();
			}
		}

		public System.Drawing.Color CheckedBackColor {
			get {
				return checkedBackColor;
			}
			set {
				// The new color is applied through UpdateColor, but RefreshBackGround uses it only
				// while the control is enabled and checked.
				if (value != checkedBackColor) {
					checkedBackColor = value;
					UpdateColor();
				}
			}
		}

		public System.Drawing.Color CheckedForeColor {
			get {
				return checkedForeColor;
			}
			set {
				if (value != CheckedForeColor) {
					checkedForeColor = value;
					UpdateColor();
				}
			}
		}

		public System.Drawing.Color UNCheckedForeColor {
			get {
				return uncheckedForeColor;
			}
			set {
				if (value != uncheckedForeColor) {
					uncheckedForeColor = value;
					UpdateColor();
				}
			}
		}

		protected System.Drawing.Color FocusBorderColor {
            get { return this.focusBorderColor; }
            // Invalidating is enough here because the border is drawn on every background paint
            // from the current field value.
            set {
                if (value != focusBorderColor) {
                    focusBorderColor = value;
                    base.Invalidate();
                }
            }
        }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[ToolboxItem(false)]
        public System.Drawing.Color AvaiableBackColor {
            // These state colors are only stored and invalidated. BackColor is assigned only
            // inside RefreshBackGround, so a new value appears the next time RefreshBackGround
            // runs.
            get { return this.avaiableBackColor; }
            set {
                if (value != avaiableBackColor) {
                    avaiableBackColor = value;
                    base.Invalidate();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
        public System.Drawing.Color FloatBackColor {
            get { return this.floatBackColor; }
            set {
                if (value != floatBackColor) {
                    floatBackColor = value;
                    base.Invalidate();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
        public System.Drawing.Color FocusBackColor {
            get { return this.focusBackColor; }
            set {
                if (value != focusBackColor) {
                    focusBackColor = value;
                    base.Invalidate();
                }
            }
        }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[ToolboxItem(false)]
		public System.Drawing.Color PressBackColor {
			get { return this.pressBackColor; }
			set {
				if (value != pressBackColor) {
					pressBackColor = value;
					base.Invalidate();
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[ToolboxItem(false)]
		public System.Drawing.Color InvalidBackColor {
			get { return this.invalidBackColor; }
			set {
				if (value != invalidBackColor) {
					invalidBackColor = value;
					base.Invalidate();
				}
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent) {
			if (pevent == null) return;
			base.OnPaintBackground(pevent);
			// The frame is drawn at Width-1 and Height-1 because a rectangle that size would
			// otherwise put its right and bottom edges outside the client area.
			if (base.Focused && !Press && !MouseOn) {
				using (Pen pen = new Pen(focusBorderColor, 2F)) {
					pevent.Graphics.DrawRectangle(pen, new Rectangle(0, 0, base.Width - 1, base.Height - 1));
				}
			} 
		}

        /// <summary>
        /// The branch order sets the priority: disabled, then checked, then hover, then focus, then
        /// press, then idle. For example, a focused control that is pressed while the mouse is
        /// outside takes the hover look. An unfocused control that is pressed outside falls through
        /// to the idle look. The press look needs both Press and MouseOn.
        /// </summary>
        protected override void RefreshBackGround() {
			if (base.Enabled) {
				if (ischecked) {
					BackgroundImage = this.SelectImg;
					BackColor = CheckedBackColor;
				} else if ((!Focused && !Press && MouseOn) || (Focused && !Press && MouseOn) || (Focused && Press && !MouseOn)) {
					BackgroundImage = this.FloatImg;
					BackColor = floatBackColor;
				} else if (this.Focused && !Press && !MouseOn) {
					BackgroundImage = this.FocusImg;
					BackColor = focusBackColor;
				} else if (Press && MouseOn) {
					BackgroundImage = this.PressImg;
					BackColor = pressBackColor;
				} else {
					BackgroundImage = this.AvaiableImg;
					// Any checked state is taken by the first branch, so ischecked is false here
					// and this always picks avaiableBackColor.
					BackColor = ischecked ? CheckedBackColor : avaiableBackColor;
				}
			} else {
				BackgroundImage = this.InvalidImg;
				BackColor = invalidBackColor;
			}
        }

		/// <summary>
		/// Recomputing both ForeColor and the background keeps the text color and fill in step
		/// after any change to the checked state or a checked-related color.
		/// </summary>
		private void UpdateColor() {
			if (ischecked) {
				ForeColor = checkedForeColor;
			} else {
				ForeColor = uncheckedForeColor;
			}
			RefreshBackGround();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}

	public class AskResultEventArgs : EventArgs {
		/// <summary>
		/// The shorter constructors pass optionals as the default too, so Default becomes the first
		/// enum member, in ascending numeric order, whose bits all fall within optionals.
		/// </summary>
		public AskResultEventArgs(string content, AskResult optionals) : this(string.Empty, content, optionals, optionals, -100000) { }
		public AskResultEventArgs(string content, AskResult optionals, int timeout) : this(string.Empty, content, optionals, optionals, timeout) { }
		public AskResultEventArgs(string caption, string content, AskResult optionals, AskResult defopt, int timeout) {
			if (string.IsNullOrEmpty(caption)) {
				this.Caption = string.Empty;
			} else {
				this.Caption = caption;
			}
			if (string.IsNullOrEmpty(content)) {
				this.Content = string.Empty;
			} else {
				this.Content = content;
			}
			this.Optionals = new System.Collections.ObjectModel.Collection<AskResult>();
			this.TimeOut = timeout;

			// Enum.GetValues returns members sorted by value. Default is the first member whose
			// bits are a subset of defopt, and a member valued zero would match any mask.
			Array vals = Enum.GetValues(typeof(AskResult));
			foreach (AskResult val in vals) {
				if ((val & defopt) == val) {
					this.Default = val;
					break;
				}
			}

			// Optionals collects every member whose bits fall within the mask, including combined
			// members. For example, with members 1 and 2 and optionals 3, it holds both in
			// ascending order.
			foreach (AskResult val in vals) {
				if ((val & optionals) == val) {
					this.Optionals.Add(val);
				}
			}
			// A default outside the offered options is replaced by the first option. If no member
			// fits optionals, the list is empty and this index throws ArgumentOutOfRangeException.
			if(false == this.Optionals.Contains(this.Default)) {
				this.Default = this.Optionals[0];
			}
		}

		//标题
		public string Caption { get; private set; }
		
		//内容
		public string Content { get; private set; }
		
		public System.Collections.ObjectModel.Collection<AskResult> Optionals { get; private set; }
		
		//默认选项
		public AskResult Default { get; private set; }
		
		//超时
		public int TimeOut { get; private set; }

		//问询者的处理结果
		public AskResult Result { get; set; }
	}

	public class PrepareWorkEventArgs : EventArgs {
		public PrepareWorkEventArgs(ProgressIDType progressID, ProgressGroup progGroup, CustormType srcStyle, bool canCanceled) {
            ProgressID = progressID;
			ProgGroup = progGroup;
			Style = srcStyle;
            CanCanceled = canCanceled;
		}
        public CustormType Style { get; private set; }
        public ProgressIDType ProgressID { get; private set; }
        public bool CanCanceled { get; private set; }
        public ProgressGroup ProgGroup { get; private set; }
	}

	public class BeginWorkEventArgs : EventArgs {
        public BeginWorkEventArgs(ProgressIDType progressID, CustormType style, string caption, int range, bool isauto) {
			ProgressID = progressID;
			Style = style;
            Caption = caption;
            Current = 0;
            // In automatic mode each unit of range is scaled by 1000. For example, range 5 with
            // isauto gives Step 1000 and ExpectedEnd 5000, while range 5 without it gives Step 1
            // and ExpectedEnd 5.
            Step = isauto ? 1 * 1000 : 1;
			Range = range;
            var expect = isauto ? range * 1000 : range;
            ExpectedEnd = expect;
            IsAuto = isauto;
			// Current starts at 0, so this applies only to a negative expected end. Then
			// ExpectedEnd becomes three steps and auto mode is forced on. For example, range -1
			// without isauto gives Step 1, ExpectedEnd 3 and IsAuto true.
			if (expect < Current) {
                ExpectedEnd = 3 * Step;
                IsAuto = true;
			}
		}
        public string Caption { get; private set; }

        //总范围
        public int Range { get; private set; }

        //开始工作时的当前值
        public int Current { get; private set; }

        //预计工作结束时的当前值
        public int ExpectedEnd { get; private set; }

        //每次递增量
        public int Step { get; private set; }

        //是否自动增加当前值（用于界面显示工作进度）
        public bool IsAuto { get; private set; }

        //样式
        public CustormType Style { get; private set; }

        //业务ID
        public ProgressIDType ProgressID { get; set; }

        //是否可取消
        public bool CanCanceled { get; private set; }

        //日志用
        public override string ToString() {
            // The log text labels ProgressID as TaskID.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}(Caption={1}, Current={2}, ExpectedEnd={3}, Step={4}, IsAuto={5}, TaskID={6}, CanCancel={7})", "BeginWorkEventArgs", Caption, Current, ExpectedEnd, Step, IsAuto, ProgressID, CanCanceled);
        }
	}

	public class WorkReportEventArgs : EventArgs {
        public WorkReportEventArgs(ProgressIDType progressID, int current, string content) {
			ProgressID = progressID;
			Current = current;
			Content = content;
		}
		//业务ID
        public ProgressIDType ProgressID { get; private set; }

		//当前值
		public int Current { get; private set; }

		//显示内容（开展到哪一步）
		public string Content { get; private set; }
	}

	public class WorkEndEventArgs : EventArgs {
		public WorkEndEventArgs(ProgressIDType progressID, bool isPrepareFail) {
			IsPrepareFail = isPrepareFail;
			ProgressID = progressID;
		}
        //业务ID
        public ProgressIDType ProgressID { get; private set; }
        public bool IsPrepareFail { get; private set; }

        //日志用
        public override string ToString() {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}(TaskID={1}, IsPrepareFail={2})", "WorkEndEventArgs", ProgressID, IsPrepareFail);
        }
	}

	public class WorkProgressEventArgs : EventArgs {
        public WorkProgressEventArgs(ProgressIDType progressID) {
			ProgressID = progressID;
		}

        public ProgressIDType ProgressID { get; private set; }
	}

    /// <summary>
    /// Keeps the range, auto flag and style that BeginWorkEventArgs also takes, together with the
    /// task ID they belong to.
    /// </summary>
    public class ReportInfo {
        public ReportInfo(ProgressIDType progressID, int srcRange, bool srcIsAuto, CustormType srcStyle) {
            ProgressID = progressID;
            Range = srcRange;
            IsAuto = srcIsAuto;
            Style = srcStyle;
        }
        public ProgressIDType ProgressID { get; private set; }
        public int Range { get; private set; }
        public bool IsAuto { get; private set; }
        public CustormType Style { get; private set; }
    }

    /// <summary>
    /// Group and CanCancel are fixed at construction. Every other value is settable, so the same
    /// instance can be updated as work begins, reports and ends.
    /// </summary>
    public class ProgressData {
        public ProgressData(ProgressGroup group,bool canCancel) {
            this.Group = group;
            this.CanCancel = canCancel;
        }
        public ProgressGroup Group { get; private set; }
        public CustormType Style { get; set; }
        public bool CanCancel { get; private set; }
        //进度当前状态
        public ProgressState State { get; set; }
        //名称
        public string Caption { get; set; }
        //总范围
        public int Range { get; set; }
        //当前显示值
        public int Current { get; set; }
        //预计工作结束时的当前值
        public int ExpectedEnd { get; set; }
        //每次递增量
        public int Step { get; set; }
        //是否自动增加当前值（用于界面显示工作进度）
        public bool IsAuto { get; set; }
        //显示内容
        public string Content { get; set; }
    }
}
