/*
 * Manages how the patient information panel is edited. It switches fields between read-only and
 * editable, hooks the shared edit notification, fills shortcut lists, and runs the remark and
 * diagnosis dialogs. It also looks up a patient by chart number when Enter is pressed and applies
 * the current reference group's limits to the sample's tests. Most methods read the outer
 * ViewModel and its inner ViewModel sample model. Dialog edits only go ahead after TryBeginEdit or
 * TryRemarkDetailBeginEdit has put the view model into edit state. Fields filled from a patient
 * lookup are tinted with patientInfoFieldsBackColor, and OnPatientFieldEnter clears that tint one
 * field at a time as each gets focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using UserRole = Quavito.Hematology.CommonTypes.UserRole;
    public partial class PatientInfoPanel : SampleDetailPanelBase
    {
        /// <summary>
        /// Builds one display remark per report type of the current sample, with the prefix turned
        /// on, so the result can be joined into the remark box. It returns an empty dictionary when
        /// there is no view model or sample model, and also when the sample has no report list.
        /// </summary>
        private Dictionary<ReportType, string> GetRemarks()
        {
            SampleModelDto sm = (null == ViewModel) ? null : ViewModel.ViewModel;
            if (null == sm)
                return new Dictionary<ReportType, string>();

            var reportTypes = (ViewModel.ViewModel.Reports == null) ? new List<ReportType>() : ViewModel.ViewModel.Reports.Select(r => r.Type).ToList();

            var remarks = new Dictionary<ReportType, string>();

            // The indexer assignment means a report type listed twice yields one entry, holding
            // the later value.
            foreach (var type in reportTypes)
            {
                remarks[type] = UIHelper.GetShowRemark(type, ViewModel.ViewModel, ViewModel.GetRemark(type), needPrefix: true);
            }

            return remarks;
        }

        /// <summary>
        /// 修改病人信息界面状态和所有子控件状态
        /// </summary>
        /// <param name="isEdit"></param>
        protected override void SetEditState(bool isEdit)
        {
            // Some fields ignore isEdit. The sample date, sample time and send time pickers are
            // disabled, and the sample ID, reference group, serial number, tester, auditor, tube
            // position, remark and animal type boxes are read-only in both modes.
            bool isReadOnly = !isEdit;

            dtpSampleDate.Enabled = false; // 采样日期控件一直不可编辑，只能通过双击编辑
            tbSampleID.ReadOnly = true; //样本号只读

            cmbPatientType.ReadOnly = isReadOnly;
            tbChartNo.ReadOnly = isReadOnly;
            tbPatientName.ReadOnly = isReadOnly;
            tbLastName.ReadOnly = isReadOnly;
            cmbGender.ReadOnly = isReadOnly;
            // The birthday picker is toggled through Enabled rather than ReadOnly, so in view mode
            // it is greyed out instead of just locked.
            dtpBirthday.Enabled = isEdit;
            tbAge.ReadOnly = isReadOnly;
            cmbAgeUnit.ReadOnly = isReadOnly;
            cmbRefgroup.ReadOnly = true;  //参考组不可编辑
            cmbChargeType.ReadOnly = isReadOnly;
            cmbIncludeDep.ReadOnly = isReadOnly;
            cmbPatientArea.ReadOnly = isReadOnly;
            tbBedNo.ReadOnly = isReadOnly;

            cmbSpecimenType.ReadOnly = isReadOnly;
            dtpSampleTime.Enabled = false; // 采样时间控件一直不可编辑，只能通过双击编辑
            dtpSendTime.Enabled = false;
            cmbSender.ReadOnly = isReadOnly;
            txtSerialNumber.ReadOnly = true; //样本编号一直不可编辑
            tbTester.ReadOnly = true;  //检测医师不可编辑，显示当前用户
            tbAuditer.ReadOnly = true; //审核医师不可编辑，显示当前用户
            tbDiagnosis.ReadOnly = isReadOnly;
            tbTubPos.ReadOnly = true;

            // The remark box stays read-only even in edit mode; its text changes only through the
            // remark detail dialog in OnRemarkDetailClick.
            tbRemark.ReadOnly = true;
            tbOwnerName.ReadOnly = isReadOnly;
            tbAnimalType.ReadOnly = true;
        }

        /// <summary>
        /// Subscribes the shared OnControlContentEditing handler to the same sixteen fields that
        /// SetEditState makes editable. Each call adds one more subscription per control, so
        /// calling it twice would raise the handler twice for every edit.
        /// </summary>
        private void SetControlContentEditingEvent()
        {
            cmbPatientType.ControlContentEditing += OnControlContentEditing;
            tbChartNo.ControlContentEditing += OnControlContentEditing;
            tbPatientName.ControlContentEditing += OnControlContentEditing;
            tbLastName.ControlContentEditing += OnControlContentEditing;
            cmbGender.ControlContentEditing += OnControlContentEditing;
            dtpBirthday.ControlContentEditing += OnControlContentEditing;
            tbAge.ControlContentEditing += OnControlContentEditing;
            cmbAgeUnit.ControlContentEditing += OnControlContentEditing;
            cmbChargeType.ControlContentEditing += OnControlContentEditing;
            cmbIncludeDep.ControlContentEditing += OnControlContentEditing;
            cmbPatientArea.ControlContentEditing += OnControlContentEditing;
            tbBedNo.ControlContentEditing += OnControlContentEditing;

            cmbSpecimenType.ControlContentEditing += OnControlContentEditing;
            cmbSender.ControlContentEditing += OnControlContentEditing;
            tbDiagnosis.ControlContentEditing += OnControlContentEditing;
            tbOwnerName.ControlContentEditing += OnControlContentEditing;
        }

        /// <summary>
        /// Hides the last-name label and box, then widens the first-name box across three columns
        /// of mrTableLayoutPanel2 so that row has no empty gap. The last-name box is still filled
        /// by SetPatientInfoByPatientID even though it is hidden.
        /// </summary>
        private void SetPatientItemVisible()
        {
            lbLastName.Visible = false;
            tbLastName.Visible = false;
            mrTableLayoutPanel2.SetColumnSpan(tbPatientName, 3);
        }

        /// <summary>
        /// 设置lis日志按钮可见性
        /// </summary>
        private void SetLisLogVisible()
        {
            UserInfo userInfo = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
            // The LIS log button shows only for a logged-in user whose role is Service or Develop.
            // With no logged-in user it stays hidden.
            btnLisLog.Visible = (null != userInfo) && ((userInfo.Role == UserRole.Service) || (userInfo.Role == UserRole.Develop));
        }

        /// <summary>
        /// 添加试剂数据
        /// </summary>
        /// <param name="reagents">试剂集合</param>
        /// <param name="type">试剂类型名称</param>
        private void AddReagents(IList<ReagentObject> reagents, string type)
        {
            // The list must not be null. Unlike AddLJQCRetrospects, there is no guard here.
            foreach (var reagent in reagents)
            {
                // The values are passed by position, so their order must match the column order of
                // dgv: type, reagent name, batch, valid date, open date, invalid date, valid days,
                // operator, volume. A null date shows as an empty cell through GetDisplayStr.
                dgv.Rows.Add(type,
                    UIHelper.GetReagentName(reagent.ReagentType),
                    reagent.Batchno,
                    GetDisplayStr(reagent.Validdate),                    
                    GetDisplayStr(reagent.Opendate),
                    GetDisplayStr(reagent.Invaliddate),
                    reagent.Validdays,
                    reagent.Operator,
                    UIHelper.GetReagentVolume(reagent)
                );
            }
        }

        /// <summary>
        /// 添加内控回顾数据
        /// </summary>
        /// <param name="ljQCRetrospects">内控批号集合，可为空</param>
        /// <param name="type">内控类型名称</param>
        /// <param name="isBlood">true: 表示血液模式质控物来源，false：表示血浆模式</param> 
        private void AddLJQCRetrospects(IList<LJQCRetrospect> ljQCRetrospects, string type, bool isBlood = true)
        {
            // A null or empty list adds no rows.
            if (null == ljQCRetrospects || ljQCRetrospects.Count == 0)
            {
                return;
            }

            // OrderBy is a stable sort, so rows with equal batch numbers keep the order they had
            // in the input list.
            var rs = ljQCRetrospects.OrderBy(p => p.BatchNo); //测试批号大的在后加入
            foreach (var item in rs)
            {
                // The mode cell joins sample, blood and analyze mode with hyphens, for example
                // "A-B-C". The source cell is left empty in plasma mode (isBlood false), and a
                // missing count date gives an empty cell.
                dgvQC.Rows.Add(type, item.BatchNo, item.LotNo, UIHelper.GetCountChannelName((CountChannelType)item.CountChannel),
                    QCHelper.GetLevelStr(item.Level),
                    GetDisplayStr(item.ValidDate),
                    isBlood ? UIHelper.GetQCMaterialSourceStr((QCMaterialSource)item.Source) : string.Empty,
                    UIHelper.GetSampleModeString(item.SampleMode) + "-" + UIHelper.GetBloodModeString((BloodMode)item.BloodMode) + "-" + UIHelper.GetAnalyzeModeString(item.AnalyzeMode),
                    (!item.CountDate.HasValue ? string.Empty : item.CountDate.Value.ToString()),
                    item.Operator);
            }
        }

        /// <summary>
        /// Returns the date in the current culture's short date form, or an empty string for null.
        /// The time of day is dropped.
        /// </summary>
        private string GetDisplayStr(DateTime? date)
        {
            string temp = string.Empty;
            if (date != null)
            {
                temp = date.Value.ToShortDateString();
            }
            return temp;
        }

        /// <summary>
        /// Binds each configured shortcut table to its control; a field with no entry in
        /// ShortcutCfg leaves its control untouched. Any exception is logged and swallowed unless
        /// it is critical. A failure partway through therefore leaves the later controls unfilled.
        /// </summary>
        private void FillShortcuts()
        {
            try
            {
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Department)) //科室rfn
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Department];
                    UIHelper.SetMRControlShortcutData(cmbIncludeDep, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientType))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientType];
                    UIHelper.SetMRControlShortcutData(cmbPatientType, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientArea))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientArea];
                    UIHelper.SetMRControlShortcutData(cmbPatientArea, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }
                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.SpecimenType))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.SpecimenType];
                    UIHelper.SetMRControlShortcutData(cmbSpecimenType, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.ChargeType))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.ChargeType];
                    UIHelper.SetMRControlShortcutData(cmbChargeType, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Sender))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Sender];
                    UIHelper.SetMRControlShortcutData(cmbSender, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Gender))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Gender];
                    UIHelper.SetMRControlShortcutData(cmbGender, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);

                    // Gender (and the age unit below) are first bound like the other fields, then
                    // their item lists are cleared and refilled from GetShortcutFieldContents. The
                    // drop-down shows those strings rather than the bound table rows.
                    cmbGender.Items.Clear();
                    List<string> list = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.Gender, true);
                    list.ForEach(p => cmbGender.Items.Add(p));
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.BedNo))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.BedNo];
                    UIHelper.SetMRControlShortcutData(tbBedNo, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Diagnosis))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Diagnosis];
                    UIHelper.SetMRControlShortcutData(tbDiagnosis, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                }

                if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.AgeUnit))
                {
                    DataTable dt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.AgeUnit];
                    UIHelper.SetMRControlShortcutData(cmbAgeUnit, dt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);

                    cmbAgeUnit.Items.Clear();
                    List<string> list = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.AgeUnit, true);
                    // The day unit is removed from the age unit list. Because
                    // OnCmbAgeUnitValidating accepts only listed items, the day unit text cannot
                    // pass validation once entered.
                    var filterList = list.Where(p => { return p != DataDictionary.GetAgeTypeStr(AgeType.Day); }).ToList();
                    filterList.ForEach(p => cmbAgeUnit.Items.Add(p));
                }
            }
            catch (Exception ex)
            {
                // Exceptions that are not critical are only logged, so the panel keeps running
                // with whatever shortcut data was set before the failure.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                //重新抛出非可继续执行异常
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Rejects any age unit text that is not an exact entry in the item list, and shows a tip.
        /// Setting e.Cancel keeps focus in the combo box. Empty text is rejected too, unless the
        /// list holds an empty item.
        /// </summary>
        private void OnCmbAgeUnitValidating(Object sender, CancelEventArgs e)
        {
            string str = cmbAgeUnit.Text;
            if (!cmbAgeUnit.Items.Contains(str))
            {
                MRMsgTipsHelp.Instance.ShowTips(cmbAgeUnit, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                e.Cancel = true;
            }
        }

        private void OnRemarkDetailClick(object sender, EventArgs e)
        {
            if (null == ViewModel)
            {
                return;
            }

            var reportTypes = (ViewModel.ViewModel.Reports == null) ? new List<ReportType>() : ViewModel.ViewModel.Reports.Select(r => r.Type).ToList();

            // A sample without reports has nothing to edit, so the dialog is not opened.
            if (reportTypes.Count <= 0)
            {
                return;
            }

            //进入备注详细编辑状态
            if (!TryRemarkDetailBeginEdit())
            {
                return;
            }

            // Only report types that both belong to the sample and were accepted by BeginEdit are
            // passed as editable. If none were accepted, no dialog opens, although the edit state
            // begun above remains.
            var actualReportTypes = ViewModel.BeginEditOKReportTypes.Intersect(reportTypes).ToList(); //注意有些可能不能编辑
            if (actualReportTypes.Count <= 0)
            {
                return;
            }

            using (var form = new EditRemarkForm(actualReportTypes))
            {
                // Remarks for every report type are preloaded, including those that are not
                // editable, so the dialog can show all of them.
                foreach (var type in reportTypes)
                {
                    form.RemarksData[type] = ViewModel.GetRemark(type);
                }

                // On OK, every entry the dialog returns is written back to ReportRemarks, and the
                // remark box is rebuilt from all of them. On cancel the view model and the remark
                // box are left unchanged.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    var remarks = new Dictionary<ReportType, string>();

                    //修改Remark
                    foreach (var item in form.RemarksData)
                    {
                        ViewModel.ReportRemarks[item.Key] = item.Value;
                        remarks[item.Key] = UIHelper.GetShowRemark(item.Key, ViewModel.ViewModel, item.Value, needPrefix: true);
                    }

                    tbRemark.Text = UIHelper.JoinRemarksWithTitle(remarks);                    
                }
            }            
        }

        /// <summary>
        /// 病人信息诊断详细按钮点击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnDiagnosisDetailClick(object sender, EventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            //进入诊断详细编辑状态
            if (!TryBeginEdit())
            {
                return;
            }

            // The dialog starts with the sample's current diagnosis. Only OK copies the edited
            // text into the patient info and the diagnosis box.
            using (EditDiagnosisForm diagonosisForm = new EditDiagnosisForm())
            {
                diagonosisForm.DiagnosisInfo = ViewModel.ViewModel.PatientInfo.Diagnosis;
                if (DialogResult.OK == diagonosisForm.ShowDialog(this))
                {
                    //修改界面
                    ViewModel.ViewModel.PatientInfo.Diagnosis = diagonosisForm.DiagnosisInfo;
                    tbDiagnosis.Text = ViewModel.ViewModel.PatientInfo.Diagnosis;
                }
            }
        }

        /// <summary>
        /// 备注详细进入编辑状态
        /// </summary>
        /// <returns>true：表示进入编辑状态OK，false：表示进入编辑状态异常</returns>
        private bool TryRemarkDetailBeginEdit()
        {
            if (null == ViewModel)
            {
                return false;
            }

            // If the view model is already editing, it returns true without calling BeginEdit
            // again. Otherwise the result of BeginEdit over Reports decides.
            if (!ViewModel.IsEditing) //如果是 IsEditing， 就是说编辑了其他的报告组
            {
                if (!ViewModel.BeginEdit(Reports))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 进入病人信息编辑状态
        /// </summary>
        /// <returns></returns>
        private bool TryBeginEdit()
        {
            // The result always comes from IsPatientInfoBeginEditOK. The return value of BeginEdit
            // is not checked. It returns false when either view model level is null.
            bool isOK = false;
            if (ViewModel != null && ViewModel.ViewModel != null)
            {
                bool isEditingAgain = false;

                if (!ViewModel.IsEditing)
                {
                    ViewModel.BeginEdit(Reports, true); //注：不太可能编辑不成功
                    isEditingAgain = true;
                }

                // HandlePatientInfoEditStatus runs only when edit mode was already active before
                // this call, not right after BeginEdit started it.
                if (!isEditingAgain)
                {
                    ViewModel.HandlePatientInfoEditStatus();
                }
                isOK = ViewModel.IsPatientInfoBeginEditOK;
            }
            return isOK;
        }

        /// <summary>
        /// 返回源里面的管位
        /// 有可能所有管子信息和sourceinfo管子源信息不一致
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private string GetAllTubePosStr(SampleModelDto model)
        {
            // Joins the display text of every tube position, with the IDS_COMMA resource between
            // them. Empty strings are skipped, so for positions giving "X", "" and "Y" the result
            // is X, separator, Y, with no doubled separator. It returns empty for a null model or
            // a null position list.
            if (null == model || null == model.AllTubePosition)
            {
                return string.Empty;
            }
            string temp = string.Empty;

            string str;
            foreach (var tubePosition in model.AllTubePosition)
            {
                str = UIHelper.GetTubePosString(tubePosition);
                if (!string.IsNullOrEmpty(str))
                {
                    if (!string.IsNullOrEmpty(temp))
                    {
                        temp += ResManager.GetStrOrId("IDS_COMMA");
                    }
                    temp += str;
                }
            }
            return temp;
        }

        /// <summary>
        /// 输入控件内容回车时处理
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">参数</param>
        private void OnContentKeyDown(object sender, KeyEventArgs e)
        {
            // Turns Enter into a simulated Tab so focus moves to the next field. Other keys pass
            // through unchanged.
            if (Keys.Return == e.KeyCode)
            {
                SendKeys.Send("{TAB}");
            }
        }

        private void OnTabCharNoKeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return != e.KeyCode)
                return;

            // The lookup runs only when the trimmed chart number differs from the last one looked
            // up. Pressing Enter again on the same number therefore does not refetch and overwrite
            // fields the user has since edited. An empty number is recorded too, but
            // SetPatientInfoByPatientID ignores it.
            string curPatientID = tbChartNo.Text.Trim();
            if (curPatientID != lastPatientIDFromUI)
            {
                lastPatientIDFromUI = curPatientID;//当输入的病例号和上次查找的不一样时进行查询
                SetPatientInfoByPatientID(curPatientID);
            }

            SendKeys.Send("{TAB}");
        }

        /// <summary>
        /// 输入区域焦点背景色处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPatientFieldEnter(object sender, EventArgs e)
        {
            // Clears the lookup highlight one field at a time as the user enters it. A control
            // with any other background color is left alone.
            Control control = sender as Control;
            if (control != null && control.BackColor == this.patientInfoFieldsBackColor)
            {
                control.BackColor = this.normalBackColor;
            }
        }

        /// <summary>
        /// 返回不包含秒的时间
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private DateTime GetNoSecondTime(DateTime src)
        {
            // Drops both seconds and milliseconds; for example 10:15:42.500 becomes 10:15:00.000.
            // The new value's Kind is Unspecified, whatever the source Kind was.
            return new DateTime(src.Year, src.Month, src.Day, src.Hour, src.Minute, 0);
        }

        private void SetCurrentRefGroup(PatientInfo patientInfo)
        {
            // When the service finds no reference group for the patient, nothing changes, and
            // IsRefGroupChanged is not set.
            RefGroupInfo currentRefGroupInfo = ClientServiceOP.Instance.RefRangeManagerService.GetCurrentRefGroup(patientInfo);
            if (null != currentRefGroupInfo)
            {
                bool isConvertSuccess = true;
                Dictionary<ParamObject, ParamObject> currentParamRefDic = new Dictionary<ParamObject, ParamObject>();

                SampleModelDto sampleModel = (null == ViewModel) ? null : ViewModel.ViewModel;
                // The limits are collected for the tests of the reports targeted by the reference
                // group operation. With no sample model the loop gets an empty array.
                TestModel[] testModels = (null == sampleModel) ? new TestModel[] { } : sampleModel.GetReportTests(SimpleReportOperateTarget.Refgroup.Reports);

                foreach (TestModel testModel in testModels)
                {
                    if (testModel.Parameters != null)
                    {
                        List<RefLimit> refLimitInfos = currentRefGroupInfo.RefLimitInfos.ToList();
                        foreach (ParamModel param in testModel.Parameters)
                        {
                            // A parameter with no limit of the same name gets no entry in the map,
                            // so UpdateTestsRefLimit keeps its old limits.
                            RefLimit refLimit = refLimitInfos.FirstOrDefault(p => p.ParamName == param.Name);
                            if (null != refLimit)
                            {
                                ParamObject newParam = new ParamObject();
                                newParam.Name = param.Name;
                                string rftUnit = refLimit.Unit;
                                // When the units match, the limits are copied as they are.
                                // Otherwise both are converted into the parameter's unit.
                                if (param.Unit == rftUnit)
                                {
                                    newParam.High = refLimit.HighLimit;
                                    newParam.Low = refLimit.LowLimit;
                                }
                                else
                                {
                                    object high = UnitConvertor.UnitConvert(param.Name, rftUnit, param.Unit, refLimit.HighLimit, null);
                                    object low = UnitConvertor.UnitConvert(param.Name, rftUnit, param.Unit, refLimit.LowLimit, null);

                                    if ((null != high) && (null != low))
                                    {
                                        newParam.High = (Double)(high);
                                        newParam.Low = (Double)(low);
                                    }
                                    else
                                    {
                                        // A failed conversion ends only this test's parameter
                                        // loop. The outer loop keeps going, but the flag stays
                                        // false, so none of the collected limits are applied.
                                        isConvertSuccess = false;
                                        break;
                                    }
                                }

                                currentParamRefDic[param] = newParam;
                            }
                        }
                    }
                }

                //只有全部参数成功转换之后才保存参考区间
                if (isConvertSuccess)
                {
                    // The group name, the stored reference group and the test limits are only
                    // updated when every conversion succeeded, so a partial change is never
                    // applied.
                    cmbRefgroup.Text = UIHelper.GetRefGroupTypeStr(currentRefGroupInfo.RefGrpBasic.RefGroupName);
                    ViewModel.ViewModel.SampleInfo.RefGroup = cmbRefgroup.Text;

                    UpdateTestsRefLimit(currentParamRefDic);
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("PatientInfoPanel.SetCurrentRefGroup:fail, patientInfo is {0}, refgroupinfo is {1}, isConvertSuccess is {2}.",
                        patientInfo, currentRefGroupInfo, isConvertSuccess);
                }

                // The changed flag is set whenever a group was found, even when the conversion
                // failed and nothing was applied.
                ViewModel.IsRefGroupChanged = true;
            }
        }

        /// <summary>
        /// 新的参考区间值
        /// </summary>
        /// <param name="newRefLimitDic"></param>
        private void UpdateTestsRefLimit(Dictionary<ParamObject, ParamObject> newRefLimitDic)
        {
            // Overwrites High and Low on each parameter that has an entry in the map. Lookups
            // depend on the key equality of the parameter objects returned by GetReportTests.
            if (null == newRefLimitDic)
                return;

            SampleModelDto sampleModel = (null == ViewModel) ? null : ViewModel.ViewModel;
            TestModel[] testModels = (null == sampleModel) ? null : sampleModel.GetReportTests(SimpleReportOperateTarget.Refgroup.Reports); //修改所有Tests参考区间
            if (null == testModels)
            {
                return;
            }

            foreach (TestModel testModel in testModels)
            {
                if (testModel.Parameters != null)
                {
                    foreach (ParamModel param in testModel.Parameters)
                    {
                        if (newRefLimitDic.ContainsKey(param))
                        {
                            param.High = newRefLimitDic[param].High;
                            param.Low = newRefLimitDic[param].Low;
                        }
                    }
                }
            }
        }

        private void SetPatientInfoByPatientID(string patientID)
        {
            // Fills the patient fields from the latest stored record for the chart number. An
            // empty number or no record leaves every field as it was.
            if (string.IsNullOrEmpty(patientID))
                return;

            PatientInfo patientInfo = ClientServiceOP.Instance.SampleManagerService.GetLatestPatientInfoByPatientID(patientID);

            if (null != patientInfo)
            {
                tbPatientName.Text = patientInfo.PatientName; //名
                tbLastName.Text = patientInfo.PatientLastName; //姓
                // A stored gender that is not in the gender list clears the combo box instead of
                // showing free text.
                cmbGender.Text = (cmbGender.Items.Contains(patientInfo.Gender) ? patientInfo.Gender : string.Empty); //性别
                // A missing birthday sets the picker to DateTime.MinValue before
                // RefreshBirthRelatedControl runs.
                dtpBirthday.Value = (patientInfo.Birthday == null) ? DateTime.MinValue : patientInfo.Birthday.Value.Date; //生日
                RefreshBirthRelatedControl();

                if (patientInfo.Birthday == null)
                {
                    // Age is floored before formatting with F0 so it is truncated, not rounded;
                    // for example 3.7 gives "3" rather than "4".
                    tbAge.Text = (patientInfo.Age == null) ? string.Empty : (Math.Floor((double)patientInfo.Age).ToString("F0", CultureInfo.CurrentCulture)); //年龄--反显提取的年龄
                    cmbAgeUnit.Text = DataDictionary.GetAgeTypeStr((AgeType)patientInfo.AgeType);//年龄单位--反显提取的年龄单位
                }
                else
                {
                    double? age;//计算得到的病例号对应的年龄，用于显示
                    AgeType ageUnit;//计算病例号年龄得到的单位

                    // With a birthday, age and unit are calculated up to the sample's creation
                    // date rather than today, so they match the time of sampling.
                    AgeOpt.CalculateAge(patientInfo.Birthday, ViewModel.ViewModel.SampleInfo.CreateTime.Date, out age, out ageUnit); //得到年龄数据(年龄和单位)

                    tbAge.Text = (age == null) ? string.Empty : Math.Floor((double)age).ToString("F0", CultureInfo.CurrentCulture);//年龄
                    cmbAgeUnit.Text = DataDictionary.GetAgeTypeStr(ageUnit); //年龄单位
                }
                cmbPatientType.Text = patientInfo.PatientType;  //病人类型--反显病人类型
                cmbChargeType.Text = patientInfo.ChargeType;  //费用结余--反显送检类型
                cmbIncludeDep.Text = patientInfo.Department;//科室--反显病人科室
                tbBedNo.Text = patientInfo.BedNo;//床号--反显病人床位
                cmbPatientArea.Text = patientInfo.PatientArea; //病人区域

                tbOwnerName.Text = patientInfo.OwnerName; //物种所有者

                // The tint marks the fields that came from the lookup. The chart number and
                // birthday picker are filled or typed but not tinted.
                SetPatientInfoBackColor(this.patientInfoFieldsBackColor); //按病历系统中的病人信息显示字段的显示颜色，便于查看
            }
        }

        private void SetPatientInfoBackColor(Color color)
        {
            // These eleven controls are the ones OnPatientFieldEnter resets. Passing
            // patientInfoFieldsBackColor marks them, and any other color clears the mark for all
            // at once.
            tbPatientName.BackColor = color; //名
            tbLastName.BackColor = color; //姓
            cmbGender.BackColor = color; //性别
            tbAge.BackColor = color; //年龄
            cmbAgeUnit.BackColor = color; //年龄单位
            cmbPatientType.BackColor = color;  //病人类型--反显病人类型
            cmbChargeType.BackColor = color;  //费用结余--反显送检类型
            cmbIncludeDep.BackColor = color;//科室--反显病人科室
            tbBedNo.BackColor = color;//床号--反显病人床位
            cmbPatientArea.BackColor = color; //病人区域

            tbOwnerName.BackColor = color; //物种所有者
        }
    }
}
