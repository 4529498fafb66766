/*
 * Provides shared behaviour for consistency panels that derive from this class. It styles toolbar
 * menu items, fills a group combo box and date pickers from the shared ConsistencyResultViewModel
 * state, and converts a computed result into the current unit. It also runs delete and CSV export
 * jobs: each first confirms or asks for options on the UI thread. A BackgroundWorker then polls
 * the ConsistencyManagementService behind a progress form, and any failure is reported when the
 * worker completes. Two instance flags stop a second delete or export from starting until the
 * running one has completed.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.Logger;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// 质控界面基类
    /// </summary>
    public class ConsistencyPanelBase : ModulePanel
    {
        /// <summary>
        /// 质控菜单类型
        /// </summary>
        public enum ConsistencyMenuType
        {
            /// <summary>
            /// 修改
            /// </summary>
            Edit,
            /// <summary>
            /// 删除
            /// </summary>
            Delete,
            /// <summary>
            /// 打印
            /// </summary>
            Print,
            /// <summary>
            /// 打印预览
            /// </summary>
            Preview,
            /// <summary>
            /// 导出
            /// </summary>
            Export,
            /// <summary>
            /// 复制
            /// </summary>
            Copy,
            /// <summary>
            /// 添加新质控组
            /// </summary>
            AddNewGroup,
            /// <summary>
            /// 保存
            /// </summary>
            Save,
            /// <summary>
            /// 归档
            /// </summary>
            Archive,
            /// <summary>
            /// 详情
            /// </summary>
            SampleDetail
        }

        /// <summary>
        /// Created once when the type is initialized and shared by every instance; InitMenuStyle
        /// assigns this same Font object to each menu item it styles.
        /// </summary>
        private static Font menuFont = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
        /// <summary>
        /// Set right after the delete worker starts and cleared in its completion handler, so a
        /// HandleDeleteSample call in between is logged and ignored.
        /// </summary>
        private bool isDeletingSample = false;    // 正在删除样本，防止重复发送消息。
        /// <summary>
        /// Set right after the export worker starts and cleared in its completion handler, so a
        /// HandleExport call in between is logged and ignored.
        /// </summary>
        private bool isExporting = false;   // 正在导出，防止重复发送消息。

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsistencyPanelBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 获取菜单对象。
        /// </summary>
        /// <returns>菜单对象。</returns>
        public virtual List<CommandMenuItem> GetMenus()
        {
            // Returns an empty list here, so a panel that does not override this method gets no
            // menu items.
            return new List<CommandMenuItem>();
        }

        /// <summary>
        /// 初始化菜单样式。
        /// </summary>
        /// <param name="item">菜单。</param>
        /// <param name="menuType">菜单类型。</param>
        protected void InitMenuStyle(CommandMenuItem item, ConsistencyMenuType menuType)
        {
            // Common appearance applied to every item whatever its type: white text aligned to the
            // bottom and the image to the top, with a 58-pixel height leaving room for both.
            item.Font = menuFont;
            item.BackColor = Color.Transparent;
            item.CheckedForeColor = Color.White;
            item.ForeColor = Color.White;
            item.Padding = new Padding(0, 0, 0, 3);
            item.TextAlign = ContentAlignment.BottomCenter;
            item.UnCheckedForeColor = Color.White;
            item.ImageAlign = ContentAlignment.TopCenter;
            item.Height = 58;

            // Each known type sets a distinct control Name and the five state images the item
            // draws from project resources; any other value falls to default and keeps whatever
            // name and images the item already had.
            switch (menuType)
            {
                case ConsistencyMenuType.Edit:
                    item.Name = "lxmEdit";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Edit_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Edit_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Edit_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Edit_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Edit_Press;
                    break;

                case ConsistencyMenuType.Delete:
                    item.Name = "lxmDelete";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Delete_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Delete_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Delete_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Delete_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Delete_Press;
                    break;

                case ConsistencyMenuType.Print:
                    item.Name = "lxmPrint";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Print_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Print_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Print_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Print_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Print_Press;
                    break;

                case ConsistencyMenuType.Preview:
                    item.Name = "lxmPreview";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.PrintPreview_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.PrintPreview_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.PrintPreview_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.PrintPreview_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.PrintPreview_Press;
                    break;

                case ConsistencyMenuType.Export:
                    item.Name = "lxmExport";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Export_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Export_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Export_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Export_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Export_Press;
                    break;

                case ConsistencyMenuType.Copy:
                    item.Name = "lxmCopy";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Copy_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Copy_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Copy_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Copy_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Copy_Press;
                    break;

                case ConsistencyMenuType.AddNewGroup:
                    item.Name = "lxmAddNewGroup";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Ico_New_group_Avaliable;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Ico_New_group_float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Ico_New_group_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Ico_New_group_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Ico_New_group_press;
                    break;

                case ConsistencyMenuType.Save:
                    item.Name = "lxmSave";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Save_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Save_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Save_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Save_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Save_Press;
                    break;

                case ConsistencyMenuType.Archive:
                    item.Name = "lxmArchive";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Archive_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Archive_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Archive_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Archive_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Archive_Press;
                    break;

                case ConsistencyMenuType.SampleDetail:
                    item.Name = "lxmSampleDetail";
                    item.AvaiableImg = LabXpertDmuClient.Properties.Resources.Consistency_Detail_Available;
                    item.FloatImg = LabXpertDmuClient.Properties.Resources.Consistency_Detail_Float;
                    item.FocusImg = LabXpertDmuClient.Properties.Resources.Consistency_Detail_Focus;
                    item.InvalidImg = LabXpertDmuClient.Properties.Resources.Consistency_Detail_Invalid;
                    item.PressImg = LabXpertDmuClient.Properties.Resources.Consistency_Detail_Press;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 刷新质控组下拉框列表。
        /// </summary>
        /// <param name="comboBox">下拉框列表控件。</param>
        protected void RefreshGroupLoactionComboBox(MRComboBox comboBox)
        {
            // Clearing first means that when the service returns no groups, the combo box is left
            // empty rather than showing old entries.
            comboBox.Items.Clear();

            ConsistencyGroupLoaction[] locations = ClientServiceOP.Instance.ConsistencyManagementService.GetConsistencyGroups();
            if ((locations == null) || (locations.Length <= 0))
            {
                return;
            }

            // Items are added in the order the service returns them, so an index into locations is
            // also the matching combo box index, which the FindIndex below relies on.
            foreach (ConsistencyGroupLoaction location in locations)
            {
                // Each location is wrapped in a ConsistencyGroupLoactionItem before it is added,
                // rather than added as the raw object.
                comboBox.Items.Add(new ConsistencyGroupLoactionItem(location));
            }

            ConsistencyGroupLoaction loaction = ConsistencyResultViewModel.Instance.GetCurGroupLoation();
            // Matching by GroupIdentify finds the current group even when it is not the same
            // object as an array element; the result is -1 when there is no current group or it is
            // no longer in the list.
            int defaultIndex = (null == loaction) ? -1 : locations.ToList().FindIndex(p => p.GroupIdentify == loaction.GroupIdentify);
            // With no current group, or one that is missing from the list, the first group is
            // selected and the service is told to switch to it, so the selection and the service
            // state agree.
            if ((null == loaction) || (defaultIndex < 0))
            {
                comboBox.SelectedIndex = 0;

                // The fresh filter carries only the group location and the default date range.
                ConsistencyFilterCondition filterCondition = new ConsistencyFilterCondition();
                filterCondition.GroupInfo = new ConsistencyGroupInfo();
                filterCondition.GroupInfo.GroupLocation = locations[0];
                // Date drops the time of day: start is midnight thirty days before today and end
                // is midnight today, the same window SetDefaultDateRange uses.
                filterCondition.StartDate = DateTimeHelper.Now.AddDays(-30).Date;
                filterCondition.EndDate = DateTimeHelper.Now.Date;
                ClientServiceOP.Instance.ConsistencyManagementService.SwitchConsistencyGroup(filterCondition);
            }
            else
            {
                comboBox.SelectedIndex = defaultIndex;
            }
        }

        /// <summary>
        /// 刷新日期范围。
        /// </summary>
        /// <param name="dtpStart">起始日期控件。</param>
        /// <param name="dtpEnd">结束日期控件。</param>
        protected void RefreshDateRange(MRCustomDtp dtpStart, MRCustomDtp dtpEnd)
        {
            // Prefers the range stored with the current model, so the pickers show the last filter
            // applied; the default is used only when there is no model or it has no filter.
            ConsistencyModel curConsistencyModel = ConsistencyResultViewModel.Instance.Data;
            if ((null != curConsistencyModel) && (null != curConsistencyModel.FilterCondition))
            {
                dtpStart.Value = curConsistencyModel.FilterCondition.StartDate;
                dtpEnd.Value = curConsistencyModel.FilterCondition.EndDate;
                return;
            }

            this.SetDefaultDateRange(dtpStart, dtpEnd);
        }

        /// <summary>
        /// 设置为默认日期范围。
        /// </summary>
        /// <param name="dtpStart">起始日期控件。</param>
        /// <param name="dtpEnd">结束日期控件。</param>
        protected void SetDefaultDateRange(MRCustomDtp dtpStart, MRCustomDtp dtpEnd)
        {
            // Called on any day, this sets start to 00:00 thirty days earlier and end to 00:00 of
            // that same day.
            dtpStart.Value = DateTimeHelper.Now.AddDays(-30).Date;
            dtpEnd.Value = DateTimeHelper.Now.Date;
        }

        /// <summary>
        /// 处理删除质控样本。
        /// </summary>
        protected void HandleDeleteSample(List<string> sampleIds)
        {
            // Cheap checks run first and only log; the confirmation dialog appears only when there
            // are samples, a current group and no delete already running.
            if ((null == sampleIds) || (sampleIds.Count <= 0))
            {
                // Each early exit records its reason in the trace log and shows nothing to the
                // user.
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleDeleteSample:fail, sample is null.");
                return;
            }

            ConsistencyGroupLoaction loaction = ConsistencyResultViewModel.Instance.GetCurGroupLoation();
            if (null == loaction)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleDeleteSample:fail, loaction is null.");
                return;
            }

            if (this.isDeletingSample)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleDeleteSample:fail, isDeletingSample.");
                return;
            }

            // Any answer other than Yes, including closing the box, cancels before any work
            // starts.
            if (DialogResult.Yes != MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }

            // Written on the worker thread and read in the completion handler; it stays false if
            // the begin call is refused, so that case also shows the failure message.
            bool isSuccess = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object s, DoWorkEventArgs e) =>
                {
                    try
                    {
                        // Shown from the worker thread with this panel as owner; the finally block
                        // closes it on every exit path, including the early return and exceptions.
                        ProgressForm.ShowProgress(ResManager.GetString("IDS_DELETE"), this, 2000);
                        if (!ClientServiceOP.Instance.ConsistencyManagementService.BeginAsyncDeleteSample(loaction, sampleIds.ToArray()))
                        {
                            return;
                        }

                        // Polls every 100 ms, blocking only the background thread, until the
                        // service reports that the delete has finished.
                        while (!ClientServiceOP.Instance.ConsistencyManagementService.IsAsyncDeleteSample())
                        {
                            System.Threading.Thread.Sleep(100);
                        }

                        // The end call supplies the overall outcome, and is made only after
                        // polling reports completion.
                        isSuccess = ClientServiceOP.Instance.ConsistencyManagementService.EndAsyncDeleteSample();
                    }
                    finally
                    {
                        ProgressForm.CloseProgress(this);
                    }
                };
            // Runs after DoWork, on the UI thread when the worker was started from it, so the
            // message box and the flag reset happen there.
            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs ex) =>
            {
                if (!isSuccess)
                {
                    MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_FAIL"));
                }

                this.isDeletingSample = false;
            };

            worker.RunWorkerAsync();
            // Setting the flag after RunWorkerAsync still comes before the completion handler,
            // which, when started on the UI thread, cannot run until this method has returned.
            this.isDeletingSample = true;
        }

        /// <summary>
        /// 处理导出质控数据。
        /// </summary>
        protected void HandleExport()
        {
            if (this.isExporting)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleExport:fail, isExporting.");
                return;
            }

            ConsistencyGroupLoaction loaction = ConsistencyResultViewModel.Instance.GetCurGroupLoation();
            if (null == loaction)
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleExport:fail, loaction is null.");
                return;
            }

            // The group name is used only to build the suggested file name; the export request
            // itself carries just the date range.
            string groupName = loaction.GroupName;
            if (string.IsNullOrEmpty(groupName))
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleExport:fail, groupName is null.");
                return;
            }

            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MinValue;
            string path = string.Empty;
            bool isSuccess = false;
            // The dialog is pre-filled with the default thirty-day window; the chosen range is
            // read back only on OK, and cancelling returns before the save dialog is shown.
            using (SelectOptionForm optionForm = new SelectOptionForm(SelectOption.Choose, SelectType.Export))
            {
                start = optionForm.Start = DateTimeHelper.Now.AddDays(-30).Date;
                end = optionForm.End = DateTimeHelper.Now.Date;
                if (DialogResult.OK != optionForm.ShowDialog(this))
                {
                    return;
                }

                start = optionForm.Start;
                end = optionForm.End;
            }

            // Asked after the option dialog closes; an empty path means the save dialog was
            // cancelled.
            path = this.InquireExportPath(groupName);
            if (string.IsNullOrEmpty(path))
            {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyPanelBase.HandleExport:fail, path is null.");
                return;
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object s, DoWorkEventArgs e) =>
            {
                try
                {
                    // Same begin, poll every 100 ms and end sequence as delete; here the end call
                    // returns the export text, and success needs that text to be non-empty and
                    // written to path.
                    ProgressForm.ShowProgress(ResManager.GetString("IDS_MENU_EXPROT"), this, 2000);
                    if (!ClientServiceOP.Instance.ConsistencyManagementService.BeginAsyncExport(start, end))
                    {
                        return;
                    }

                    while (!ClientServiceOP.Instance.ConsistencyManagementService.IsAsyncExporCompleted())
                    {
                        System.Threading.Thread.Sleep(100);
                    }

                    string content = ClientServiceOP.Instance.ConsistencyManagementService.EndAsyncExport();
                    isSuccess = Export(path, content);
                }
                finally
                {
                    ProgressForm.CloseProgress(this);
                }
            };
            // A refused begin call, empty export text or a caught write error all end in the same
            // export-failure message.
            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs ex) =>
            {
                if (!isSuccess)
                {
                    MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"));
                }

                this.isExporting = false;
            };

            worker.RunWorkerAsync();
            this.isExporting = true;
        }

        /// <summary>
        /// 转换质控结果到当前单位。
        /// </summary>
        /// <param name="computeResult">质控结果。</param>
        /// <remarks>
        /// 浓度值与偏倚值分别处理，偏倚值仅在浓度类型时转换单位。
        /// </remarks>
        protected void ConvertConsistencyResultToCurrentUnit(ConsistencyParamComputeResult computeResult)
        {
            // A null result is ignored.
            if (null == computeResult)
            {
                return;
            }

            // No conversion happens when no current unit is set for the parameter or it equals the
            // stored unit; for example, stored unit X with current unit X returns here untouched.
            string desUnit = ParamUnitMannager.Instace.GetCurrentParamUnit(computeResult.ParamName);
            if ((null == desUnit) || (desUnit == computeResult.Unit))
            {
                return;
            }

            object curResultValue = null;
            object curResultLow = null;
            object curResultHight = null;
            object curOffsetValue = null; 
            object curOffsetResult = null; 

            // Chained with && so the first failure skips the remaining conversions, and nothing is
            // assigned unless all five succeed, which keeps the values from ending up in mixed
            // units.
            bool convertRes = ConvertConsistencyResult(computeResult.ParamName, computeResult.Unit, desUnit, computeResult.Result, out curResultValue);
            convertRes = convertRes && ConvertConsistencyResult(computeResult.ParamName, computeResult.Unit, desUnit, computeResult.Low, out curResultLow);
            convertRes = convertRes && ConvertConsistencyResult(computeResult.ParamName, computeResult.Unit, desUnit, computeResult.Upper, out curResultHight);
            // Offset value and deviation go through the offset converter, which changes them only
            // for absolute offsets.
            convertRes = convertRes && ConvertConsistencyOffsetResult(computeResult.DeviationType, computeResult.ParamName, computeResult.Unit, desUnit, computeResult.OffSetValue, out curOffsetValue);
            convertRes = convertRes && ConvertConsistencyOffsetResult(computeResult.DeviationType, computeResult.ParamName, computeResult.Unit, desUnit, computeResult.Deviation, out curOffsetResult);
            if (convertRes)
            {
                // Result keeps its object type, while the other four are read back with as
                // double?, which yields null for any value that is not a boxed double.
                computeResult.Result = curResultValue;
                computeResult.Low = curResultLow as double?;
                computeResult.Upper = curResultHight as double?;
                computeResult.OffSetValue = curOffsetValue as double?;
                computeResult.Deviation = curOffsetResult as double?;
                // Unit is changed together with the values, so after a successful conversion it
                // describes the numbers stored beside it.
                computeResult.Unit = desUnit;
            }
        }

        /// <summary>
        /// 转换质控浓度/面积结果。
        /// </summary>
        /// <param name="paramName">参数名。</param>
        /// <param name="srcUnit">原单位。</param>
        /// <param name="desUnit">目标单位。</param>
        /// <param name="result">转换前结果。</param>
        /// <param name="convertValue">转换后结果。</param>
        /// <returns>成功为真；失败为假。</returns>
        private bool ConvertConsistencyResult(string paramName, string srcUnit, string desUnit, object result, out object convertValue)
        {
            // A missing parameter name or unit counts as failure, which makes the caller keep all
            // original values.
            if (string.IsNullOrEmpty(paramName) || (null == srcUnit) || (null == desUnit))
            {
                convertValue = result;
                return false;
            }

            // Null and non-double values have nothing to convert and pass through unchanged as
            // success, so they never block conversion of the other fields.
            if (null == result)
            {
                convertValue = result;
                return true;
            }

            if (!(result is double))
            {
                convertValue = result;
                return true;
            }

            double doubleResult = (double)result;
            // Uses the shared unit conversion table; a null return means the conversion could not
            // be made and is reported as failure with the original value.
            object curResultValue = UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, paramName, doubleResult, srcUnit, desUnit, null);
            if (null == curResultValue)
            {
                convertValue = result;
                return false;
            }

            convertValue = curResultValue;
            return true;
        }

        /// <summary>
        /// 转换质控偏倚结果。
        /// </summary>
        /// <param name="offsetType">偏倚类型。</param>
        /// <param name="paramName">参数名。</param>
        /// <param name="srcUnit">原单位。</param>
        /// <param name="desUnit">目标单位。</param>
        /// <param name="result">转换前结果。</param>
        /// <param name="convertValue">转换后结果。</param>
        /// <returns>成功为真；失败为假。</returns>
        private bool ConvertConsistencyOffsetResult(OffsetType offsetType, string paramName, string srcUnit, string desUnit, object result, out object convertValue)
        {
            // An absolute offset is converted exactly like a result value; every other offset type
            // is returned unchanged and counts as success.
            if (OffsetType.AbsoluteVal == offsetType)
            {
                object curResult = null;
                bool convertRes = this.ConvertConsistencyResult(paramName, srcUnit, desUnit, result, out curResult);
                convertValue = curResult;
                return convertRes;
            }

            convertValue = result;
            return true;
        }

        /// <summary>
        /// 指定质控导出路径。
        /// </summary>
        /// <param name="groupName">质控组名。</param>
        /// <returns>路径。</returns>
        private string InquireExportPath(string groupName)
        {
            DateTime exportDateTime = DateTimeHelper.Now;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // Only CSV is offered; RestoreDirectory puts the process current directory back
                // after the dialog closes.
                saveFileDialog.Filter = "csv files (*.csv)|*.csv";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                // Suggested name is Consistency_ plus the group name plus an underscore and a
                // 14-digit timestamp; for group G1 it reads Consistency_G1_ followed by year,
                // month, day, hour, minute and second digits.
                saveFileDialog.FileName = "Consistency_" + groupName + exportDateTime.ToString("_yyyyMMddHHmmss");
                // Shown without an owner window; any result but OK returns an empty string, which
                // HandleExport treats as cancel.
                DialogResult result = saveFileDialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return string.Empty;
                }

                return saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// 导出质控数据。
        /// </summary>
        /// <param name="path">路径。</param>
        /// <param name="content">内容。</param>
        /// <returns>成功为真；失败为假。</returns>
        private static bool Export(string path, string content)
        {
            // These locals exist so the finally block can log how far the export got.
            bool hasContent = false;
            bool createRes = false;
            bool isSuccess = false;
            try
            {
                // Null or empty content is a failure and writes no file.
                hasContent = !string.IsNullOrEmpty(content);
                if (!hasContent)
                {
                    return false;
                }

                // The CreateFile result is kept only for the log; WriteAllText then writes the
                // whole text as UTF-16 (Encoding.Unicode), replacing any existing file content.
                createRes = FileSystemOperator.CreateFile(path, true);
                System.IO.File.WriteAllText(path, content, Encoding.Unicode);
                isSuccess = true;
                return true;
            }
            catch (ArgumentException ex)
            {
                // Each caught file-system exception is logged and turned into false; exceptions of
                // other types are not caught here.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.IO.IOException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (NotSupportedException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return false;
            }
            finally
            {
                // Because finally runs after every return, this logs the path and progress flags
                // on each unsuccessful exit, including the empty-content return.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ConsistencyPanelBase.Export:fail, path is {0}, hasContent is {1}, createRes is {2}.", path, hasContent, createRes);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">
        /// 如果应释放托管资源，为 true；否则为 false。
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called through Dispose(), then lets the
            // base class release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ConsistencyPanelBase";
            this.Size = new System.Drawing.Size(1397, 849);

            this.ResumeLayout(false);
        }

        // 需要设计器变量。
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
