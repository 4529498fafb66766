/*
 * Settings page for the WBC counter keys. It loads the user's counter configuration from the
 * server and shows which key layout is used, whether error tips are on, and which cell type each
 * key holds, then saves changes back. Stored maps hold cell ids: NumPadData and FuncData turn them
 * into localized names for wbcCalcControl, and ConvertToSaveData turns the names the control
 * reports back into ids. CanLeave uses IsDataChanged to offer saving or discarding, and clicking a
 * key opens a dialog for choosing its cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class MicroCheckSetup : ModulePanel
    {
        private UserWbcCounterConfigDTO model;
        private List<string> allCells;
        /// <summary>
        /// Maps cell ids to resource keys of their display names. It is used both ways: id to name
        /// when showing, and name to id when saving.
        /// </summary>
        private Dictionary<string, string> microCheckIdsMap = DictionaryServiceOP.MicroCheckIdsMap;
        /// <summary>
        /// Placeholder shown for a key with no cell; the key itself stores an empty string, never
        /// this text.
        /// </summary>
        private string emptyStr = ResManager.GetString("IDS_MICROCHECK_PARAM_EMPTY");
        
        public MicroCheckSetup()
        {
            InitializeComponent();

            this.model = ClientServiceOP.Instance.ServerConfigService.GetWbcCounterConfig();
            this.SetData();
        }

        #region Properties

        /// <summary>
        /// Built once on first use: the localized name of every known cell in map order, with the
        /// empty placeholder last. These are the choices offered by the cell dialog.
        /// </summary>
        private List<string> AllCells
        {
            get
            {
                if (this.allCells == null)
                {
                    this.allCells = new List<string>();
                    foreach (KeyValuePair<string, string> pair in this.microCheckIdsMap)
                    {
                        this.allCells.Add(ResManager.GetString(pair.Value));
                    }
                    this.allCells.Add(this.emptyStr);
                }

                return this.allCells;
            }
        }

        /// <summary>
        /// Rebuilt on each read. A key whose id is in microCheckIdsMap shows its localized name,
        /// and any other value is shown as stored. A missing model or map gives an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> NumPadData
        {
            get
            {
                Dictionary<string, string> numPadDict = new Dictionary<string, string>();
                if (this.model == null || this.model.NumPadMap == null)
                {
                    return numPadDict;
                }

                foreach (KeyValuePair<string, string> pair in this.model.NumPadMap)
                {
                    numPadDict.Add(pair.Key, 
                        this.microCheckIdsMap.ContainsKey(pair.Value) ? ResManager.GetString(this.microCheckIdsMap[pair.Value]) : pair.Value);
                }
                return numPadDict;
            }
        }

        private Dictionary<string, string> FuncData
        {
            get
            {
                Dictionary<string, string> funcDict = new Dictionary<string, string>();
                if (this.model == null || this.model.FuncMap == null)
                {
                    return funcDict;
                }

                foreach (KeyValuePair<string, string> pair in this.model.FuncMap)
                {
                    funcDict.Add(pair.Key,
                        this.microCheckIdsMap.ContainsKey(pair.Value) ? ResManager.GetString(this.microCheckIdsMap[pair.Value]) : pair.Value);
                }

                return funcDict;
            }
        }
        #endregion

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.rdoNumPad.Text = ResManager.GetString("IDS_SET_MICROCHECK_USE_NUMPAD");
            this.rdoFuncKey.Text = ResManager.GetString("IDS_SET_MICROCHECK_USE_FUNC");
            this.chkEnableErrorAlarm.Text = ResManager.GetString("IDS_SET_ENABLE_ERROR_TIP");
        }

        /// <summary>
        /// Asks whether to save only when something changed. Yes saves and then reloads from
        /// the server, so the page shows what was stored; a false from Save is logged and keeps the user on this page.
        /// </summary>
        public override bool CanLeave()
        {
            if(this.IsDataChanged())
            {
                DialogResult result = MRMessageBox.Show(this, 
                    ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"),
                    ResManager.GetString("IDS_SAVE"),
                    MessageBoxButtons.YesNoCancel, 
                    MessageBoxIcon.Question
                    );

                switch (result)
                {
                    case DialogResult.Yes:
                        bool saveRet = this.Save();
                        if (!saveRet)
                        {
                            GenericLogger<TraceLogger>.RecordInfo("CanLeave.Save: saveRet is {0}", saveRet);
                            return false;
                        }

                        this.model = ClientServiceOP.Instance.ServerConfigService.GetWbcCounterConfig();
                        this.SetData();
                        return true;
                    case DialogResult.No:
                        // Discarding only needs the controls redrawn from the model already held,
                        // so no server call is made.
                        this.SetData();
                        return true;
                    default:
                        return false;
                }
            }
            return base.CanLeave();
        }

        /// <summary>
        /// True when both are null, or when both hold the same keys with equal values. One null and
        /// one not counts as unequal.
        /// </summary>
        private static bool IsEqual(Dictionary<string, string> dict1, Dictionary<string, string> dict2)
        {
            if (dict1 == null && dict2 == null)
            {
                return true;
            }

            if (dict1 != null && dict2 != null)
            {
                if (dict1.Count != dict2.Count)
                {
                    return false;
                }

                foreach(KeyValuePair<string, string> pair in dict1)
                {
                    if (!dict2.ContainsKey(pair.Key) || pair.Value != dict2[pair.Key])
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        #region Helper Methods

        private void SetData()
        {
            if(this.model == null)
            {
                return;
            }

            // A key type other than these two leaves both radios unchecked.
            this.rdoNumPad.Checked = Quavito.Hematology.CommonTypes.CounterKeysType.NumPadKeys == this.model.CounterKeysType;
            this.rdoFuncKey.Checked = Quavito.Hematology.CommonTypes.CounterKeysType.FuncKeys == this.model.CounterKeysType;
            this.chkEnableErrorAlarm.Checked = this.model.ErrorAlarmEnabled;

            // Converts between the two CounterKeysType enums by numeric value, so both must keep
            // the same member values.
            this.wbcCalcControl.KeysType = (Quavito.Hematology.LabXpertServices.CounterKeysType)this.model.CounterKeysType;

            this.wbcCalcControl.SetData(this.NumPadData, this.FuncData);
            
        }

        private bool IsDataChanged()
        {
            if(this.model == null)
            {
                return false;
            }

            // Only two states exist: if neither radio is checked, the type counts as FuncKeys.
            CounterKeysType keysType = this.rdoNumPad.Checked ? CounterKeysType.NumPadKeys : CounterKeysType.FuncKeys;

            // The model side is converted to display names first, so both sides of each map
            // comparison use the same form that wbcCalcControl reports.
            return keysType != (CounterKeysType)this.model.CounterKeysType ||
                this.chkEnableErrorAlarm.Checked != this.model.ErrorAlarmEnabled ||
                !IsEqual(this.NumPadData, this.wbcCalcControl.NumPadData) || 
                !IsEqual(this.FuncData, this.wbcCalcControl.FuncData);
        }

        private bool Save()
        {
            UserWbcCounterConfigDTO saveData = new UserWbcCounterConfigDTO();

            // Uses the same fallback as IsDataChanged: FuncKeys unless the number-pad radio is
            // checked.
            saveData.CounterKeysType = (Quavito.Hematology.CommonTypes.CounterKeysType)(this.rdoNumPad.Checked ? CounterKeysType.NumPadKeys : CounterKeysType.FuncKeys);
            saveData.ErrorAlarmEnabled = this.chkEnableErrorAlarm.Checked;

            saveData.NumPadMap = this.ConvertToSaveData(this.wbcCalcControl.NumPadData);
            saveData.FuncMap   = this.ConvertToSaveData(this.wbcCalcControl.FuncData);

            return ClientServiceOP.Instance.ServerConfigService.UpdateWbcCounterConfig(saveData);
        }

        /// <summary>
        /// Reverses the NumPadData lookup by matching each display name against the localized name
        /// of every id, so a key showing the name of id K is saved as K. A value that matches no
        /// name, such as the empty string of a cleared key, is saved unchanged. If two ids share
        /// one localized name, the first in map order wins.
        /// </summary>
        private Dictionary<string, string> ConvertToSaveData(Dictionary<string, string> viewDict)
        {
            Dictionary<string, string> saveData = new Dictionary<string, string>();
            bool found;
            foreach(KeyValuePair<string, string> pair in viewDict)
            {
                found = false;
                foreach(KeyValuePair<string, string> cellPair in this.microCheckIdsMap)
                {
                    if (pair.Value == ResManager.GetString(cellPair.Value))
                    {
                        saveData.Add(pair.Key, cellPair.Key);
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    saveData.Add(pair.Key, pair.Value);
                }
            }

            return saveData;
        }
        #endregion

        #region Event Handlers

        private void OnRdoCheckedChanged(object sender, EventArgs e)
        {
            MRRadioButton rdo = sender as MRRadioButton;
            // Both radios raise CheckedChanged on a switch; acting only for the one now checked
            // updates the control once.
            if (rdo.Checked)
            {
                this.wbcCalcControl.KeysType = this.rdoNumPad.Checked ? CounterKeysType.NumPadKeys : CounterKeysType.FuncKeys;
            }
        }

        private void OnKeyBlockMouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks open the dialog; the sender is expected to be the KeyBlock that was
            // clicked.
            if (MouseButtons.Left == e.Button)
            {
                MicroCheckCellSettingForm form = new MicroCheckCellSettingForm();

                KeyBlock block = sender as KeyBlock;
                // A key with no cell is preselected as the placeholder, which is one of the
                // AllCells choices.
                form.SetData(this.AllCells, string.IsNullOrEmpty(block.WbcType) ? this.emptyStr : block.WbcType);

                if (DialogResult.OK == form.ShowDialog(this))
                {
                    string selectedCell = form.GetSelectedCell();
                    // Choosing the placeholder clears the key, so the placeholder text is never
                    // saved as a cell.
                    block.WbcType = selectedCell == this.emptyStr ? string.Empty : selectedCell;
                }
            }
        }

        #endregion
    }
}
