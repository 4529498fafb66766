/*
 * Shows and edits the patient and sample details of one selected sample in a WinForms panel, built
 * on SampleDetailPanelBase. The constructor builds the controls, then sets fonts, date formats,
 * input length limits and shortcuts. LoadCtrlsText fills every caption from localized resources.
 * RefreshData reads the view model's sample, patient and per-report test data into the controls.
 * It then rebuilds two grids, one of reagents and one of quality-control history, from the blood
 * routine and HbA1c tests. Shortcut-config change notifications are subscribed while the window
 * handle exists and dropped when it is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Globalization;
using System.Drawing;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class PatientInfoPanel : SampleDetailPanelBase
    {
        /// <summary>
        /// Report target given to the one-argument constructor; the parameterless constructor
        /// leaves it null, and Reports allows for that.
        /// </summary>
        protected IReportOperateTarget reportTarget;

        private IContainer components;
        private MRTableLayoutPanel mrtlpDetailInfo;
        private MRLabel lblSampleDate;
        private MRDateTimePicker dtpSampleDate;
        private MRLabel lblSampleID;
        private MRTextBox tbSampleID;
        private MRLabel lblPatientType;
        private MRComboBox cmbPatientType;
        private MRLabel lblChartNo;
        private MRTextBox tbChartNo;
        private MRLabel lblPatientName;
        private MRTextBox tbPatientName;
        private MRLabel lblGender;
        private MRLabel lblBirthday;
        private MRDateTimePicker dtpBirthday;
        private MRLabel lblAge;
        private MRLabel lblRefgroup;
        private MRComboBox cmbRefgroup;
        private MRLabel lblChargeType;
        private MRComboBox cmbChargeType;
        private MRLabel lblDepartment;
        private MRComboBox cmbIncludeDep;
        private MRLabel lblPatientArea;
        private MRComboBox cmbPatientArea;
        private MRLabel lblBedNo;
        private MRTextBox tbBedNo;
        private MRLabel lblSpecimenType;
        private MRComboBox cmbSpecimenType;
        private MRLabel lblSampleTime;
        private MRDateTimePicker dtpSampleTime;
        private MRLabel lblSendTime;
        private MRDateTimePicker dtpSendTime;
        private MRLabel lblSender;
        private MRComboBox cmbSender;
        private MRLabel lblTester;
        private MRTextBox tbTester;
        private MRLabel lblAuditer;
        private MRTextBox tbAuditer;
        private MRLabel lblRemark;
        private MRTextBox tbRemark;
        private MRTextBox tbAge;
        private MRComboBox cmbAgeUnit;
        private MRComboBox cmbGender;
        private MRGroupBox mrGroupBox1;
        private MRGroupBox mrGroupBox2;
        private MRTableLayoutPanel mrTableLayoutPanel1;
        private MRButton btnDetail;
        private MRLabel lbTubPos;
        private MRTextBox tbTubPos;
        private MRLabel lbLastName;
        private MRTextBox tbLastName;
        private MRGroupBox mrGroupBox3;
        private MRDataGridView dgv;
        private DataGridViewTextBoxColumn colProject;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colBatchno;
        private DataGridViewTextBoxColumn colValiddate;
        private DataGridViewTextBoxColumn colOpendate;
        private DataGridViewTextBoxColumn colInvaliddate;
        private DataGridViewTextBoxColumn colValiddays;
        private DataGridViewTextBoxColumn colOperator;
        private DataGridViewTextBoxColumn colVolumn;
        private MRButton btnLisLog;
        private MRGroupBox mrGroupBox4;
        private MRDataGridView dgvQC;
        private DataGridViewTextBoxColumn colQCProject;
        private DataGridViewTextBoxColumn colQCBatchNo;
        private DataGridViewTextBoxColumn colQCLotNo;
        private DataGridViewTextBoxColumn colQCCountChannel;
        private DataGridViewTextBoxColumn colQCLevel;
        private DataGridViewTextBoxColumn colQCValidDate;
        private DataGridViewTextBoxColumn colQCSource;
        private DataGridViewTextBoxColumn colQCMode;
        private DataGridViewTextBoxColumn colQCCountDate;
        private DataGridViewTextBoxColumn colQCOperator;
        private MRLabel lblSerialNumber;
        private MRTextBox txtSerialNumber;
        private MRTableLayoutPanel mrTableLayoutPanel2;
        private MRGroupBox mrGroupBox5;
        private MRTextBox tbOwnerName;
        private MRLabel lblOwnerName;
        private MRLabel lblAnimalType;
        private MRTextBox tbAnimalType;
        private MRLabel lblDiagnosis;
        private MRTextBox tbDiagnosis;
        private MRButton btnDiagnosisDetail;

        /// <summary>
        /// Runs the parameterless constructor first, so all controls, fonts and limits are ready
        /// before the report target is stored.
        /// </summary>
        public PatientInfoPanel(IReportOperateTarget srcReportTarget)
            : this()
        {
            reportTarget = srcReportTarget;
        }

        /// <summary>
        /// Highlight color for patient fields; RefreshData always resets them to normalBackColor
        /// before loading a new sample.
        /// </summary>
        Color patientInfoFieldsBackColor = Color.Yellow;
        Color normalBackColor = SystemColors.Window;
        /// <summary>
        /// Patient ID as last loaded into tbChartNo, rewritten on every RefreshData, including to
        /// empty when no patient is loaded.
        /// </summary>
        String lastPatientIDFromUI = String.Empty;

        public PatientInfoPanel()
        {
            // Must run first: every line below touches controls that only exist after
            // InitializeComponent.
            InitializeComponent();
            SetControlContentEditingEvent();
            // The detail button starts disabled and is enabled in RefreshData once a sample model
            // is present.
            btnDetail.Enabled = false;
            SetPatientItemVisible();
            dgv.ColumnHeadersHeight = 30;
            dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(184, 212, 226);
            dgvQC.ColumnHeadersHeight = 30;
            dgvQC.DefaultCellStyle.SelectionBackColor = Color.FromArgb(184, 212, 226);
            SetLisLogVisible();

            // Combines the current culture's short date and short time patterns, so en-US gives
            // "M/d/yyyy h:mm tt" and the pickers show both date and time.
            dtpSampleTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            dtpSendTime.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            // Labels use 11 pt bold in the language font and their text boxes 13 pt bold; the
            // serial number and sample ID boxes use Arial instead, which suits IDs made of letters
            // and digits.
            lblPatientName.Font = LabXpertThemeManager.GetLanguageFont((float)11.0, FontStyle.Bold, GraphicsUnit.Point);
            tbPatientName.Font = LabXpertThemeManager.GetLanguageFont((float)13.0, FontStyle.Bold, GraphicsUnit.Point);
            lbLastName.Font = LabXpertThemeManager.GetLanguageFont((float)11.0, FontStyle.Bold, GraphicsUnit.Point);
            tbLastName.Font = LabXpertThemeManager.GetLanguageFont((float)13.0, FontStyle.Bold, GraphicsUnit.Point);
            lblSerialNumber.Font = LabXpertThemeManager.GetLanguageFont((float)11.0, FontStyle.Bold, GraphicsUnit.Point);
            txtSerialNumber.Font = LabXpertThemeManager.GetFont("Arial", 13, FontStyle.Bold, GraphicsUnit.Point);
            lblSampleID.Font = LabXpertThemeManager.GetLanguageFont((float)11.0, FontStyle.Bold, GraphicsUnit.Point);
            tbSampleID.Font = LabXpertThemeManager.GetFont("Arial", 13, FontStyle.Bold, GraphicsUnit.Point);
            cmbIncludeDep.MaxLength = 50;   // IncludeDep字段长度为50
            // These limits cap what the user can type in each field, for example 20 characters for
            // the serial number and patient name and 300 for the diagnosis.
            txtSerialNumber.MaxLength = 20;
            cmbSender.MaxLength = 20;
            tbDiagnosis.MaxLength = 300;
            cmbPatientType.MaxLength = 50;
            cmbPatientArea.MaxLength = 50;
            cmbChargeType.MaxLength = 20;
            cmbSpecimenType.MaxLength = 50;
            cmbGender.MaxLength = 20;
            tbPatientName.MaxLength = 20;
            tbChartNo.MaxLength = 26;
            tbOwnerName.MaxLength = 20;
            // Shortcuts are filled last, after the controls they may refer to are fully set up.
            FillShortcuts();
        }

        /// <summary>
        /// Runs the base class first, then replaces every group title, label and grid header with
        /// its localized string. ResManager.GetStrOrId falls back to the ID when no string is
        /// found.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            mrGroupBox1.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_INFO");    // "病人信息");
            mrGroupBox2.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO");    // "样品信息");

            lblSampleDate.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_TEST_DATE");        // "检测日期:");
            lblSampleID.Text = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");         // "样本号:");
            lblPatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE");    // "病人类型:");
            lblChartNo.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO");     // "病历号:");
            lblOwnerName.Text = ResManager.GetStrOrId("IDS_OWNER_NAME"); //"宠物主人:";
            lblAnimalType.Text = ResManager.GetStrOrId("IDS_ANIMAL_TYPE");//"宠物类型:";
            lblPatientName.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_NAME");    // "姓名:"
            lbLastName.Text = ResManager.GetStrOrId("IDS_PATIENTINFO_LAST_NAME"); // "姓:"
            lblGender.Text = ResManager.GetStrOrId("IDS_TITLE_GENDER");      // 性别 "性别:"
            lblBirthday.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_BIRTHDAY");    // "出生日期:"
            lblAge.Text = ResManager.GetStrOrId("IDS_TITLE_AGE");       // 年龄 "年龄:"
            lblRefgroup.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_REF_RANGE");    // "参考范围:"
            lblChargeType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_CHARGE_TYPE");   // "收费类型:"
            lblDepartment.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");       // 科室 "科室:"
            lblPatientArea.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA");     // "地区:"
            lblBedNo.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_BED_NO");       // "床号:"
            lblSpecimenType.Text = ResManager.GetStrOrId("IDS_ITEMTYPE");   // "样品类型:"
            lblSampleTime.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DRAW_TIME");     // "采样时间:"
            lblSendTime.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_TIME");      // "送检时间:"
            lblSender.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_DOCTOR");       // "送检医生:"
            lblTester.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_OPERATE_DOCTOR");       // "检验者:"
            lblAuditer.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_VALIDATE_DOCTOR");       // "审核医生:"
            lblDiagnosis.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DIAGNOSIS");      // "检验诊断:"
            lbTubPos.Text = ResManager.GetStrOrId("IDS_WLT_TUBEPOS");  //"试管位置:"
            lblRemark.Text = ResManager.GetStrOrId("IDS_REMARK");   // 备注"备注:"
            // Captions for the reagent grid; its rows are built in RefreshData.
            mrGroupBox3.Text = ResManager.GetStrOrId("IDS_SETUP_REAGENT_BARCODE_PREVIEW");   // "使用唯一码试剂"
            colProject.HeaderText = ResManager.GetStrOrId("IDS_SET_PROJECT_TYPE_FILTER");//"项目";
            colName.HeaderText = ResManager.GetStrOrId("IDS_REAGENT_NAME");           // "试剂名称";
            colBatchno.HeaderText = ResManager.GetStrOrId("IDS_LOT_NO");            //"批号";
            colValiddate.HeaderText = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE");       //"有效日期";
            colOpendate.HeaderText = ResManager.GetStrOrId("IDS_SETUP_REAGENT_OPEN_DATE"); //"开瓶日期";
            colInvaliddate.HeaderText = ResManager.GetStrOrId("IDS_SETUP_REAGENT_USE_BEFORE");   //"开瓶后有效至";
            colValiddays.HeaderText = ResManager.GetStrOrId("IDS_SETUP_REAGENT_OPEN_EXP_DAYS");     //"开瓶后有效天数";
            colOperator.HeaderText = ResManager.GetStrOrId("IDS_OPERATOR");   //"操作员";
            colVolumn.HeaderText = ResManager.GetStrOrId("IDS_REAGENT_VOLUME");     //"已用体积";

            btnLisLog.Text = ResManager.GetStrOrId("IDS_SAMPLE_LIS_RAW_DATA"); //"LIS原始日志";
            // Captions for the quality-control history grid; the project and operator headers
            // reuse the same resource IDs as the reagent grid.
            mrGroupBox4.Text = ResManager.GetStrOrId("IDS_SAMPLE_QC_TRACE_INFORMATION"); //"质控追溯信息"
            colQCProject.HeaderText = ResManager.GetStrOrId("IDS_SET_PROJECT_TYPE_FILTER");// "项目";
            colQCBatchNo.HeaderText = ResManager.GetStrOrId("IDS_STATIC_FILE_NO");        //"文件号";
            colQCLotNo.HeaderText = ResManager.GetStrOrId("IDS_LOT_NO");       //"批号";
            colQCCountChannel.HeaderText = ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL");      //"计数通道";
            colQCLevel.HeaderText = ResManager.GetStrOrId("IDS_LABEL_LEVEL");     //"水平";
            colQCValidDate.HeaderText = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE");    //"有效日期";
            colQCSource.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_CS");    //"质控品来源";
            colQCMode.HeaderText = ResManager.GetStrOrId("IDS_LABEL_MODE");      //"模式";
            colQCCountDate.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_LASTEST_QC_DATE");   //"计数日期";
            colQCOperator.HeaderText = ResManager.GetStrOrId("IDS_OPERATOR"); //"操作员";
            // The serial number label has no fixed-text comment; it takes the LIS number resource.
            lblSerialNumber.Text = ResManager.GetStrOrId("IDS_LIST_LISNO");
        }

        /// <summary>
        /// The subscription is tied to the window handle, not to construction, so it can be made
        /// again if the handle is recreated.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ShortcutModel.Instance.ShortcutConfigChanged += new EventHandler(OnShortcutConfigChanged);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Removing a new delegate with the same target and method drops the handler added in
            // OnHandleCreated. Without it, the model singleton would keep a reference to a
            // destroyed panel.
            ShortcutModel.Instance.ShortcutConfigChanged -= new EventHandler(OnShortcutConfigChanged);
        }

        public override void SetModel(ISampleViewModel model)
        {
            // ViewModel is set before the base call, so it is already in place for anything the
            // base does with the model.
            this.ViewModel = model;
            base.SetModel(model);
        }

        public override bool CanLeave()
        {
            // Moving focus to the label forces the pending LostFocus handlers to run now. If focus
            // cannot move, for example because a validator rejects the input, the panel refuses to
            // be left.
            if (!lblSampleID.Focus()) return false;   //避免因tbSampleID的LostFocus而刷新列表中对应样本的PATIENTID从而将在tbChartNo中修改的值覆盖掉PATIENTID原值，列表中的样本信息更新由tbChartNo的LostFocus操作
            if (!base.CanLeave()) return false;

            return true;
        }

        /// <summary>
        /// Never returns null: with no report target it returns a new empty list on each call.
        /// </summary>
        public List<ReportType> Reports
        {
            get
            {
                return reportTarget == null ? new List<ReportType>() : reportTarget.Reports;
            }
        }

        /// <summary>
        /// Resets highlighting, lets the base refresh, and then fills every control from the
        /// current sample. A null sample model, sample info or patient info each fall back to empty
        /// text or DateTime.MinValue, so the same code also clears the panel.
        /// </summary>
        protected override void RefreshData()
        {
            SetPatientInfoBackColor(normalBackColor);
            base.RefreshData();
            // Editing is allowed only when both the outer view model and its inner sample model
            // exist.
            if (ViewModel == null || ViewModel.ViewModel == null)
            {
                SetEditState(false);
            }
            else
            {
                SetEditState(true);
            }

            if (ViewModel != null && ViewModel.ViewModel != null)
            {
                btnDetail.Enabled = true;
            }

            // Null-safe chain: each step yields null if the one before it is null, so the
            // assignments below need no separate null checks.
            var sampleModel = ViewModel == null ? null : ViewModel.ViewModel;
            var sampleInfo = sampleModel == null ? null : sampleModel.SampleInfo;
            var patientInfo = sampleModel == null ? null : sampleModel.PatientInfo;

            // CRP and SAA analysis data are taken from the blood routine test, not from separate
            // reports; HbA1c has its own report.
            var wbcTest = (sampleModel == null ? null : sampleModel.GetReportCurrentTest(ReportType.BloodRoutine));
            var wbcAnalyseInfo = wbcTest == null ? null : wbcTest.AnalyseInfo;
            var crpAnalyseInfo = wbcTest == null ? null : wbcTest.CrpAnalyseInfo;
            var saaAnalyseInfo = wbcTest == null ? null : wbcTest.SaaAnalyseInfo;

            var hbA1CTest = (sampleModel == null ? null : sampleModel.GetReportCurrentTest(ReportType.HbA1c));
            var hbA1CAnalyseInfo = hbA1CTest == null ? null : hbA1CTest.AnalyseInfo;


            //sampleInfo
            this.dtpSampleDate.Value = sampleInfo == null ? DateTime.MinValue : sampleInfo.CreateTime.Date;
            // The sample date drops the time part with .Date, while the sample and send times
            // below keep their full values.
            tbSampleID.Text = sampleInfo == null ? String.Empty : sampleInfo.SampleID;

            //patientInfo
            cmbPatientType.Text = patientInfo == null ? String.Empty : patientInfo.PatientType;
            // Filled from PatientID. The snapshot taken right after records exactly what was
            // loaded.
            this.tbChartNo.Text = patientInfo == null ? String.Empty : patientInfo.PatientID;
            lastPatientIDFromUI = tbChartNo.Text;
            tbPatientName.Text = patientInfo == null ? String.Empty : patientInfo.PatientName;
            tbLastName.Text = patientInfo == null ? String.Empty : patientInfo.PatientLastName;
            this.tbOwnerName.Text = patientInfo == null ? String.Empty : patientInfo.OwnerName; //宠物主人姓名
            this.tbAnimalType.Text = patientInfo == null ? String.Empty : patientInfo.AnimalType;  //宠物类型
            this.cmbGender.Text = patientInfo == null ? String.Empty : patientInfo.Gender;
            // A missing birthday shows as DateTime.MinValue, the same as a missing patient.
            this.dtpBirthday.Value = patientInfo == null || !patientInfo.Birthday.HasValue ? DateTime.MinValue : patientInfo.Birthday.Value.Date;
            // Called after the birthday is set, so the controls that depend on birthday see the
            // new date.
            RefreshBirthRelatedControl();
            // Floor then "F0" shows whole completed units only: an age of 35.7 gives "35", where
            // "F0" alone would round it to "36".
            tbAge.Text = patientInfo == null || !patientInfo.Age.HasValue ? String.Empty : Math.Floor(patientInfo.Age.Value).ToString("F0",CultureInfo.CurrentCulture);
            // The numeric AgeType is cast to the enum and turned into its display text by
            // DataDictionary.
            cmbAgeUnit.Text = patientInfo == null ? String.Empty : DataDictionary.GetAgeTypeStr((AgeType)patientInfo.AgeType);
            
            string Refgroup = sampleInfo == null ? String.Empty : sampleInfo.RefGroup;
            tbTubPos.Text = GetAllTubePosStr(sampleModel);
            // Clears the previous selection before the new reference group text is assigned.
            cmbRefgroup.SelectedIndex = -1;
            cmbRefgroup.Text = Refgroup;
            cmbChargeType.Text = patientInfo == null ? String.Empty : patientInfo.ChargeType;
            cmbIncludeDep.Text = patientInfo == null ? String.Empty : patientInfo.Department;
            this.cmbPatientArea.Text = patientInfo == null ? String.Empty : patientInfo.PatientArea;
            this.tbBedNo.Text = patientInfo == null ? String.Empty : patientInfo.BedNo;

            this.cmbSpecimenType.Text = sampleInfo == null ? String.Empty : sampleInfo.SpecimenType;
            this.dtpSampleTime.Value = sampleInfo == null || !sampleInfo.SampleTime.HasValue ? DateTime.MinValue : sampleInfo.SampleTime.Value;
            this.dtpSendTime.Value = sampleInfo == null || !sampleInfo.SubmissionTime.HasValue ? DateTime.MinValue : sampleInfo.SubmissionTime.Value;
            this.cmbSender.Text = sampleInfo == null ? String.Empty : sampleInfo.Submiter;
            // Tester and auditor text is built from all reports of the sample, not only the
            // current one.
            this.tbTester.Text = sampleModel == null ? String.Empty : sampleModel.GetAllReportTesters();
            this.tbAuditer.Text = sampleModel == null ? String.Empty : sampleModel.GetAllReportAuditers();
            this.tbDiagnosis.Text = patientInfo == null ? String.Empty : patientInfo.Diagnosis;

            this.txtSerialNumber.Text = sampleInfo == null ? String.Empty : sampleInfo.SerialNumber;
            // Remarks from GetRemarks are joined into a single text with their titles.
            tbRemark.Text = UIHelper.JoinRemarksWithTitle(GetRemarks());

            //使用唯一码试剂
            dgv.Rows.Clear();
            if (wbcAnalyseInfo != null && wbcAnalyseInfo.Reagents != null)
            {
                AddReagents(wbcAnalyseInfo.Reagents, ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE"));
            }
            if (crpAnalyseInfo != null && crpAnalyseInfo.Reagents != null)
            {
                AddReagents(crpAnalyseInfo.Reagents, ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP"));
            }
            if (hbA1CAnalyseInfo != null && hbA1CAnalyseInfo.Reagents != null)
            {
                AddReagents(hbA1CAnalyseInfo.Reagents, ResManager.GetStrOrId("IDS_STATE_HBA1C"));
            }
            if (saaAnalyseInfo != null && saaAnalyseInfo.Reagents != null)
            {
                AddReagents(saaAnalyseInfo.Reagents, ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_SAA"));
            }
            
            //回顾质控
            dgvQC.Rows.Clear();
            bool isWbcLJQCExist = wbcAnalyseInfo != null && wbcAnalyseInfo.LJQCRetrospects != null && wbcAnalyseInfo.LJQCRetrospects.Count > 0;
            bool isCrpLJQCExist = crpAnalyseInfo != null && crpAnalyseInfo.LJQCRetrospects != null && crpAnalyseInfo.LJQCRetrospects.Count > 0;
            bool isHbA1CLQCExist = hbA1CAnalyseInfo != null && hbA1CAnalyseInfo.LJQCRetrospects != null && hbA1CAnalyseInfo.LJQCRetrospects.Count > 0;
            bool isSaaLQCExist = saaAnalyseInfo != null && saaAnalyseInfo.LJQCRetrospects != null && saaAnalyseInfo.LJQCRetrospects.Count > 0;
            if (isWbcLJQCExist)
            {
                // The blood routine entry is labeled as body fluid when the analysis ran in
                // body-fluid mode, and as blood otherwise. It is the only call that passes true as
                // the last argument.
                AddLJQCRetrospects(wbcAnalyseInfo.LJQCRetrospects, wbcAnalyseInfo.BloodMode == Quavito.Hematology.CommonTypes.BloodMode.BodyFluid ? ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID") : ResManager.GetStrOrId("IDS_BLOOD_TYPE_TITLE"), true);
            }
            if (isCrpLJQCExist)
            {
                AddLJQCRetrospects(crpAnalyseInfo.LJQCRetrospects, ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP"), false);
            }
            if (isSaaLQCExist)
            {
                AddLJQCRetrospects(saaAnalyseInfo.LJQCRetrospects, ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_SAA"), false);
            }
            if (isHbA1CLQCExist)
            {
                AddLJQCRetrospects(hbA1CAnalyseInfo.LJQCRetrospects, ResManager.GetStrOrId("IDS_STATE_HBA1C"), false);
            }
            // Column visibility follows the data loaded: the count channel column appears only
            // when CRP or SAA history exists, and the source column only when blood routine
            // history exists.
            colQCCountChannel.Visible = isCrpLJQCExist || isSaaLQCExist;
            colQCSource.Visible = isWbcLJQCExist;
        }
    }
}
