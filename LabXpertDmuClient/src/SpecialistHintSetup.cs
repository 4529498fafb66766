/*
 * Manages the expert hint rule list. On each entry the panel fetches the rules from the specialist
 * service and keeps two copies: a name-keyed snapshot of serialized strings, and a working list of
 * models whose items line up one-to-one with the grid rows. Selecting a row runs FreshSelection,
 * which records the row position in index and copies that rule into the detail fields. Leaving a
 * row, adding a rule or leaving the panel first runs GetCtlData, which validates the fields and
 * writes them back into the selected model. CanLeave then compares the working list with the
 * snapshot and asks whether to send the whole list back to the server. The grid's SelectionChanged
 * and RowValidating handlers are first attached by FreshList, and they are detached around every
 * bulk change to the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Data;
using Quavito.Hematology.Logger;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Settings panel for expert hint rules. The grid lists the rules, and the fields below edit
    /// the selected one. Edits go to curList, and the server is updated only when leaving the
    /// panel.
    /// </summary>
    public class SpecialistHintSetup : ModulePanel
    {
        /// <summary>
        /// Snapshot of the rules as last loaded, keyed by rule name. It stays null until the first
        /// OnEnter and is replaced only there.
        /// </summary>
        private Dictionary<string,string>  srcDic;
        /// <summary>
        /// The working copy of the rules. GetCtlData and Dgv_CellValueChanged change its items in
        /// place, BtnAdd_Click appends and BtnDel_Click removes. The initial empty list lets
        /// IsDataChanged and FreshList run before anything has been loaded.
        /// </summary>
        List<SpecialistHintModel> curList = new List<SpecialistHintModel>();
        /// <summary>
        /// Position of the rule shown in the detail fields. It is -1 when no row is selected.
        /// </summary>
        int index = -1;

        /// <summary>
        /// Parameter names offered by the parameter rule dialog. This comes straight from the
        /// service model and may be null.
        /// </summary>
        string[] supportParameters;
        /// <summary>
        /// Alerts offered by the flag rule dialog. Each service alert is cast to AbnormalAlert in
        /// OnEnter, and the array may be null.
        /// </summary>
        AbnormalAlert[] supportAlerts;

        /// <summary>
        /// Set in OnLoad. It gates writing fields back and re-enabling them.
        /// </summary>
        bool canEdit;

        /// <summary>
        /// Builds the controls, tightens input limits and wires the one grid handler that is never
        /// detached. No rules are loaded here; that happens in OnEnter.
        /// </summary>
        public SpecialistHintSetup()
        {
            // InitializeComponent must run first. The MaxLength limits set just below override the
            // designer values (1024 on most of these fields, 100 on the include sample type).
            // Placed above this call, the designer values would win.
            InitializeComponent();

            // For example, the department combos drop from the designer's 1024 characters to 50.
            // The same limit applies to the include and the exclude side.
            cmbIncludeDep.MaxLength =  50;
            cmbExcludeDep.MaxLength = 50;

            // Diagnosis text is limited to 300 characters on both sides.
            advIncludeDiagnose.MaxLength = 300;
            txtExcludeDiagnosis.MaxLength = 300;

            // Remarks are limited to 120 characters on both sides.
            advIncludeRemark.MaxLength =  120;
            advExcludeRemark.MaxLength = 120;

            cmbIncludePatientType.MaxLength = 50;
            cmbExcludePatienType.MaxLength = 50;

            cmbIncludeArea.MaxLength = 50;
            cmbExcludeArea.MaxLength = 50;

            // The include side drops from 100 and the exclude side from 1024, so both sample type
            // fields end at 50.
            cmbIncludeSampleType.MaxLength = 50;
            cmbExcluceSampleType.MaxLength = 50;

            // Gender gets the tightest limit of all the fields, 20 characters.
            comboBoxSex.MaxLength = 20;

            // This repeats the designer setting, so automatic scaling stays off and the fixed
            // pixel layout is kept as designed.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            // This stays attached for the panel's lifetime. SelectionChanged and RowValidating are
            // detached during bulk row changes.
            dgv.CellValueChanged += Dgv_CellValueChanged;

            // The delete button cannot take focus, so clicking it leaves focus where it is instead
            // of first running focus-change validation.
            ControlStyleHelper.SetStyle(btnDel, ControlStyles.Selectable, false);

        }

        /// <summary>
        /// Overwrites the designer's built-in captions with resource text. The base captions are
        /// loaded first.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // The grid headers use the same resource keys as the matching detail labels.
            // IDS_SET_ENABLE, for example, serves both colCheck and chkUsed.
            this.colCheck.HeaderText = ResManager.GetString("IDS_SET_ENABLE");
            this.colName.HeaderText = ResManager.GetString("IDS_SET_RULE_NAME");
            this.colMsg.HeaderText = ResManager.GetString("IDS_TITLE_SPECILIST_TIPS");

            this.btnAdd.Text = ResManager.GetString("IDS_NEW");
            this.btnDel.Text = ResManager.GetString("IDS_DELETE");
            this.chkUsed.Text = ResManager.GetString("IDS_SET_ENABLE");
            this.lblName.Text = ResManager.GetString("IDS_SET_RULE_NAME");
            this.lblMsg.Text = ResManager.GetString("IDS_TITLE_SPECILIST_TIPS");

            // The two group titles tell the applicable conditions apart from the exemption
            // conditions. The fields inside share labels, such as department or area.
            this.gboxInclude.Text = ResManager.GetString("IDS_SET_APPLICABLE_CONDITION");
            this.gboxExclude.Text = ResManager.GetString("IDS_SET_EXEMPTION_CONDITION");

            this.lblSex.Text = ResManager.GetString("IDS_TITLE_GENDER");
            this.lblAge.Text = ResManager.GetString("IDS_TITLE_AGE");

            // One department key labels both the include and the exclude field.
            this.labelDep.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT"); 
            this.lblExcludeDep.Text = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT"); 
            this.lblIncludePatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE"); 

            this.lblIncludeArea.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA");
            this.lblExcludeArea.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA");
            this.lblIncludeSampleType.Text = ResManager.GetStrOrId("IDS_ITEMTYPE"); 
            this.lblExcludeSampleType.Text = ResManager.GetStrOrId("IDS_ITEMTYPE");
            this.lblExcludePatientType.Text = ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE");
            
            this.lblRemark.Text = ResManager.GetStrOrId("IDS_REMARK"); 
            this.lblExcludeRemark.Text = ResManager.GetString("IDS_REMARK");

            // Both rule dialogs open from buttons that carry the same IDS_SET caption.
            this.btnParamRuleSet.Text = ResManager.GetString("IDS_SET");
            this.btnFlagRuleSet.Text = ResManager.GetString("IDS_SET");
            this.lblRuleReleation1.Text = ResManager.GetString("IDS_SET_RULE_RELATIONSHIP");

            this.lblDiagnosis.Text = ResManager.GetString("IDS_SAMPLE_INFO_DIAGNOSIS");
            this.lblExcludeDiagnosis.Text = ResManager.GetString("IDS_SAMPLE_INFO_DIAGNOSIS");

            this.groupBoxParamRule.Text = ResManager.GetString("IDS_SET_PARAM_RULE");
            this.groupBoxFlagRule.Text = ResManager.GetString("IDS_SET_FLAG_RULE");

            // The import and export captions replace the designer's placeholder texts.
            this.btnImport.Text = ResManager.GetString("IDS_MENU_IMPORT");

            this.btnExport.Text = ResManager.GetString("IDS_MENU_EXPROT");
        }

        /// <summary>
        /// The detail fields are written into curList first. If validation fails, the panel stays.
        /// Yes saves every rule and leaves only if the server accepts. No leaves without saving.
        /// Cancel stays.
        /// </summary>
        public override bool CanLeave()
        {
            // Writing the fields back comes first, so an edit still sitting in the text boxes is
            // part of the comparison below. Without it, a change made only to the selected rule
            // would go unnoticed.
            bool success = GetCtlData();
            if (!success)
            {
                return false;
            }

            // With unchanged data the panel leaves without asking and falls through to the base
            // check.
            if (IsDataChanged())
            {
                var result = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                    ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
               
                switch (result)
                {
                    case DialogResult.Yes:
                        // Only HintRules is filled on the empty model. The server receives the
                        // complete working list.
                        var hintsModel = ServiceClientsExtension.CreateEmptySpecialistHintsModel();
                        // The whole list is sent, not just the edited rule.
                        hintsModel.HintRules = curList.ToList();
                        // The service result decides whether the panel may be left. A rejected
                        // save keeps the user here with the edits intact.
                        return  ClientServiceOP.Instance.SpecialistService.UpdateSpecialistHint(hintsModel);
                    // curList is not reset here. The next OnEnter reloads it from the server.
                    case DialogResult.No:
                        return true;
                    default:
                        return false;

                }
            }
            // This is reached only when nothing differs from the snapshot.
            return base.CanLeave();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs before the rights query, so base initialization is done before
            // the controls are locked or unlocked.
            base.OnLoad(e);
            // Edit rights are queried once per load. Read-only mode hides add, delete and import
            // but leaves export available.
            canEdit = ClientServiceOP.Instance.SpecialistService.CanEditRule();
            // The negation turns "can edit" into "read-only". For example, canEdit false hides the
            // add, delete and import buttons and locks every detail field.
            SetReadOnly(!canEdit);

        }

        /// <summary>
        /// Rules are reloaded from the server every time the panel is entered, and after a
        /// successful import, replacing curList.
        /// </summary>
        protected override void OnEnter()
        {
            // Shortcut lists are filled first, then the rules are queried, and the grid is rebuilt
            // last from the new list.
            base.OnEnter();
            this.FillShortcuts();
            // The rules are fetched from the service on every entry.
            var model = ClientServiceOP.Instance.SpecialistService.QuerySpecialistHint();

            // A missing model is treated as an empty one, so the code below never sees a null
            // model. The support arrays may still be null, which the rule dialogs guard against.
            model = model ?? ServiceClientsExtension.CreateEmptySpecialistHintsModel();

            // The parameter names are kept as the same array the model holds.
            supportParameters = model.SupportParameters;
            // A null alert array stays null. Otherwise each element is cast one by one into a new
            // array.
            supportAlerts = model.SupportAlerts == null ? null : model.SupportAlerts.Select(a => (AbnormalAlert)a).ToArray();

            // srcDic holds strings, so the curList built from it below holds separate objects.
            // Editing curList therefore never alters this snapshot, which IsDataChanged compares
            // against.
            srcDic = CompareHelper.GetJsonDicFromArray(model.HintRules == null ? null : model.HintRules.ToArray(), "Name");
            // Grid row i and curList[i] must always stay aligned. FreshList, BtnAdd_Click and
            // BtnDel_Click all rely on that.
            curList =CompareHelper.GetListFromJsonDic<SpecialistHintModel>(srcDic);

            // FreshList rebuilds the rows from the new curList. It reselects the previous position
            // when that position still exists.
            FreshList();
        }


        /// <summary>
        /// This draws a 4-pixel frame in the menu back color with white inside. At the designer
        /// size of 1037×853, the white area is 1029×845 at (4,4).
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The using block disposes the brush after both fills.
            using (SolidBrush b = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))
            {
                Rectangle r = new Rectangle(0, 0, Width, Height);
                e.Graphics.FillRectangle(b, r);
                // The same brush is recoloured for the inner white fill.
                b.Color = Color.White;
                // A negative inflate moves every edge inward, so width and height each shrink by 8
                // pixels.
                r.Inflate(-4, -4);
                e.Graphics.FillRectangle(b, r);
            }
        }

        /// <summary>
        /// A field is filled only when its shortcut configuration exists. Include and exclude
        /// fields share one table. Errors are logged and swallowed unless critical, so a bad
        /// configuration does not stop OnEnter.
        /// </summary>
        private void FillShortcuts()
        {
            // Each field pair below is checked on its own, so a missing configuration for one
            // field skips only that pair.
            try
            {
                // Gender differs from the other fields: after the shortcut data is set, the
                // combo's item list is rebuilt from the shortcut contents.
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Gender))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Gender];
                    UIHelper.SetMRControlShortcutData(this.comboBoxSex, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    // The designer's gender items are replaced by the shortcut contents.
                    this.comboBoxSex.Items.Clear();
                    List<string> strs = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.Gender, true);
                    strs.ForEach(p => this.comboBoxSex.Items.Add(p));
                }

              
                // The department, area, patient type, sample type, remark and diagnosis pairs each
                // receive the same table on both the include and the exclude side.
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Department))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Department];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludeDep, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcludeDep, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientArea))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientArea];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludeArea, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcludeArea, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientType))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientType];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludePatientType, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcludePatienType, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.SpecimenType))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.SpecimenType];
                    UIHelper.SetMRControlShortcutData(this.cmbIncludeSampleType, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.cmbExcluceSampleType, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Remark))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Remark];
                    UIHelper.SetMRControlShortcutData(this.advIncludeRemark, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.advExcludeRemark, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Diagnosis))
                {
                    DataTable dataTable = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Diagnosis];
                    UIHelper.SetMRControlShortcutData(this.advIncludeDiagnose, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    UIHelper.SetMRControlShortcutData(this.txtExcludeDiagnosis, dataTable, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
            }
            catch (Exception error)
            {
                // Every exception is logged before deciding whether to rethrow it.
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(error);
                // A critical exception is rethrown with throw;, which keeps the original stack
                // trace. All others end here.
                if (ExceptionHelper.IsCritialException(error))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds every grid row from curList and resynchronizes the detail fields. It runs once
        /// per OnEnter.
        /// </summary>
        private void FreshList()
        {
            // The two handlers are detached while rows are cleared and re-added. Otherwise each
            // intermediate selection would run FreshSelection or GetCtlData against a half-built
            // grid. FreshSelection is called once, explicitly, at the end.
            this.dgv.SelectionChanged -= Dgv_SelectionChanged;
            this.dgv.RowValidating -= Dgv_RowValidating;
            // Rows.Clear empties the grid, so the counter below starts at row 0.
            this.dgv.Rows.Clear();
            // loop always equals the index of the row just added, because the rows are added in
            // list order into an empty grid.
            int loop = 0;
            foreach (var item in curList)
            {
                // Only the enable flag, the name and the message appear in the grid. All other
                // conditions live in the detail fields.
                this.dgv.Rows.Add(new object[] { item.Enable,item.Name, item.Msg });
                // Each row's Tag refers to the same object as curList[loop].
                dgv.Rows[loop].Tag = item;
                loop++;
            }

            // The previous selection is restored only while index still falls inside the list.
            // Otherwise FreshSelection follows whatever the grid selected on its own.
            if (index >= 0 && curList.Count > index)
            {
                // Setting CurrentCell selects the whole row because of full-row selection. For
                // example, with index 2 and a list shrunk to 2 rules, the check fails and this
                // step is skipped.
                dgv.CurrentCell = dgv[colCheck.Index, index];
            }
            // FreshSelection sets index from whatever row is now selected, or to -1 with an empty
            // grid.
            FreshSelection();
            // This is the first place the two handlers are attached. Until the first OnEnter,
            // selection changes do not run FreshSelection or row validation.
            this.dgv.SelectionChanged += Dgv_SelectionChanged;
            this.dgv.RowValidating += Dgv_RowValidating;
        }



        /// <summary>
        /// Differing counts, or a null srcDic before the first OnEnter, count as changed without
        /// any comparison. With equal counts, the current list is rebuilt into the same name-keyed
        /// form and compared.
        /// </summary>
        private bool IsDataChanged()
        {
            // All three conditions must hold before any comparison is made.
            if (srcDic != null && curList != null && srcDic.Count == curList.Count)
            {
                // The working list is serialized with the same "Name" key as the snapshot, so the
                // two dictionaries are comparable key by key.
                var newdic = CompareHelper.GetJsonDicFromArray(curList.ToArray(), "Name");

                // The result of the dictionary comparison is returned unchanged.
                return CompareHelper.HasChange(srcDic, newdic);
            }
            else
            {
                // For example, a snapshot of 3 rules and a list of 4 after an add returns true
                // here.
                return true;
            }
        }

        /// <summary>
        /// Setting txtName, txtMsg and chkUsed fires their change handlers. Those write the same
        /// values back into the selected grid row.
        /// </summary>
        private void FreshCtlData(SpecialistHintModel model)
        {
            // A null model is rejected before any control is touched.
            if (null == model)
            {
                throw new ArgumentNullException("model");
            }
            // Setting chkUsed raises ChkUsed_CheckedChanged, which writes the grid cell, and that
            // raises Dgv_CellValueChanged, which writes curList[index]. index must therefore
            // already point at this model, and FreshSelection sets it before calling here.
            this.chkUsed.Checked = model.Enable;
            this.txtName.Text = model.Name;
            this.txtMsg.Text = model.Msg;

            // Gender goes into the combo's text, not its item selection, so a value missing from
            // the item list still shows.
            this.comboBoxSex.Text = model.Include.Gender;
            // The age limits and their units are copied into the age control. Each unit is cast to
            // the AgeType the control expects.
            this.ageControl.SetData(new AgeData
            {
                AgeLowerLimit = model.Include.AgeLowerLimit,
                AgeLowerLimitUnit = (AgeType)model.Include.AgeLowerLimitUnit,
                AgeUpperLimit = model.Include.AgeUpperLimit,
                AgeUpperLimitUnit = (AgeType)model.Include.AgeUpperLimitUnit
            });

            this.cmbIncludeArea.Text = model.Include.PatientArea;
            // GetCtlData splits this text on spaces. A department written as "Ward 3" therefore
            // comes back as two entries, "Ward" and "3".
            this.cmbIncludeDep.Text = RuleInputHelper.ArrayToDisplayStr(model.Include.Depts.ToArray());
            // Patient type, area and sample type are single strings. Unlike departments, they are
            // not split on spaces when written back.
            this.cmbIncludePatientType.Text = model.Include.PatientType;
            this.cmbIncludeSampleType.Text = model.Include.SpecimenType;

            this.advIncludeDiagnose.Text = model.Include.DiagnosisInfo;

            this.advIncludeRemark.Text = model.Include.Remarks;
            
            this.cmbExcluceSampleType.Text = model.Exclude.SpecimenType;

            this.cmbExcludeArea.Text = model.Exclude.PatientArea;
            // Excluded departments are joined and later split the same way as the included ones.
            this.cmbExcludeDep.Text = RuleInputHelper.ArrayToDisplayStr(model.Exclude.Depts.ToArray());
            this.txtExcludeDiagnosis.Text = model.Exclude.DiagnosisInfo;
            this.advExcludeRemark.Text = model.Exclude.Remarks;
            this.cmbExcludePatienType.Text = model.Exclude.PatientType;

            // The relation combo offers only the items blank, OR and AND.
            this.comboBoxLogicalReleation1.Text = model.LogicalRelation1;
            // The model holds the translated expressions. They are converted to view form for the
            // read-only text boxes.
            textBoxParamRule.Text = RuleCtrDataTanslater.ParamRuleToView(model.InnerParameterExpression);
            textBoxFlagRule.Text = RuleCtrDataTanslater.FlagRuleToView(model.InnerFlagExpression);
        }

        /// <summary>
        /// Returns false only when validation fails. Without edit rights, or with no selection,
        /// nothing is written and the result is true. The selected rule in curList is updated in
        /// place.
        /// </summary>
        private bool GetCtlData()
        {
            // Both edit rights and a selected row are required. Otherwise the method skips
            // straight to returning true.
            if (((canEdit) && (index >= 0)))
            {
                // Validation runs before any field is written, so a failed check leaves the model
                // exactly as it was.
                if (!InputValid())
                {
                    return false;
                }

                // model is the list item itself, so every assignment below changes curList
                // directly.
                var model = curList[index];
                model.Enable = chkUsed.Checked;
                // The name is trimmed before it is stored. For example, "  CBC  " is stored as
                // "CBC", which matches the trimmed value the duplicate check compared.
                model.Name = this.txtName.Text.Trim();
                model.Msg = txtMsg.Text.Trim();
                model.Include.Gender = comboBoxSex.Text.Trim();
                // The age control's data is read once and copied field by field, with each unit
                // cast to the CommonTypes AgeType.
                var agedata = ageControl.GetData();
                model.Include.AgeLowerLimit = agedata.AgeLowerLimit;
                model.Include.AgeLowerLimitUnit = (Quavito.Hematology.CommonTypes.AgeType)agedata.AgeLowerLimitUnit;
                model.Include.AgeUpperLimit = agedata.AgeUpperLimit;
                model.Include.AgeUpperLimitUnit = (Quavito.Hematology.CommonTypes.AgeType)agedata.AgeUpperLimitUnit;
                // Only the space character separates departments. For example, "ICU  ER" becomes
                // ["ICU", "ER"], while "ICU,ER" stays one entry.
                var separa = new char[] { ' '};
                // RemoveEmptyEntries keeps repeated spaces from producing empty names. Empty text
                // gives an empty list, not null.
                model.Include.Depts = cmbIncludeDep.Text.Split(separa, StringSplitOptions.RemoveEmptyEntries).ToList();
                model.Include.PatientType = cmbIncludePatientType.Text.Trim();

                // Excluded departments follow the same split rule as the included ones.
                model.Exclude.Depts = cmbExcludeDep.Text.Split(separa, StringSplitOptions.RemoveEmptyEntries).ToList();
                model.Exclude.PatientType = cmbExcludePatienType.Text.Trim();


                model.Include.PatientArea = cmbIncludeArea.Text.Trim();
                model.Include.SpecimenType = cmbIncludeSampleType.Text.Trim();
                

                model.Include.DiagnosisInfo = advIncludeDiagnose.Text.Trim();
                model.Include.Remarks = advIncludeRemark.Text.Trim();

                model.Exclude.SpecimenType = cmbExcluceSampleType.Text.Trim();
                model.Exclude.PatientArea = cmbExcludeArea.Text.Trim();
                model.Exclude.DiagnosisInfo = txtExcludeDiagnosis.Text.Trim();
                model.Exclude.Remarks = advExcludeRemark.Text.Trim();

                // The relation text is trimmed like the other fields. An empty relation is stored
                // only if LogicalRelationValid allowed it.
                model.LogicalRelation1 = comboBoxLogicalReleation1.Text.Trim();
 
                // This is the reverse of the ParamRuleToView and FlagRuleToView calls in
                // FreshCtlData. The text boxes hold the view form, and the model holds the
                // translated form.
                model.InnerParameterExpression = RuleCtrDataTanslater.ParamRuleToTrans(textBoxParamRule.Text);
                model.InnerFlagExpression = RuleCtrDataTanslater.FlagRuleToTrans(textBoxFlagRule.Text);
               
            }
            
            // True covers both a successful write and the cases where nothing was written.
            return true;
        }

        /// <summary>
        /// Used when no rule is selected, so no stale values remain visible.
        /// </summary>
        private void ClearData()
        {
            // Exclude fields are cleared first, then include fields, the age control and gender.
            this.cmbExcluceSampleType.Text = string.Empty;
            this.cmbExcludeArea.Text = string.Empty;
            this.cmbExcludeDep.Text = string.Empty;
            this.txtExcludeDiagnosis.Text = string.Empty;
            this.advExcludeRemark.Text = string.Empty;
            this.cmbExcludePatienType.Text = string.Empty;
            this.cmbIncludeArea.Text = string.Empty;
            this.cmbIncludeDep.Text = string.Empty;
            this.cmbIncludePatientType.Text = string.Empty;
            this.cmbIncludeSampleType.Text = string.Empty;
            this.advIncludeDiagnose.Text = string.Empty;
            this.advIncludeRemark.Text = string.Empty;
            // The age control clears itself through its own method rather than a Text property.
            this.ageControl.ClearData();
            this.comboBoxSex.Text = string.Empty;

            // ClearData is reached from FreshSelection only when no row is selected. The change
            // handlers fired here therefore find no selected row and write nothing to the grid.
            this.chkUsed.Checked = false;
            this.txtName.Text = string.Empty;
            this.txtMsg.Text = string.Empty;
            this.textBoxParamRule.Text = string.Empty;
            this.textBoxFlagRule.Text = string.Empty;
            this.comboBoxLogicalReleation1.Text = string.Empty;
        }



        /// <summary>
        /// The parameter and flag text boxes are not touched here. They stay read-only from the
        /// designer and change only through the Set dialogs.
        /// </summary>
        private void SetEdit(bool canEdit)
        {
            // The delete button follows the edit state. With no row selected, FreshSelection
            // disables it.
            btnDel.Enabled = canEdit;
            chkUsed.Enabled = canEdit;
            this.txtName.ReadOnly = !canEdit;
            this.comboBoxSex.ReadOnly = !canEdit;
            // The age control locks its own inputs.
            this.ageControl.SetEdit(canEdit);
            this.cmbIncludeDep.ReadOnly = !canEdit;
            this.cmbIncludePatientType.ReadOnly = !canEdit;
            this.cmbExcludeDep.ReadOnly =!canEdit;
            this.cmbExcludePatienType.ReadOnly = !canEdit;
            this.txtMsg.ReadOnly = !canEdit;
            this.cmbIncludeArea.ReadOnly = !canEdit;
            this.cmbExcludeArea.ReadOnly = !canEdit;
            this.cmbIncludeSampleType.ReadOnly = !canEdit;
            this.cmbExcluceSampleType.ReadOnly = !canEdit;
            this.advIncludeRemark.ReadOnly = !canEdit;
            this.advExcludeRemark.ReadOnly = !canEdit;
            this.advIncludeDiagnose.ReadOnly = !canEdit;
            this.txtExcludeDiagnosis.ReadOnly = !canEdit;
            this.comboBoxLogicalReleation1.ReadOnly = !canEdit;

            // Without edit rights the rule dialogs cannot be opened, so both expression boxes stay
            // fixed.
            btnParamRuleSet.Enabled = canEdit;
            btnFlagRuleSet.Enabled = canEdit;
        }


        /// <summary>
        /// With the grid read-only, the enable check boxes in the list cannot be toggled either.
        /// </summary>
        private void SetReadOnly(bool readOnly)
        {
            // A read-only grid also blocks the check column, which is the only column not marked
            // read-only in the designer.
            dgv.ReadOnly = readOnly;
            btnAdd.Visible = !readOnly;
            btnDel.Visible = !readOnly;
            // The detail fields follow the same read-only state.
            SetEdit(!readOnly);

            // Import is hidden along with add and delete, while export stays visible.
            btnImport.Visible = !readOnly;

        }


        /// <summary>
        /// The current rule is saved first. If it is invalid, no new rule is added. The new rule
        /// starts with an empty name and message, so it fails validation as soon as the user tries
        /// to leave it.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The rule being edited is validated and written back before the new one is appended.
            bool success = GetCtlData();
            if (success)
            {
                var model = new SpecialistHintModel();
                // Include and Exclude are created here because FreshCtlData reads their members
                // without null checks.
                model.Include = new IncludeCondition() { Visit = Quavito.Hematology.CommonTypes.VisitType.All };
                model.Exclude = new ExcludeCondition();

                // The list item is added before the grid row, so both grow together and the last
                // row matches the last item.
                curList.Add(model);
                this.dgv.Rows.Add(new object[] { model.Enable, model.Name, model.Msg });

                // The new row's index equals curList.Count - 1 because rows and list stay aligned.
                // Moving the current cell raises SelectionChanged, which loads the empty rule into
                // the fields.
                dgv.CurrentCell = dgv[colCheck.Index, curList.Count - 1];
                // Focus goes to the name field, the first field the new rule needs.
                txtName.Focus();
            }
        }

        private void BtnDel_Click(object sender, EventArgs e)
        {
            // Deletion needs a selected row and an explicit Yes. No or a closed dialog leaves
            // everything as it was.
            if ((dgv.SelectedRows.Count > 0) &&(DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"),
                                             ResManager.GetStrOrId("IDS_DELETE"),
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Question)))
            {
                // The handlers are detached so that removing the row neither validates the rule
                // being deleted, which could cancel the removal, nor reloads fields halfway
                // through. The row and the list item go at the same index to keep them aligned.
                this.dgv.SelectionChanged -= Dgv_SelectionChanged;
                this.dgv.RowValidating -= Dgv_RowValidating;
                // index is the position FreshSelection recorded for the selected row, so the row
                // and the list item removed are the same rule.
                dgv.Rows.RemoveAt(index);
                curList.RemoveAt(index);
                // The grid picks its own new selection after the removal. FreshSelection then
                // moves index to it, or sets -1 and clears the fields if the grid is empty.
                this.FreshSelection();
                this.dgv.SelectionChanged += Dgv_SelectionChanged;
                this.dgv.RowValidating += Dgv_RowValidating;
            }
        }


        /// <summary>
        /// The server replaces the stored rules with the file's content, and only the file name is
        /// sent alongside the stream. On success, OnEnter reloads everything, which drops unsaved
        /// local edits.
        /// </summary>
        private void OnBtnImportClick(object sender, EventArgs e)
        {
            // Import asks for confirmation first because the server's rules are overwritten.
            if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_OVERWRITE_RULE_IMPORT"),
                                             ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Question))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // The file dialog shows only files with the .rule extension.
                dlg.Filter = "(*.rule)|*.rule";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                   // The selected file is read into a stream for the service call.
                   var stream = FileIOHelper.GetStreamFromFile(dlg.FileName);
                   // Only the bare file name travels with the stream, not the full path.
                   var success = ClientServiceOP.Instance.SpecialistService.ImportPrompt(Path.GetFileName(dlg.FileName), stream);

                   if (success)
                   {
                       // OnEnter reloads the rules, the snapshot and the shortcut lists, and then
                       // rebuilds the grid.
                       this.OnEnter();
                   }
                   else
                   {
                       // On failure the working list and the grid are left unchanged.
                       MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_IMPORT_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                   }
                }
            }
        }

        /// <summary>
        /// The export is produced by the server, so unsaved local edits are not included. A null
        /// stream counts as a failure. The default name is the hint title followed by a
        /// yyyy_MM_dd_HH_mm_ss timestamp.
        /// </summary>
        private void OnBtnExportClick(object sender, EventArgs e)
        {
            // The save dialog uses the same .rule filter as import.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "(*.rule)|*.rule";
            dlg.FileName = string.Format("{0}_{1}", ResManager.GetStrOrId("IDS_TITLE_SPECILIST_TIPS"), DateTimeHelper.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Export receives the full chosen path, whereas import sends only the file name.
                var stream = ClientServiceOP.Instance.SpecialistService.ExportPrompt(dlg.FileName);
                // The && short-circuits, so SaveFromStream is never called with a null stream.
                if (stream != null &&  FileIOHelper.SaveFromStream(dlg.FileName, stream))
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_EXPORT_COMPLETE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
                else
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
            }
        }


        /// <summary>
        /// The grid cell shows the trimmed name while typing. The rule itself is updated only by
        /// GetCtlData.
        /// </summary>
        private void TxtName_TextChanged(object sender, EventArgs e)
        {
            // With no selected row the grid is not touched.
            if (this.dgv.SelectedRows.Count > 0)
            {
                // Only the grid cell is updated here. The model receives the name later through
                // GetCtlData.
                this.dgv.SelectedRows[0].Cells[this.colName.Index].Value = this.txtName.Text.Trim();
            }
        }

        private void TxtMsg_TextChanged(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count > 0)
            {
                // The message column follows the message field in the same trimmed way.
                this.dgv.SelectedRows[0].Cells[this.colMsg.Index].Value = this.txtMsg.Text.Trim();
            }
        }


        private void ChkUsed_CheckedChanged(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count > 0)
            {
                // Writing this bool into the check cell raises Dgv_CellValueChanged, which updates
                // curList at index.
                this.dgv.SelectedRows[0].Cells[colCheck.Index].Value = this.chkUsed.Checked;
            }
        }


        private void Dgv_SelectionChanged(object sender, EventArgs e)
        {
            // Every selection change reloads the detail fields for the new row.
            FreshSelection();
        }


        /// <summary>
        /// Only the enable column is handled. Setting chkUsed to the same value does not raise
        /// CheckedChanged again, so the cell and the check box do not loop.
        /// </summary>
        private void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means a header cell and is ignored.
            if (e.ColumnIndex == colCheck.Index && e.RowIndex >= 0)
            {
                // The cell always holds a bool, because rows are created from the model's Enable
                // value.
                var value = (bool)dgv[e.ColumnIndex, e.RowIndex].Value;
                // The flag is stored on the rule at index, the one currently shown in the detail
                // fields.
                curList[index].Enable = value;
                this.chkUsed.Checked = value;
            }
        }


        /// <summary>
        /// When a mouse button is down outside the grid (rc is the grid's bounds in screen
        /// coordinates), the row is not validated. Clicking other fields or buttons therefore never
        /// blocks. Otherwise the detail fields are written back, and the row change is cancelled if
        /// they are invalid, which keeps the user on the rule.
        /// </summary>
        private void Dgv_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The grid's client rectangle is converted to screen coordinates so it can be compared
            // with Cursor.Position.
            var rc = dgv.RectangleToScreen(new Rectangle(0, 0, dgv.Width, dgv.Height));

            Point pt = Cursor.Position;
            // Control.MouseButtons reports the buttons held down at this moment, not those of any
            // event.
            MouseButtons mb = MouseButtons;
            // For example, clicking Add outside the grid skips validation here, and BtnAdd_Click
            // validates through its own GetCtlData call instead.
            if ((mb != MouseButtons.None) && !rc.Contains(pt))
            {
                return;
            }

            if (!GetCtlData())
            {
                // Cancelling the event keeps the current row selected, so the user stays on the
                // invalid rule.
                e.Cancel = true;
            }

        }

        /// <summary>
        /// index follows the grid selection. Without edit rights, the fields stay locked even when
        /// a rule is shown. With no selection, index becomes -1 and the fields are cleared and
        /// locked.
        /// </summary>
        private void FreshSelection()
        {
            if (dgv.SelectedRows.Count > 0)
            {
                // With MultiSelect off, there is at most one selected row.
                index = this.dgv.SelectedRows[0].Index;
                // curList[index] is valid because the grid rows and the list stay aligned.
                FreshCtlData(curList[index]);
                if (canEdit)
                {
                    // SetEdit(true) runs only with edit rights. In read-only mode the fields keep
                    // the locked state set in OnLoad.
                    SetEdit(true);
                }
            }
            else
            {
                // -1 makes GetCtlData skip writing until a row is selected again.
                index = -1;
                ClearData();
                // Locking the fields also disables the delete button.
                SetEdit(false);
            }
        }




        /// <summary>
        /// Checks run in order, and the first failing field gets the tip and the focus. The
        /// duplicate-name check compares the trimmed name with every other rule, so index must be
        /// valid. GetCtlData guarantees that before calling.
        /// </summary>
        bool InputValid()
        {
            // The name check comes first, so an empty name is reported even when the message is
            // empty too.
            if (string.IsNullOrEmpty(this.txtName.Text))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.txtName, ResManager.GetString("IDS_SET_RULENAME_EMPTY_TIPS"));
                this.txtName.Focus();
                return false;
            }


            if (string.IsNullOrEmpty(this.txtMsg.Text))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.txtMsg, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                this.txtMsg.Focus();
                return false;
            }

            // Rules are compared by reference, so the selected rule is skipped even if it already
            // carries the same name.
            foreach (var item in curList)
            {
                // The == comparison is ordinal and case-sensitive. For example, "CBC" and "cbc"
                // count as different names.
                if (item != curList[index] &&  item.Name == txtName.Text.Trim())
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.txtName, "IDS_SET_RULENAME_REPEAT_TIPS");
                    this.txtName.Focus();
                    return false;
                }
            }


            // Both the age values and the age units must pass before the relation is checked.
            if (!this.ageControl.AgeValid() || !this.ageControl.AgeUnitValid())
            {
                return false;
            }

            // The relation check is the last one, and a rule that passes it is accepted.
            if (!this.LogicalRelationValid())
            {
                return false;
            }

  

            return true;
        }

        /// <summary>
        /// A relation is required only when both the parameter and the flag expressions are filled.
        /// For example, with a parameter rule and no flag rule, a blank relation is accepted.
        /// </summary>
        bool LogicalRelationValid()
        {
            var IsAbnormalEmpty = string.IsNullOrEmpty(textBoxParamRule.Text);
            var IsWarningEmpty = string.IsNullOrEmpty(textBoxFlagRule.Text);
            var IsLogicalEmpty = string.IsNullOrEmpty(comboBoxLogicalReleation1.Text);

            // An empty box means no expression. The relation matters only when both kinds of rule
            // are present.
            if (!IsAbnormalEmpty && !IsWarningEmpty)
            {
                if (IsLogicalEmpty)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.comboBoxLogicalReleation1, "IDS_INVALID_INPUT");
                    comboBoxLogicalReleation1.Focus();
                    return false;
                }

            }

            return true;
        }


        /// <summary>
        /// A null parameter list becomes an empty one. The text changes only when the dialog
        /// returns OK.
        /// </summary>
        void OnParamRuleSetClick(object sender, EventArgs e)
        {
            var parameterlist = supportParameters == null ? new List<string>() : supportParameters.ToList();
            // The using block disposes the dialog whether or not it returns OK.
            using (ParamRuleForm form = new ParamRuleForm(parameterlist))
            {
                // The dialog starts from the current view text, so an existing expression can be
                // edited rather than rebuilt.
                form.RuleCtrlParmViewExp = textBoxParamRule.Text;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Only the text box changes here. The model receives the translated expression
                    // when GetCtlData next runs.
                    textBoxParamRule.Text = form.RuleCtrlParmViewExp;
                }
            }
        }

        void OnFlagRuleSetClick(object sender, EventArgs e)
        {
            // A null alert list becomes an empty one, as in OnParamRuleSetClick.
            var alertlist = supportAlerts == null ? new List<AbnormalAlert>() : supportAlerts.ToList();
            // The flag dialog works the same way as the parameter dialog, with the alert list in
            // place of parameter names.
            using (FlagRuleForm form = new FlagRuleForm(alertlist))
            {
                form.RuleCtrFlagViewExp = textBoxFlagRule.Text;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result replaces the flag expression text.
                    textBoxFlagRule.Text = form.RuleCtrFlagViewExp;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class releases its own resources after this class has released its own.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates and lays out every control: the rule grid with its three columns, the add,
        /// delete, import and export buttons, the include and exclude condition groups, and the
        /// parameter and flag rule groups. It also wires the button, text and check handlers.
        /// Several MaxLength values set here are later replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecialistHintSetup));
            this.btnDel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAdd = new Quavito.Hematology.PublicControls.MRButton();
            this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.groupBoxFlagRule = new System.Windows.Forms.GroupBox();
            this.comboBoxLogicalReleation1 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblRuleReleation1 = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnFlagRuleSet = new Quavito.Hematology.PublicControls.MRButton();
            this.textBoxFlagRule = new Quavito.Hematology.PublicControls.MRTextBox();
            this.groupBoxParamRule = new System.Windows.Forms.GroupBox();
            this.btnParamRuleSet = new Quavito.Hematology.PublicControls.MRButton();
            this.textBoxParamRule = new Quavito.Hematology.PublicControls.MRTextBox();
            this.gboxExclude = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblExcludeDiagnosis = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbExcluceSampleType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.txtExcludeDiagnosis = new Quavito.Hematology.PublicControls.MRTextBox();
            this.cmbExcludePatienType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludeRemark = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbExcludeArea = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludePatientType = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblExcludeArea = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblExcludeSampleType = new Quavito.Hematology.PublicControls.MRLabel();
            this.advExcludeRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblExcludeDep = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbExcludeDep = new Quavito.Hematology.PublicControls.MRComboBox();
            this.btnExcludeDep = new Quavito.Hematology.PublicControls.MRButton();
            this.btnExcludeDiagnosis = new Quavito.Hematology.PublicControls.MRButton();
            this.gboxInclude = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.comboBoxSex = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbIncludeDep = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbIncludePatientType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblSex = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblDiagnosis = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblRemark = new Quavito.Hematology.PublicControls.MRLabel();
            this.labelDep = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbIncludeSampleType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblIncludeSampleType = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblIncludeArea = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblIncludePatientType = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblAge = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbIncludeArea = new Quavito.Hematology.PublicControls.MRComboBox();
            this.advIncludeRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.advIncludeDiagnose = new Quavito.Hematology.PublicControls.MRTextBox();
            this.mrPanel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.txtName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblName = new Quavito.Hematology.PublicControls.MRLabel();
            this.chkUsed = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.mrTableLayoutPanel2 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblMsg = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtMsg = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnImport = new Quavito.Hematology.PublicControls.MRButton();
            this.btnExport = new Quavito.Hematology.PublicControls.MRButton();
            this.ageControl = new LabXpertDmuClient.AgeControl();
            this.dgv = new LabXpertDmuClient.SetupDataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMsg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mrTableLayoutPanel1.SuspendLayout();
            this.groupBoxFlagRule.SuspendLayout();
            this.groupBoxParamRule.SuspendLayout();
            this.gboxExclude.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gboxInclude.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.mrPanel1.SuspendLayout();
            this.mrTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDel
            // 
            this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDel.BackgroundImage")));
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDel.ConstHeight = 34;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Image = null;
            this.btnDel.Location = new System.Drawing.Point(891, 71);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(121, 34);
            this.btnDel.TabIndex = 2;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.BackgroundImage")));
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.ConstHeight = 34;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = null;
            this.btnAdd.Location = new System.Drawing.Point(891, 30);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(121, 34);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mrTableLayoutPanel1.ColumnCount = 2;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutPanel1.Controls.Add(this.groupBoxFlagRule, 0, 3);
            this.mrTableLayoutPanel1.Controls.Add(this.groupBoxParamRule, 0, 2);
            this.mrTableLayoutPanel1.Controls.Add(this.gboxExclude, 1, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.gboxInclude, 0, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.mrPanel1, 0, 0);
            this.mrTableLayoutPanel1.Controls.Add(this.mrTableLayoutPanel2, 1, 0);
            this.mrTableLayoutPanel1.Location = new System.Drawing.Point(8, 269);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 4;
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mrTableLayoutPanel1.Size = new System.Drawing.Size(1020, 574);
            this.mrTableLayoutPanel1.TabIndex = 6;
            // 
            // groupBoxFlagRule
            // 
            this.mrTableLayoutPanel1.SetColumnSpan(this.groupBoxFlagRule, 2);
            this.groupBoxFlagRule.Controls.Add(this.comboBoxLogicalReleation1);
            this.groupBoxFlagRule.Controls.Add(this.lblRuleReleation1);
            this.groupBoxFlagRule.Controls.Add(this.btnFlagRuleSet);
            this.groupBoxFlagRule.Controls.Add(this.textBoxFlagRule);
            this.groupBoxFlagRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFlagRule.Location = new System.Drawing.Point(3, 477);
            this.groupBoxFlagRule.Name = "groupBoxFlagRule";
            this.groupBoxFlagRule.Size = new System.Drawing.Size(1014, 94);
            this.groupBoxFlagRule.TabIndex = 5;
            this.groupBoxFlagRule.TabStop = false;
            this.groupBoxFlagRule.Text = "Flag规则";
            // 
            // comboBoxLogicalReleation1
            // 
            this.comboBoxLogicalReleation1.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxLogicalReleation1.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxLogicalReleation1.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxLogicalReleation1.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxLogicalReleation1.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxLogicalReleation1.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxLogicalReleation1.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.comboBoxLogicalReleation1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogicalReleation1.FormattingEnabled = true;
            this.comboBoxLogicalReleation1.Items.AddRange(new object[] {
            "",
            "OR",
            "AND"});
            this.comboBoxLogicalReleation1.Location = new System.Drawing.Point(115, 24);
            this.comboBoxLogicalReleation1.Name = "comboBoxLogicalReleation1";
            this.comboBoxLogicalReleation1.ReadOnly = false;
            this.comboBoxLogicalReleation1.Size = new System.Drawing.Size(60, 20);
            this.comboBoxLogicalReleation1.TabIndex = 0;
            // 
            // lblRuleReleation1
            // 
            this.lblRuleReleation1.AutoSize = true;
            this.lblRuleReleation1.Identifier = null;
            this.lblRuleReleation1.Image = null;
            this.lblRuleReleation1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRuleReleation1.Location = new System.Drawing.Point(7, 28);
            this.lblRuleReleation1.Name = "lblRuleReleation1";
            this.lblRuleReleation1.PageRepeatPrint = false;
            this.lblRuleReleation1.PrintId = null;
            this.lblRuleReleation1.Size = new System.Drawing.Size(53, 12);
            this.lblRuleReleation1.TabIndex = 22;
            this.lblRuleReleation1.Text = "规则关系";
            this.lblRuleReleation1.UseMnemonic = false;
            // 
            // btnFlagRuleSet
            // 
            this.btnFlagRuleSet.BackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFlagRuleSet.BackgroundImage")));
            this.btnFlagRuleSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFlagRuleSet.ConstHeight = 34;
            this.btnFlagRuleSet.FlatAppearance.BorderSize = 0;
            this.btnFlagRuleSet.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFlagRuleSet.ForeColor = System.Drawing.Color.Black;
            this.btnFlagRuleSet.Image = null;
            this.btnFlagRuleSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFlagRuleSet.Location = new System.Drawing.Point(189, 21);
            this.btnFlagRuleSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnFlagRuleSet.Name = "btnFlagRuleSet";
            this.btnFlagRuleSet.Size = new System.Drawing.Size(118, 34);
            this.btnFlagRuleSet.TabIndex = 1;
            this.btnFlagRuleSet.Text = "设置";
            this.btnFlagRuleSet.UseVisualStyleBackColor = true;
            this.btnFlagRuleSet.Click += new System.EventHandler(this.OnFlagRuleSetClick);
            // 
            // textBoxFlagRule
            // 
            this.textBoxFlagRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFlagRule.Identifier = null;
            this.textBoxFlagRule.Location = new System.Drawing.Point(333, 20);
            this.textBoxFlagRule.Multiline = true;
            this.textBoxFlagRule.Name = "textBoxFlagRule";
            this.textBoxFlagRule.PageRepeatPrint = false;
            this.textBoxFlagRule.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxFlagRule.PrintId = null;
            this.textBoxFlagRule.ReadOnly = true;
            this.textBoxFlagRule.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxFlagRule.Size = new System.Drawing.Size(673, 62);
            this.textBoxFlagRule.TabIndex = 26;
            this.textBoxFlagRule.TabStop = false;
            // 
            // groupBoxParamRule
            // 
            this.mrTableLayoutPanel1.SetColumnSpan(this.groupBoxParamRule, 2);
            this.groupBoxParamRule.Controls.Add(this.btnParamRuleSet);
            this.groupBoxParamRule.Controls.Add(this.textBoxParamRule);
            this.groupBoxParamRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxParamRule.Location = new System.Drawing.Point(3, 377);
            this.groupBoxParamRule.Name = "groupBoxParamRule";
            this.groupBoxParamRule.Size = new System.Drawing.Size(1014, 94);
            this.groupBoxParamRule.TabIndex = 4;
            this.groupBoxParamRule.TabStop = false;
            this.groupBoxParamRule.Text = "参数规则";
            // 
            // btnParamRuleSet
            // 
            this.btnParamRuleSet.BackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnParamRuleSet.BackgroundImage")));
            this.btnParamRuleSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnParamRuleSet.ConstHeight = 34;
            this.btnParamRuleSet.FlatAppearance.BorderSize = 0;
            this.btnParamRuleSet.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnParamRuleSet.ForeColor = System.Drawing.Color.Black;
            this.btnParamRuleSet.Image = null;
            this.btnParamRuleSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnParamRuleSet.Location = new System.Drawing.Point(185, 24);
            this.btnParamRuleSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnParamRuleSet.Name = "btnParamRuleSet";
            this.btnParamRuleSet.Size = new System.Drawing.Size(122, 34);
            this.btnParamRuleSet.TabIndex = 0;
            this.btnParamRuleSet.Text = "设置";
            this.btnParamRuleSet.UseVisualStyleBackColor = true;
            this.btnParamRuleSet.Click += new System.EventHandler(this.OnParamRuleSetClick);
            // 
            // textBoxParamRule
            // 
            this.textBoxParamRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxParamRule.Identifier = null;
            this.textBoxParamRule.Location = new System.Drawing.Point(333, 24);
            this.textBoxParamRule.Multiline = true;
            this.textBoxParamRule.Name = "textBoxParamRule";
            this.textBoxParamRule.PageRepeatPrint = false;
            this.textBoxParamRule.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxParamRule.PrintId = null;
            this.textBoxParamRule.ReadOnly = true;
            this.textBoxParamRule.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxParamRule.Size = new System.Drawing.Size(673, 58);
            this.textBoxParamRule.TabIndex = 21;
            this.textBoxParamRule.TabStop = false;
            // 
            // gboxExclude
            // 
            this.gboxExclude.Controls.Add(this.tableLayoutPanel3);
            this.gboxExclude.Controls.Add(this.btnExcludeDep);
            this.gboxExclude.Controls.Add(this.btnExcludeDiagnosis);
            this.gboxExclude.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gboxExclude.Location = new System.Drawing.Point(510, 45);
            this.gboxExclude.Margin = new System.Windows.Forms.Padding(0);
            this.gboxExclude.Name = "gboxExclude";
            this.gboxExclude.Size = new System.Drawing.Size(510, 329);
            this.gboxExclude.TabIndex = 3;
            this.gboxExclude.TabStop = false;
            this.gboxExclude.Text = "例外条件";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeDiagnosis, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcluceSampleType, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.txtExcludeDiagnosis, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcludePatienType, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeRemark, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcludeArea, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludePatientType, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeArea, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeSampleType, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.advExcludeRemark, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeDep, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcludeDep, 1, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 8;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(504, 309);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // lblExcludeDiagnosis
            // 
            this.lblExcludeDiagnosis.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExcludeDiagnosis.AutoSize = true;
            this.lblExcludeDiagnosis.Identifier = null;
            this.lblExcludeDiagnosis.Image = null;
            this.lblExcludeDiagnosis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeDiagnosis.Location = new System.Drawing.Point(2, 241);
            this.lblExcludeDiagnosis.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeDiagnosis.Name = "lblExcludeDiagnosis";
            this.lblExcludeDiagnosis.PageRepeatPrint = false;
            this.lblExcludeDiagnosis.PrintId = null;
            this.lblExcludeDiagnosis.Size = new System.Drawing.Size(53, 12);
            this.lblExcludeDiagnosis.TabIndex = 67;
            this.lblExcludeDiagnosis.Text = "临床诊断";
            this.lblExcludeDiagnosis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludeDiagnosis.UseMnemonic = false;
            // 
            // cmbExcluceSampleType
            // 
            this.cmbExcluceSampleType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcluceSampleType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcluceSampleType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcluceSampleType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcluceSampleType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcluceSampleType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcluceSampleType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcluceSampleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbExcluceSampleType.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbExcluceSampleType.Location = new System.Drawing.Point(102, 161);
            this.cmbExcluceSampleType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcluceSampleType.MaxLength = 1024;
            this.cmbExcluceSampleType.Name = "cmbExcluceSampleType";
            this.cmbExcluceSampleType.ReadOnly = false;
            this.cmbExcluceSampleType.Size = new System.Drawing.Size(400, 20);
            this.cmbExcluceSampleType.TabIndex = 3;
            // 
            // txtExcludeDiagnosis
            // 
            this.txtExcludeDiagnosis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExcludeDiagnosis.Identifier = null;
            this.txtExcludeDiagnosis.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtExcludeDiagnosis.Location = new System.Drawing.Point(102, 236);
            this.txtExcludeDiagnosis.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.txtExcludeDiagnosis.MaxLength = 1024;
            this.txtExcludeDiagnosis.Name = "txtExcludeDiagnosis";
            this.txtExcludeDiagnosis.PageRepeatPrint = false;
            this.txtExcludeDiagnosis.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtExcludeDiagnosis.PrintId = null;
            this.txtExcludeDiagnosis.Size = new System.Drawing.Size(400, 21);
            this.txtExcludeDiagnosis.TabIndex = 5;
            // 
            // cmbExcludePatienType
            // 
            this.cmbExcludePatienType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcludePatienType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcludePatienType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcludePatienType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcludePatienType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcludePatienType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcludePatienType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcludePatienType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbExcludePatienType.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbExcludePatienType.Location = new System.Drawing.Point(102, 123);
            this.cmbExcludePatienType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcludePatienType.MaxLength = 1024;
            this.cmbExcludePatienType.Name = "cmbExcludePatienType";
            this.cmbExcludePatienType.ReadOnly = false;
            this.cmbExcludePatienType.Size = new System.Drawing.Size(400, 20);
            this.cmbExcludePatienType.TabIndex = 2;
            // 
            // lblExcludeRemark
            // 
            this.lblExcludeRemark.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExcludeRemark.AutoSize = true;
            this.lblExcludeRemark.Identifier = null;
            this.lblExcludeRemark.Image = null;
            this.lblExcludeRemark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeRemark.Location = new System.Drawing.Point(2, 203);
            this.lblExcludeRemark.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeRemark.Name = "lblExcludeRemark";
            this.lblExcludeRemark.PageRepeatPrint = false;
            this.lblExcludeRemark.PrintId = null;
            this.lblExcludeRemark.Size = new System.Drawing.Size(29, 12);
            this.lblExcludeRemark.TabIndex = 64;
            this.lblExcludeRemark.Text = "备注";
            this.lblExcludeRemark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludeRemark.UseMnemonic = false;
            // 
            // cmbExcludeArea
            // 
            this.cmbExcludeArea.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcludeArea.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcludeArea.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcludeArea.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcludeArea.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcludeArea.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcludeArea.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcludeArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbExcludeArea.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbExcludeArea.Location = new System.Drawing.Point(102, 85);
            this.cmbExcludeArea.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcludeArea.MaxLength = 1024;
            this.cmbExcludeArea.Name = "cmbExcludeArea";
            this.cmbExcludeArea.ReadOnly = false;
            this.cmbExcludeArea.Size = new System.Drawing.Size(400, 20);
            this.cmbExcludeArea.TabIndex = 1;
            // 
            // lblExcludePatientType
            // 
            this.lblExcludePatientType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExcludePatientType.AutoSize = true;
            this.lblExcludePatientType.Identifier = null;
            this.lblExcludePatientType.Image = null;
            this.lblExcludePatientType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludePatientType.Location = new System.Drawing.Point(2, 127);
            this.lblExcludePatientType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludePatientType.Name = "lblExcludePatientType";
            this.lblExcludePatientType.PageRepeatPrint = false;
            this.lblExcludePatientType.PrintId = null;
            this.lblExcludePatientType.Size = new System.Drawing.Size(53, 12);
            this.lblExcludePatientType.TabIndex = 85;
            this.lblExcludePatientType.Text = "病人类型";
            this.lblExcludePatientType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludePatientType.UseMnemonic = false;
            // 
            // lblExcludeArea
            // 
            this.lblExcludeArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExcludeArea.AutoSize = true;
            this.lblExcludeArea.Identifier = null;
            this.lblExcludeArea.Image = null;
            this.lblExcludeArea.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeArea.Location = new System.Drawing.Point(2, 89);
            this.lblExcludeArea.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeArea.Name = "lblExcludeArea";
            this.lblExcludeArea.PageRepeatPrint = false;
            this.lblExcludeArea.PrintId = null;
            this.lblExcludeArea.Size = new System.Drawing.Size(29, 12);
            this.lblExcludeArea.TabIndex = 84;
            this.lblExcludeArea.Text = "病区";
            this.lblExcludeArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludeArea.UseMnemonic = false;
            // 
            // lblExcludeSampleType
            // 
            this.lblExcludeSampleType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExcludeSampleType.AutoSize = true;
            this.lblExcludeSampleType.Identifier = null;
            this.lblExcludeSampleType.Image = null;
            this.lblExcludeSampleType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeSampleType.Location = new System.Drawing.Point(2, 165);
            this.lblExcludeSampleType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeSampleType.Name = "lblExcludeSampleType";
            this.lblExcludeSampleType.PageRepeatPrint = false;
            this.lblExcludeSampleType.PrintId = null;
            this.lblExcludeSampleType.Size = new System.Drawing.Size(53, 12);
            this.lblExcludeSampleType.TabIndex = 84;
            this.lblExcludeSampleType.Text = "样本类型";
            this.lblExcludeSampleType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludeSampleType.UseMnemonic = false;
            // 
            // advExcludeRemark
            // 
            this.advExcludeRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.advExcludeRemark.Identifier = null;
            this.advExcludeRemark.ImeMode = System.Windows.Forms.ImeMode.On;
            this.advExcludeRemark.Location = new System.Drawing.Point(102, 198);
            this.advExcludeRemark.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.advExcludeRemark.MaxLength = 1024;
            this.advExcludeRemark.Name = "advExcludeRemark";
            this.advExcludeRemark.PageRepeatPrint = false;
            this.advExcludeRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.advExcludeRemark.PrintId = null;
            this.advExcludeRemark.Size = new System.Drawing.Size(400, 21);
            this.advExcludeRemark.TabIndex = 4;
            // 
            // lblExcludeDep
            // 
            this.lblExcludeDep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExcludeDep.AutoSize = true;
            this.lblExcludeDep.Identifier = null;
            this.lblExcludeDep.Image = null;
            this.lblExcludeDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeDep.Location = new System.Drawing.Point(3, 51);
            this.lblExcludeDep.Name = "lblExcludeDep";
            this.lblExcludeDep.PageRepeatPrint = false;
            this.lblExcludeDep.PrintId = null;
            this.lblExcludeDep.Size = new System.Drawing.Size(29, 12);
            this.lblExcludeDep.TabIndex = 56;
            this.lblExcludeDep.Text = "科室";
            this.lblExcludeDep.UseMnemonic = false;
            // 
            // cmbExcludeDep
            // 
            this.cmbExcludeDep.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcludeDep.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcludeDep.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcludeDep.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcludeDep.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcludeDep.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcludeDep.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcludeDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbExcludeDep.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbExcludeDep.Location = new System.Drawing.Point(102, 47);
            this.cmbExcludeDep.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcludeDep.MaxLength = 1024;
            this.cmbExcludeDep.Name = "cmbExcludeDep";
            this.cmbExcludeDep.ReadOnly = false;
            this.cmbExcludeDep.Size = new System.Drawing.Size(400, 20);
            this.cmbExcludeDep.TabIndex = 0;
            // 
            // btnExcludeDep
            // 
            this.btnExcludeDep.BackColor = System.Drawing.Color.Transparent;
            this.btnExcludeDep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExcludeDep.BackgroundImage")));
            this.btnExcludeDep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExcludeDep.ConstHeight = 34;
            this.btnExcludeDep.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExcludeDep.Image = null;
            this.btnExcludeDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExcludeDep.Location = new System.Drawing.Point(770, 75);
            this.btnExcludeDep.Name = "btnExcludeDep";
            this.btnExcludeDep.Size = new System.Drawing.Size(47, 34);
            this.btnExcludeDep.TabIndex = 73;
            this.btnExcludeDep.Text = ">";
            this.btnExcludeDep.UseVisualStyleBackColor = true;
            // 
            // btnExcludeDiagnosis
            // 
            this.btnExcludeDiagnosis.BackColor = System.Drawing.Color.Transparent;
            this.btnExcludeDiagnosis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExcludeDiagnosis.BackgroundImage")));
            this.btnExcludeDiagnosis.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExcludeDiagnosis.ConstHeight = 34;
            this.btnExcludeDiagnosis.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExcludeDiagnosis.Image = null;
            this.btnExcludeDiagnosis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExcludeDiagnosis.Location = new System.Drawing.Point(770, 146);
            this.btnExcludeDiagnosis.Name = "btnExcludeDiagnosis";
            this.btnExcludeDiagnosis.Size = new System.Drawing.Size(45, 34);
            this.btnExcludeDiagnosis.TabIndex = 63;
            this.btnExcludeDiagnosis.Text = ">";
            this.btnExcludeDiagnosis.UseVisualStyleBackColor = true;
            // 
            // gboxInclude
            // 
            this.gboxInclude.Controls.Add(this.tableLayoutPanel2);
            this.gboxInclude.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gboxInclude.Location = new System.Drawing.Point(3, 45);
            this.gboxInclude.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.gboxInclude.Name = "gboxInclude";
            this.gboxInclude.Size = new System.Drawing.Size(504, 329);
            this.gboxInclude.TabIndex = 2;
            this.gboxInclude.TabStop = false;
            this.gboxInclude.Text = "适合条件";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel2.Controls.Add(this.comboBoxSex, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.ageControl, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeDep, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludePatientType, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblSex, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblDiagnosis, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.lblRemark, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelDep, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeSampleType, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludeSampleType, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludeArea, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludePatientType, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblAge, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeArea, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.advIncludeRemark, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.advIncludeDiagnose, 1, 7);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 17);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 8;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(498, 309);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // comboBoxSex
            // 
            this.comboBoxSex.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxSex.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxSex.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxSex.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxSex.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxSex.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSex.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.comboBoxSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxSex.FormattingEnabled = true;
            this.comboBoxSex.Items.AddRange(new object[] {
            "",
            "",
            "男",
            "女"});
            this.comboBoxSex.Location = new System.Drawing.Point(101, 1);
            this.comboBoxSex.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.comboBoxSex.Name = "comboBoxSex";
            this.comboBoxSex.ReadOnly = false;
            this.comboBoxSex.Size = new System.Drawing.Size(116, 20);
            this.comboBoxSex.TabIndex = 0;
            // 
            // cmbIncludeDep
            // 
            this.cmbIncludeDep.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludeDep.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludeDep.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludeDep.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludeDep.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludeDep.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludeDep.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludeDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbIncludeDep.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbIncludeDep.Location = new System.Drawing.Point(101, 85);
            this.cmbIncludeDep.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludeDep.MaxLength = 1024;
            this.cmbIncludeDep.Name = "cmbIncludeDep";
            this.cmbIncludeDep.ReadOnly = false;
            this.cmbIncludeDep.Size = new System.Drawing.Size(395, 20);
            this.cmbIncludeDep.TabIndex = 2;
            // 
            // cmbIncludePatientType
            // 
            this.cmbIncludePatientType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludePatientType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludePatientType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludePatientType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludePatientType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludePatientType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludePatientType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludePatientType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbIncludePatientType.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbIncludePatientType.Location = new System.Drawing.Point(101, 161);
            this.cmbIncludePatientType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludePatientType.MaxLength = 1024;
            this.cmbIncludePatientType.Name = "cmbIncludePatientType";
            this.cmbIncludePatientType.ReadOnly = false;
            this.cmbIncludePatientType.Size = new System.Drawing.Size(395, 20);
            this.cmbIncludePatientType.TabIndex = 4;
            // 
            // lblSex
            // 
            this.lblSex.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSex.AutoSize = true;
            this.lblSex.Identifier = null;
            this.lblSex.Image = null;
            this.lblSex.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSex.Location = new System.Drawing.Point(3, 13);
            this.lblSex.Name = "lblSex";
            this.lblSex.PageRepeatPrint = false;
            this.lblSex.PrintId = null;
            this.lblSex.Size = new System.Drawing.Size(29, 12);
            this.lblSex.TabIndex = 8;
            this.lblSex.Text = "性别";
            this.lblSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSex.UseMnemonic = false;
            // 
            // lblDiagnosis
            // 
            this.lblDiagnosis.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDiagnosis.AutoSize = true;
            this.lblDiagnosis.Identifier = null;
            this.lblDiagnosis.Image = null;
            this.lblDiagnosis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDiagnosis.Location = new System.Drawing.Point(2, 281);
            this.lblDiagnosis.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDiagnosis.Name = "lblDiagnosis";
            this.lblDiagnosis.PageRepeatPrint = false;
            this.lblDiagnosis.PrintId = null;
            this.lblDiagnosis.Size = new System.Drawing.Size(53, 12);
            this.lblDiagnosis.TabIndex = 57;
            this.lblDiagnosis.Text = "临床诊断";
            this.lblDiagnosis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDiagnosis.UseMnemonic = false;
            // 
            // lblRemark
            // 
            this.lblRemark.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRemark.AutoSize = true;
            this.lblRemark.Identifier = null;
            this.lblRemark.Image = null;
            this.lblRemark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRemark.Location = new System.Drawing.Point(2, 241);
            this.lblRemark.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.PageRepeatPrint = false;
            this.lblRemark.PrintId = null;
            this.lblRemark.Size = new System.Drawing.Size(29, 12);
            this.lblRemark.TabIndex = 80;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRemark.UseMnemonic = false;
            // 
            // labelDep
            // 
            this.labelDep.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDep.AutoSize = true;
            this.labelDep.Identifier = null;
            this.labelDep.Image = null;
            this.labelDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDep.Location = new System.Drawing.Point(3, 89);
            this.labelDep.Name = "labelDep";
            this.labelDep.PageRepeatPrint = false;
            this.labelDep.PrintId = null;
            this.labelDep.Size = new System.Drawing.Size(29, 12);
            this.labelDep.TabIndex = 45;
            this.labelDep.Text = "科室";
            this.labelDep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDep.UseMnemonic = false;
            // 
            // cmbIncludeSampleType
            // 
            this.cmbIncludeSampleType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludeSampleType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludeSampleType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludeSampleType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludeSampleType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludeSampleType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludeSampleType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludeSampleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbIncludeSampleType.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbIncludeSampleType.Location = new System.Drawing.Point(101, 199);
            this.cmbIncludeSampleType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludeSampleType.MaxLength = 100;
            this.cmbIncludeSampleType.Name = "cmbIncludeSampleType";
            this.cmbIncludeSampleType.ReadOnly = false;
            this.cmbIncludeSampleType.Size = new System.Drawing.Size(395, 20);
            this.cmbIncludeSampleType.TabIndex = 5;
            // 
            // lblIncludeSampleType
            // 
            this.lblIncludeSampleType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblIncludeSampleType.AutoSize = true;
            this.lblIncludeSampleType.Identifier = null;
            this.lblIncludeSampleType.Image = null;
            this.lblIncludeSampleType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludeSampleType.Location = new System.Drawing.Point(2, 203);
            this.lblIncludeSampleType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludeSampleType.Name = "lblIncludeSampleType";
            this.lblIncludeSampleType.PageRepeatPrint = false;
            this.lblIncludeSampleType.PrintId = null;
            this.lblIncludeSampleType.Size = new System.Drawing.Size(53, 12);
            this.lblIncludeSampleType.TabIndex = 54;
            this.lblIncludeSampleType.Text = "样本类型";
            this.lblIncludeSampleType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIncludeSampleType.UseMnemonic = false;
            // 
            // lblIncludeArea
            // 
            this.lblIncludeArea.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblIncludeArea.AutoSize = true;
            this.lblIncludeArea.Identifier = null;
            this.lblIncludeArea.Image = null;
            this.lblIncludeArea.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludeArea.Location = new System.Drawing.Point(2, 127);
            this.lblIncludeArea.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludeArea.Name = "lblIncludeArea";
            this.lblIncludeArea.PageRepeatPrint = false;
            this.lblIncludeArea.PrintId = null;
            this.lblIncludeArea.Size = new System.Drawing.Size(29, 12);
            this.lblIncludeArea.TabIndex = 49;
            this.lblIncludeArea.Text = "病区";
            this.lblIncludeArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIncludeArea.UseMnemonic = false;
            // 
            // lblIncludePatientType
            // 
            this.lblIncludePatientType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblIncludePatientType.AutoSize = true;
            this.lblIncludePatientType.Identifier = null;
            this.lblIncludePatientType.Image = null;
            this.lblIncludePatientType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludePatientType.Location = new System.Drawing.Point(2, 165);
            this.lblIncludePatientType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludePatientType.Name = "lblIncludePatientType";
            this.lblIncludePatientType.PageRepeatPrint = false;
            this.lblIncludePatientType.PrintId = null;
            this.lblIncludePatientType.Size = new System.Drawing.Size(53, 12);
            this.lblIncludePatientType.TabIndex = 51;
            this.lblIncludePatientType.Text = "病人类型";
            this.lblIncludePatientType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIncludePatientType.UseMnemonic = false;
            // 
            // lblAge
            // 
            this.lblAge.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAge.AutoSize = true;
            this.lblAge.Identifier = null;
            this.lblAge.Image = null;
            this.lblAge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAge.Location = new System.Drawing.Point(3, 51);
            this.lblAge.Name = "lblAge";
            this.lblAge.PageRepeatPrint = false;
            this.lblAge.PrintId = null;
            this.lblAge.Size = new System.Drawing.Size(29, 12);
            this.lblAge.TabIndex = 10;
            this.lblAge.Text = "年龄";
            this.lblAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAge.UseMnemonic = false;
            // 
            // cmbIncludeArea
            // 
            this.cmbIncludeArea.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludeArea.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludeArea.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludeArea.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludeArea.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludeArea.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludeArea.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludeArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbIncludeArea.ImeMode = System.Windows.Forms.ImeMode.On;
            this.cmbIncludeArea.Location = new System.Drawing.Point(101, 123);
            this.cmbIncludeArea.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludeArea.MaxLength = 1024;
            this.cmbIncludeArea.Name = "cmbIncludeArea";
            this.cmbIncludeArea.ReadOnly = false;
            this.cmbIncludeArea.Size = new System.Drawing.Size(395, 20);
            this.cmbIncludeArea.TabIndex = 3;
            // 
            // advIncludeRemark
            // 
            this.advIncludeRemark.AdvancedProperty.Maxvalue = 9999D;
            this.advIncludeRemark.AdvancedProperty.Minvalue = 0D;
            this.advIncludeRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.advIncludeRemark.Identifier = null;
            this.advIncludeRemark.ImeMode = System.Windows.Forms.ImeMode.On;
            this.advIncludeRemark.Location = new System.Drawing.Point(101, 236);
            this.advIncludeRemark.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.advIncludeRemark.MaxLength = 1024;
            this.advIncludeRemark.Name = "advIncludeRemark";
            this.advIncludeRemark.PageRepeatPrint = false;
            this.advIncludeRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.advIncludeRemark.PrintId = null;
            this.advIncludeRemark.Size = new System.Drawing.Size(395, 21);
            this.advIncludeRemark.TabIndex = 6;
            // 
            // advIncludeDiagnose
            // 
            this.advIncludeDiagnose.AdvancedProperty.Maxvalue = 9999D;
            this.advIncludeDiagnose.AdvancedProperty.Minvalue = 0D;
            this.advIncludeDiagnose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.advIncludeDiagnose.Identifier = null;
            this.advIncludeDiagnose.ImeMode = System.Windows.Forms.ImeMode.On;
            this.advIncludeDiagnose.Location = new System.Drawing.Point(101, 277);
            this.advIncludeDiagnose.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.advIncludeDiagnose.MaxLength = 1024;
            this.advIncludeDiagnose.Name = "advIncludeDiagnose";
            this.advIncludeDiagnose.PageRepeatPrint = false;
            this.advIncludeDiagnose.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.advIncludeDiagnose.PrintId = null;
            this.advIncludeDiagnose.Size = new System.Drawing.Size(395, 21);
            this.advIncludeDiagnose.TabIndex = 7;
            // 
            // mrPanel1
            // 
            this.mrPanel1.Controls.Add(this.txtName);
            this.mrPanel1.Controls.Add(this.lblName);
            this.mrPanel1.Controls.Add(this.chkUsed);
            this.mrPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrPanel1.Location = new System.Drawing.Point(3, 3);
            this.mrPanel1.Name = "mrPanel1";
            this.mrPanel1.Size = new System.Drawing.Size(504, 39);
            this.mrPanel1.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Identifier = null;
            this.txtName.Location = new System.Drawing.Point(208, 4);
            this.txtName.MaxLength = 32;
            this.txtName.Name = "txtName";
            this.txtName.PageRepeatPrint = false;
            this.txtName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.PrintId = null;
            this.txtName.Size = new System.Drawing.Size(291, 21);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.TxtName_TextChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Identifier = null;
            this.lblName.Image = null;
            this.lblName.Location = new System.Drawing.Point(97, 7);
            this.lblName.Name = "lblName";
            this.lblName.PageRepeatPrint = false;
            this.lblName.PrintId = null;
            this.lblName.Size = new System.Drawing.Size(53, 12);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "规则名称";
            this.lblName.UseMnemonic = false;
            // 
            // chkUsed
            // 
            this.chkUsed.AutoSize = true;
            this.chkUsed.BackColor = System.Drawing.Color.Transparent;
            this.chkUsed.Image = null;
            this.chkUsed.Location = new System.Drawing.Point(9, 6);
            this.chkUsed.Name = "chkUsed";
            this.chkUsed.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkUsed.Size = new System.Drawing.Size(56, 16);
            this.chkUsed.TabIndex = 0;
            this.chkUsed.Text = "启用";
            this.chkUsed.UseVisualStyleBackColor = false;
            this.chkUsed.CheckedChanged += new System.EventHandler(this.ChkUsed_CheckedChanged);
            // 
            // mrTableLayoutPanel2
            // 
            this.mrTableLayoutPanel2.ColumnCount = 2;
            this.mrTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.mrTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.mrTableLayoutPanel2.Controls.Add(this.lblMsg, 0, 0);
            this.mrTableLayoutPanel2.Controls.Add(this.txtMsg, 1, 0);
            this.mrTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrTableLayoutPanel2.Location = new System.Drawing.Point(513, 3);
            this.mrTableLayoutPanel2.Name = "mrTableLayoutPanel2";
            this.mrTableLayoutPanel2.RowCount = 1;
            this.mrTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutPanel2.Size = new System.Drawing.Size(504, 39);
            this.mrTableLayoutPanel2.TabIndex = 1;
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMsg.AutoSize = true;
            this.lblMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg.Identifier = null;
            this.lblMsg.Image = null;
            this.lblMsg.Location = new System.Drawing.Point(3, 13);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.PageRepeatPrint = false;
            this.lblMsg.PrintId = null;
            this.lblMsg.Size = new System.Drawing.Size(53, 12);
            this.lblMsg.TabIndex = 15;
            this.lblMsg.Text = "专家提示";
            this.lblMsg.UseMnemonic = false;
            // 
            // txtMsg
            // 
            this.txtMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMsg.Identifier = null;
            this.txtMsg.Location = new System.Drawing.Point(77, 5);
            this.txtMsg.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.PageRepeatPrint = false;
            this.txtMsg.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMsg.PrintId = null;
            this.txtMsg.Size = new System.Drawing.Size(425, 21);
            this.txtMsg.TabIndex = 0;
            this.txtMsg.TextChanged += new System.EventHandler(this.TxtMsg_TextChanged);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.BackColor = System.Drawing.Color.Transparent;
            this.btnImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnImport.BackgroundImage")));
            this.btnImport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnImport.ConstHeight = 34;
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Image = null;
            this.btnImport.Location = new System.Drawing.Point(891, 112);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(121, 34);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "#导入";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.OnBtnImportClick);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExport.BackgroundImage")));
            this.btnExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExport.ConstHeight = 34;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Image = null;
            this.btnExport.Location = new System.Drawing.Point(891, 153);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(121, 34);
            this.btnExport.TabIndex = 7;
            this.btnExport.Text = "#导出";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.OnBtnExportClick);
            // 
            // ageControl
            // 
            this.ageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ageControl.Location = new System.Drawing.Point(101, 40);
            this.ageControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.ageControl.Name = "ageControl";
            this.ageControl.Size = new System.Drawing.Size(395, 36);
            this.ageControl.TabIndex = 1;
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colName,
            this.colMsg});
            this.dgv.CrossHeadText = null;
            this.dgv.Identifier = null;
            this.dgv.Location = new System.Drawing.Point(10, 10);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.PageRepeatPrint = false;
            this.dgv.PrintId = null;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.ShowCellToolTips = false;
            this.dgv.Size = new System.Drawing.Size(850, 240);
            this.dgv.TabIndex = 0;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colCheck
            // 
            this.colCheck.HeaderText = "启用";
            this.colCheck.MinimumWidth = 30;
            this.colCheck.Name = "colCheck";
            // 
            // colName
            // 
            this.colName.HeaderText = "规则名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 250;
            // 
            // colMsg
            // 
            this.colMsg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMsg.HeaderText = "专家提示";
            this.colMsg.Name = "colMsg";
            this.colMsg.ReadOnly = true;
            this.colMsg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SpecialistHintSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgv);
            this.Name = "SpecialistHintSetup";
            this.Size = new System.Drawing.Size(1037, 853);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.groupBoxFlagRule.ResumeLayout(false);
            this.groupBoxFlagRule.PerformLayout();
            this.groupBoxParamRule.ResumeLayout(false);
            this.groupBoxParamRule.PerformLayout();
            this.gboxExclude.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.gboxInclude.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.mrPanel1.ResumeLayout(false);
            this.mrPanel1.PerformLayout();
            this.mrTableLayoutPanel2.ResumeLayout(false);
            this.mrTableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quavito.Hematology.PublicControls.MRButton btnDel;
        private Quavito.Hematology.PublicControls.MRButton btnAdd;
        /// <summary>
        /// Grid row i shows curList[i]. Only the check column accepts user edits, and only when the
        /// grid is not read-only.
        /// </summary>
        protected SetupDataGridView dgv;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel1;
        /// <summary>
        /// Mirrors the grid's check column in both directions, through ChkUsed_CheckedChanged and
        /// Dgv_CellValueChanged.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRCheckBox chkUsed;
        private Quavito.Hematology.PublicControls.MRLabel lblName;
        /// <summary>
        /// The designer limits rule names to 32 characters, and the constructor does not change
        /// that limit.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTextBox txtName;
        private System.Windows.Forms.GroupBox gboxInclude;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutPanel2;
        private Quavito.Hematology.PublicControls.MRLabel lblSex;
        private Quavito.Hematology.PublicControls.MRLabel lblDiagnosis;
        private Quavito.Hematology.PublicControls.MRLabel lblRemark;
        private Quavito.Hematology.PublicControls.MRLabel labelDep;
        private Quavito.Hematology.PublicControls.MRLabel lblIncludeSampleType;
        private Quavito.Hematology.PublicControls.MRLabel lblIncludeArea;
        private Quavito.Hematology.PublicControls.MRLabel lblIncludePatientType;
        private Quavito.Hematology.PublicControls.MRLabel lblAge;
        private System.Windows.Forms.GroupBox gboxExclude;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutPanel3;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludeDiagnosis;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludeRemark;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludePatientType;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludeArea;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludeSampleType;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludeDep;
        private Quavito.Hematology.PublicControls.MRButton btnExcludeDep;
        private Quavito.Hematology.PublicControls.MRButton btnExcludeDiagnosis;
        private System.Windows.Forms.GroupBox groupBoxParamRule;
        private Quavito.Hematology.PublicControls.MRButton btnParamRuleSet;
        /// <summary>
        /// Read-only in the designer. It holds the view form of the parameter expression and
        /// changes only through the parameter dialog.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTextBox textBoxParamRule;
        private System.Windows.Forms.GroupBox groupBoxFlagRule;
        /// <summary>
        /// A drop-down list with the items blank, OR and AND. LogicalRelationValid requires a value
        /// when both expressions are filled.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxLogicalReleation1;
        private Quavito.Hematology.PublicControls.MRLabel lblRuleReleation1;
        private Quavito.Hematology.PublicControls.MRButton btnFlagRuleSet;
        /// <summary>
        /// Read-only like the parameter box. It changes only through the flag dialog.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRTextBox textBoxFlagRule;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcluceSampleType;
        private Quavito.Hematology.PublicControls.MRTextBox txtExcludeDiagnosis;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludePatienType;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludeArea;
        private Quavito.Hematology.PublicControls.MRTextBox advExcludeRemark;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludeDep;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxSex;
        /// <summary>
        /// Holds the include age range. It has its own validation, edit lock and clear methods.
        /// </summary>
        private AgeControl ageControl;
        /// <summary>
        /// Holds the included departments as one space-separated string.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeDep;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludePatientType;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeSampleType;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeArea;
        private Quavito.Hematology.PublicControls.MRTextBox advIncludeRemark;
        private Quavito.Hematology.PublicControls.MRTextBox advIncludeDiagnose;
        private Quavito.Hematology.PublicControls.MRLabel lblMsg;
        private Quavito.Hematology.PublicControls.MRTextBox txtMsg;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel2;
        /// <summary>
        /// The only grid column not marked read-only. Its edits reach the model through
        /// Dgv_CellValueChanged.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMsg;
        /// <summary>
        /// Hidden in read-only mode, while the export button below stays visible.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRButton btnImport;
        private Quavito.Hematology.PublicControls.MRButton btnExport;
    }
}
