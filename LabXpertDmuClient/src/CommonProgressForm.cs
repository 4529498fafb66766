/*
 * A small fixed-size dialog that reports progress for a single job. Its caption, tip label and
 * progress bar values are exposed as properties that read and write the form's controls directly,
 * so the caller drives the display by setting them. IsAutoStep, StartTick and AsCustomForm are
 * plain stored values and have no effect inside this form. The cancel button starts hidden and
 * appears only once a handler subscribes to Canceled.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 可复用的ProgressForm,适合一次性的小工作
    /// </summary>
    public partial class CommonProgressForm : MRFormFoundation,IProgressForm
    {
        public CommonProgressForm()
        {
            InitializeComponent();
        }
        #region IProgressForm 成员

        /// <summary>
        /// WorkText maps onto the window caption.
        /// </summary>
        public string WorkText
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        /// <summary>
        /// WorkTips maps onto the info label placed above the progress bar.
        /// </summary>
        public string WorkTips
        {
            get
            {
                return this.lbInfo.Text;
            }
            set
            {
                this.lbInfo.Text = value;
            }
        }

        public bool IsAutoStep
        {
            get;
            set;
        }

        public int StartTick
        {
            get;
            set;
        }

        /// <summary>
        /// Maximum, Minimum, PerStep and CurrentValue pass straight through to the progress bar,
        /// and no clamping or validation is done here.
        /// </summary>
        public int Maximum
        {
            get
            {
                return this.pgsProgress.Maximum;
            }
            set
            {
                this.pgsProgress.Maximum = value;
            }
        }

        public int Minimum
        {
            get
            {
                return this.pgsProgress.Minimum;
            }
            set
            {
                this.pgsProgress.Minimum = value;
            }
        }

        public int PerStep {
            get
            {
                return this.pgsProgress.Step;
            }
            set
            {
                this.pgsProgress.Step = value;
            }
        }

        public int CurrentValue {
            get
            {
                return this.pgsProgress.Value;
            }
            set
            {
                this.pgsProgress.Value = value;
            }
        }

        /// <summary>
        /// 添加取消按钮的消息
        /// </summary>
        public event EventHandler Canceled {
            // Null handlers are ignored. The first real subscription shows the button and grows
            // the form by 10 pixels. Later subscriptions only add another click handler, so the
            // height grows only once.
            add {
                if (value != null)
                {
                    if (!this.btnCancel.Visible)
                    {
                        this.btnCancel.Visible = true;
                        this.Height = this.Height + 10;
                    }
                    this.btnCancel.Click += value;
                }
            }
            // Removing a handler does not hide the button or shrink the form, even after the last
            // handler is gone.
            remove {
                this.btnCancel.Click -= value;
            }
        }

        #endregion

        #region FormFoundation
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Once control texts are loaded, the designer caption of the cancel button is replaced
            // by the text looked up under IDS_CANCEL.
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }
        #endregion

        #region IProgressForm 成员


        public bool AsCustomForm
        {
            get;
            set;
        }

        #endregion
    }
}
