/*
 * Dialog that lets the user archive either all data or only data up to a chosen day, and exposes
 * that choice as a cut-off time through EndDateTime. The OK and Cancel buttons set the dialog
 * result. On load, the date picker is preset to one month before the current time. The caller
 * reads EndDateTime after the dialog closes.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// “归档”类。
    /// </summary>
    public partial class ConsistencyArchiveForm : MRFormFoundation
    {
        #region 属性
        /// <summary>
        /// 获取或设置结束DateTime。
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                // All data uses the current time as the cut-off.
                if (this.radioButtonAllData.Checked)
                {
                    return DateTimeHelper.Now;
                }
                else if (this.radioButtonSelectedData.Checked)
                {
                    var pickedDate = this.datetimePicker.Value;
                    // Whatever time of day is picked, the result is midnight at the start of the
                    // following day, so the whole picked day lies before the returned value.
                    var time = pickedDate.Date.AddDays(1);
                    return time;
                }
                else
                {
                    // Reached only if neither radio button is checked; DateTime.MinValue is
                    // returned instead of throwing, and the getter logs the failure.
                    GenericLogger<TraceLogger>.RecordInfo("ConsistencyArchiveFrom.EndDateTime, get fail");
                    return DateTime.MinValue;
                }
            }
        }
        #endregion

        /// <summary>
        /// 初始化ConsistencyArchiveForm类的新实例。
        /// </summary>   
        public ConsistencyArchiveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 文字描述。
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // The texts starting with '#' are used as they stand; only the two buttons take
            // resource strings.
            this.Text = "#归档";
            this.radioButtonAllData.Text = "#全部数据";
            this.radioButtonSelectedData.Text = "#指定数据";
            this.labelDate.Text = "#归档该日期及之前的数据";
            this.labelWarning.Text = "#警告：归档后将清空数据；归档耗时，请在不测量时归档！";
            this.buttonOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.buttonCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        /// <summary>
        /// 引发Load事件。
        /// </summary>
        /// <param name="e">包含事件数据的EventArgs。</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad so the preset date is applied once the base form has finished
            // loading.
            this.SetDateTime();
        }

        /// <summary>
        /// 设置日期和时间。
        /// </summary>
        private void SetDateTime()
        {
            try
            {
                // Assigning a value outside the picker's MinDate/MaxDate throws; a non-critical
                // failure is logged and the picker keeps its previous value.
                this.datetimePicker.Value = DateTimeHelper.Now.AddMonths(-1);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container before the base form releases its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
