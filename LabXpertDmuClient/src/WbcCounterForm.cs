/*
 * Runs a manual white-cell differential counter: each configured key press adds one cell to a
 * results grid, and percentages are recomputed after every change. Key presses reach
 * ProcessKeyPress through ProcessCmdKey, which uses curKeysMap (key to key word) and curCellsData
 * (key word to cell id); Init fills both from the server config fetched at field initialization.
 * Ordinary cells fill dgvDiffResult and raise currentLabel.Count up to totalLabel.Count. The NRBC
 * cell goes to a single row in dgvOther, reported per 100 counted white cells. GetData hands the
 * finished percentages to the caller after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	public partial class WbcCounterForm : MRFormFoundation
	{
		#region Constructor

		public WbcCounterForm()
		{
			// InitializeComponent must run first: the counts below override the designer's preview
			// values, and Init sets fonts on controls it creates.
			InitializeComponent();
            this.totalLabel.Image = Properties.Resources.Triangle;
			this.currentLabel.Count = 0;
            // DefaultTotal is a field initializer, so it already holds 100 when the constructor
            // body runs; the counter starts at 0 of 100.
            this.totalLabel.Count = DefaultTotal;
			this.dgvDiffResult.MultiSelect = false;
            this.dgvOther.MultiSelect = false;
			this.dgvDiffResult.CellFormatting += this.OnCellFormatting;
            this.dgvOther.CellFormatting += this.OnCellFormatting;
            this.dgvDiffResult.SelectionChanged += this.OnSelectionChanged;
            this.dgvOther.SelectionChanged += this.OnSelectionChanged;
			// By this point config has been fetched by its field initializer, so Init can read it.
			Init();
			return;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Builds a new map from function-key word to display name on every read; it is empty when
		/// there is no config or no function map. Keys stay unique because they come from a
		/// dictionary.
		/// </summary>
		private Dictionary<string, string> FuncData
		{
			get
			{
				Dictionary<string, string> funcData = new Dictionary<string, string>();
				if (null == this.config || null == this.config.FuncMap)
                {
                    return funcData;
				}

				foreach (var pair in this.config.FuncMap)
                {
					funcData.Add(pair.Key, GetCellName(pair.Value));
				}

				return funcData;
			}
		}

		/// <summary>
		/// Same as FuncData, but for the numeric keypad map.
		/// </summary>
		private Dictionary<string, string> NumPadData
		{
			get
			{
				Dictionary<string, string> numPadData = new Dictionary<string, string>();
				if (null == this.config || null == this.config.NumPadMap)
                {
                    return numPadData;
                }

				foreach (var pair in this.config.NumPadMap)
                {
					numPadData.Add(pair.Key, GetCellName(pair.Value));
				}

				return numPadData;
			}
		}
		#endregion Properties

		#region Interfaces

		/// <summary>
		/// Returns parameter id to percent for both grids. Confirm blocks OK while the NRBC value
		/// does not parse, so after OK that conversion gets a number. Percent strings are written
		/// and parsed with the current culture, so the two steps match.
		/// </summary>
		public Dictionary<string, double> GetData()
		{
			Dictionary<string, double> data = new Dictionary<string, double>();
			for (int i = 0; i < this.dgvDiffResult.RowCount; i++)
			{
				data.Add(
                    (string)this.dgvDiffResult[this.colParamName.Index, i].Value,
                    Convert.ToDouble(this.dgvDiffResult[this.colPercent.Index, i].Value));
			}

            for (int i = 0; i < this.dgvOther.RowCount; i++)
            {
                data.Add(
                    (string)this.dgvOther[this.colOtherParam.Index, i].Value,
                    Convert.ToDouble(this.dgvOther[this.colOtherPercent.Index, i].Value));
            }

			return data;
		}


		public override void LoadCtrlsText()
		{
			this.Text = ResManager.GetString("IDS_WBC_COUNTER_TITLE");
			this.btnReset.Text = ResManager.GetString("IDS_RESET");
			this.btnConfirm.Text = ResManager.GetString("IDS_OK");
			this.btnCancel.Text = ResManager.GetString("IDS_CANCEL");
			this.lblTitle.Text = ResManager.GetString("IDS_WBC_SORT_RESULT");
			this.colParamName.HeaderText = ResManager.GetString("IDS_TITLE_PARAMETER");
			this.colCount.HeaderText = ResManager.GetString("IDS_TITLE_COUNT");
            this.colPercent.HeaderText = ResManager.GetString("IDS_TITLE_PERCENT");
			this.currentLabel.Caption = ResManager.GetString("IDS_WBC_CURRENT_COUNT");
			this.totalLabel.Caption = ResManager.GetString("IDS_WBC_TOTAL_COUNT");
            this.colOtherCount.HeaderText = ResManager.GetString("IDS_TITLE_COUNT");
            this.colOtherParam.HeaderText = ResManager.GetString("IDS_TITLE_PARAMETER");
            // This header stays fixed and is not localized.
            this.colOtherPercent.HeaderText = "/100WBC";
            this.lblOther.Text = ResManager.GetStrOrId("IDS_SET_RBC_MORPHOLOGY_NRBC");
		}

		#endregion Interfaces

		#region Overrides

		/// <summary>
		/// Escape, and Enter only when LParam equals that exact value, skip counting and go
		/// straight to the base form; Escape there triggers CancelButton. Any other Enter is
		/// counted and then consumed. Other keys are counted and also passed on.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (Keys.Escape == keyData || (Keys.Enter == keyData && 0x01C0001 == (int)msg.LParam))
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			this.ProcessKeyPress(keyData);

			if (Keys.Enter == keyData)
			{
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion Overrides

		#region Private Methods

		/// <summary>
		/// Column 0 is the parameter column in both grids. The cell keeps its raw id, and only the
		/// shown text is translated; ids with no entry in the map are shown as they are.
		/// </summary>
		private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
            if (0 == e.ColumnIndex)
            {
                e.Value = microCheckIdsMap.ContainsKey((string)e.Value) ? ResManager.GetStrOrId(microCheckIdsMap[(string)e.Value]) : e.Value;
                e.FormattingApplied = true;
            }
		}

        /// <summary>
        /// Keeps at most one grid with a selected row, so Delete acts on one unambiguous row.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (sender == this.dgvDiffResult)
            {
                if (this.dgvDiffResult.SelectedRows.Count > 0)
                {
                    this.dgvOther.ClearSelection();
                }
            }
            else
            {
                if (this.dgvOther.SelectedRows.Count > 0)
                {
                    this.dgvDiffResult.ClearSelection();
                }
            }
        }

		/// <summary>
		/// Cells in this list play the normal sound; any other cell, NRBC included, plays the
		/// abnormal sound.
		/// </summary>
		private static List<string> CreateNormalCells()
		{
            return new List<string> { 
				DictionaryServiceOP.MicroCheckParaNameWords.Neu, 
				DictionaryServiceOP.MicroCheckParaNameWords.NeuSN,
			    DictionaryServiceOP.MicroCheckParaNameWords.NeuBN, 
				DictionaryServiceOP.MicroCheckParaNameWords.Lym,
			    DictionaryServiceOP.MicroCheckParaNameWords.Mon, 
				DictionaryServiceOP.MicroCheckParaNameWords.Eos,
                DictionaryServiceOP.MicroCheckParaNameWords.Bas };
		}

		[DllImport("winmm.DLL", EntryPoint = "PlaySound", SetLastError = true, CharSet = CharSet.Unicode, ThrowOnUnmappableChar = true)]
		private static extern bool PlaySound(string sound, IntPtr handle, PlaySoundFlags flags);

		/// <summary>
		/// Skips quietly when the file is missing. SND_ASYNC makes the call return without waiting
		/// for playback.
		/// </summary>
		private static void PlaySound(string file)
		{
			if (File.Exists(file))
			{
				PlaySound(file, IntPtr.Zero, PlaySoundFlags.SND_ASYNC);
			}
		}

        /// <summary>
        /// Sound files are looked up relative to the application's base folder, not the working
        /// directory.
        /// </summary>
        private readonly string abnormalWav = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Wav\abnormal.wav");
        private readonly string normalWav = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Wav\normal.wav");
        private readonly string endWav = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Wav\end.wav");

        private readonly List<string> normalCells = CreateNormalCells();
        private List<string> microCheckParamList = new List<string>();
        /// <summary>
        /// May be null. Every method that reads config checks for null first, and counting is then
        /// disabled.
        /// </summary>
        private UserWbcCounterConfigDTO config = ClientServiceOP.Instance.ServerConfigService.GetWbcCounterConfig();

        private Dictionary<string, string> microCheckIdsMap = DictionaryServiceOP.MicroCheckIdsMap;

        /// <summary>
        /// Maps function keys to the key words used as keys in the config's FuncMap.
        /// </summary>
        private readonly Dictionary<Keys, string> funcKeysMap = new Dictionary<Keys, string>{
            { Keys.F1, DictionaryServiceOP.KeyboardKeyWords.Func1 },
            { Keys.F2, DictionaryServiceOP.KeyboardKeyWords.Func2 },
            { Keys.F3, DictionaryServiceOP.KeyboardKeyWords.Func3},
            { Keys.F4, DictionaryServiceOP.KeyboardKeyWords.Func4 },
            { Keys.F5, DictionaryServiceOP.KeyboardKeyWords.Func5 },
            { Keys.F6, DictionaryServiceOP.KeyboardKeyWords.Func6 },
            { Keys.F7, DictionaryServiceOP.KeyboardKeyWords.Func7 },
            { Keys.F8, DictionaryServiceOP.KeyboardKeyWords.Func8 },
            { Keys.F9, DictionaryServiceOP.KeyboardKeyWords.Func9 },
            { Keys.F10, DictionaryServiceOP.KeyboardKeyWords.Func10 },
            { Keys.F11, DictionaryServiceOP.KeyboardKeyWords.Func11 },
            { Keys.F12, DictionaryServiceOP.KeyboardKeyWords.Func12}};

        /// <summary>
        /// Maps keypad keys to the key words used as keys in the config's NumPadMap.
        /// </summary>
        private readonly Dictionary<Keys, string> numPadKeysMap = new Dictionary<Keys, string>{
            { Keys.NumPad0, DictionaryServiceOP.KeyboardKeyWords.NumPadZero },
            { Keys.NumPad1, DictionaryServiceOP.KeyboardKeyWords.NumPadOne },
            { Keys.NumPad2, DictionaryServiceOP.KeyboardKeyWords.NumPadTwo },
            { Keys.NumPad3, DictionaryServiceOP.KeyboardKeyWords.NumPadThree },
            { Keys.NumPad4, DictionaryServiceOP.KeyboardKeyWords.NumPadFour },
            { Keys.NumPad5, DictionaryServiceOP.KeyboardKeyWords.NumPadFive },
            { Keys.NumPad6, DictionaryServiceOP.KeyboardKeyWords.NumPadSix },
            { Keys.NumPad7, DictionaryServiceOP.KeyboardKeyWords.NumPadSeven },
            { Keys.NumPad8, DictionaryServiceOP.KeyboardKeyWords.NumPadEight },
            { Keys.NumPad9, DictionaryServiceOP.KeyboardKeyWords.NumPadNine },
            { Keys.Divide, DictionaryServiceOP.KeyboardKeyWords.NumPadBias },
            { Keys.Multiply, DictionaryServiceOP.KeyboardKeyWords.NumPadStar },
            { Keys.Subtract, DictionaryServiceOP.KeyboardKeyWords.NumPadMinus },
            { Keys.Add, DictionaryServiceOP.KeyboardKeyWords.NumPadAdd },
            { Keys.Enter, DictionaryServiceOP.KeyboardKeyWords.NumPadEnter },
            { Keys.Decimal, DictionaryServiceOP.KeyboardKeyWords.NumPadDot } };

        /// <summary>
        /// Set by Init to one of the two maps above. It stays empty when there is no config.
        /// </summary>
        private Dictionary<Keys, string> curKeysMap = new Dictionary<Keys, string>();
        /// <summary>
        /// Key word to raw cell id, not display name; the grids store ids, and OnCellFormatting
        /// translates them for display.
        /// </summary>
        private Dictionary<string, string> curCellsData = new Dictionary<string, string>();

		/// <summary>
		/// keyData includes modifiers, so a modified key such as Shift+NumPad1 does not match and
		/// is reported as unrecognized.
		/// </summary>
		private void ProcessKeyPress(Keys keyData)
		{
			if (null == config)
			{
				return;
			}

			// The key is unrecognized when it has no key word, the word has no cell, or the cell
			// id is empty.
			if (!this.curKeysMap.ContainsKey(keyData) ||
				!this.curCellsData.ContainsKey(this.curKeysMap[keyData]) ||
				string.IsNullOrEmpty(this.curCellsData[this.curKeysMap[keyData]]))
			{
				if (config.ErrorAlarmEnabled)
				{
					MRMsgTipsHelp.Instance.ShowTips(this.currentLabel, 0,
						this.currentLabel.Height, ResManager.GetStrOrId("IDS_COUNTER_NOTE_UNRECOGNIZED_KEY"));
				}

				return;
			}

            string curCell = this.curCellsData[this.curKeysMap[keyData]];
            // NRBC is kept apart: it does not count toward currentLabel and ignores the total
            // limit.
            if (DictionaryServiceOP.MicroCheckParaNameWords.NRbc == curCell)
            {
                if(this.dgvOther.RowCount == 0)
                {
                    this.dgvOther.Rows.Add(new object[] { curCell, 0, 0 });   
                }

                // The single NRBC row is always row 0.
                this.dgvOther[this.colOtherCount.Index, 0].Value = Convert.ToInt32(this.dgvOther[this.colOtherCount.Index, 0].Value) + 1;
                UpdateNRBCPercent();
            }
            else
            {
                // Stops once the current count reaches the chosen total, for example 100 of 100;
                // lowering the total below the current count blocks any further counting.
                if (this.currentLabel.Count >= this.totalLabel.Count)
                {
                    if (config.ErrorAlarmEnabled)
                    {
                        PlaySound(this.endWav);
                        MRMsgTipsHelp.Instance.ShowTips(this.currentLabel, 0,
                            this.currentLabel.Height, ResManager.GetStrOrId("IDS_COUNTER_NOTE_MAX_COUNT"));
                    }

                    return;
                }

                // The first press for a cell adds its row at zero, so IncreaseCount always finds a
                // match.
                if (!ExistCell(curCell))
                {
                    int row = this.dgvDiffResult.Rows.Add(1);
                    this.dgvDiffResult[this.colParamName.Index, row].Value = curCell;
                    this.dgvDiffResult[this.colCount.Index, row].Value = 0;
                    this.dgvDiffResult[this.colPercent.Index, row].Value = 0;
                }

                IncreaseCount(curCell);
                UpdatePercent();
            }

			if (config.ErrorAlarmEnabled)
			{
				if (this.normalCells.Contains(curCell))
				{
					PlaySound(this.normalWav);
				}
				else
				{
					PlaySound(this.abnormalWav);
				}
			}
		}

        /// <summary>
        /// Used both as the starting total and as the per-hundred scale for percentages.
        /// </summary>
        private readonly int DefaultTotal = 100;

		/// <summary>
		/// Each row gets 100 * count / current count, rounded to one decimal. Any rounding drift is
		/// moved onto the row with the largest share, the first such row on ties, so the column
		/// sums to exactly 100.0.
		/// </summary>
		private void UpdatePercent()
		{
			double total = this.currentLabel.Count;
            int maxRowIndex = 0;
			int sumPercent = 0;
			int maxPercent = 0;

			for (int irow = 0; irow < this.dgvDiffResult.RowCount; irow++)
			{
				int count = Convert.ToInt32(this.dgvDiffResult[this.colCount.Index, irow].Value);
				// int times int, then divided by a double, so the division is not an integer
				// division.
				string percent = (this.DefaultTotal * count / total).ToString("F1", CultureInfo.CurrentCulture);
				// Works in tenths of a percent so the sum check uses whole numbers; parsing the
				// same culture-formatted string keeps the value in step with what is displayed.
				int temp = (int)(Convert.ToDouble(percent) * 10);
				sumPercent += temp;
				if (maxPercent < temp)
				{
					maxPercent = temp;
                    maxRowIndex = irow;
				}

				this.dgvDiffResult[this.colPercent.Index, irow].Value = percent;
			}

			// Example: counts 1,1,1 give 33.3 each, a sum of 999 tenths; row 0 becomes (333 - (999
			// - 1000)) / 10 = 33.4, for a total of 100.0.
			if (this.dgvDiffResult.RowCount > 0 && sumPercent != 1000)
			{
                this.dgvDiffResult[this.colPercent.Index, maxRowIndex].Value = ((maxPercent - (sumPercent - 1000)) / 10.0).ToString("F1", CultureInfo.CurrentCulture);
			}

            // NRBC per 100 WBC depends on the current count, so it is refreshed too.
            UpdateNRBCPercent();
		}

        /// <summary>
        /// Example: 3 NRBC with 60 counted white cells gives 100 * 3 / 60 = 5.0. With no white
        /// cells counted, the value is left empty instead of dividing by zero, and Confirm then
        /// refuses to close.
        /// </summary>
        private void UpdateNRBCPercent()
        {
            if (this.dgvOther.Rows.Count > 0)
            {
                int count = Convert.ToInt32(this.dgvOther[this.colOtherCount.Index, 0].Value);
                if (0 == this.currentLabel.Count)
                {
                    this.dgvOther[this.colOtherPercent.Index, 0].Value = string.Empty;
                }
                else
                {
                    double totalValue = this.currentLabel.Count;
                    this.dgvOther[this.colOtherPercent.Index, 0].Value = (this.DefaultTotal * count / totalValue).ToString("F1", CultureInfo.CurrentCulture);
                }
            }
        }

		/// <summary>
		/// Increments only the first matching row, and the shared current count with it; nothing
		/// changes when no row matches.
		/// </summary>
		private void IncreaseCount(string cellName)
		{
			for (int irow = 0; irow < this.dgvDiffResult.RowCount; irow++)
			{
				if (cellName == (string)this.dgvDiffResult[this.colParamName.Index, irow].Value)
				{
					this.dgvDiffResult[this.colCount.Index, irow].Value = Convert.ToInt32(this.dgvDiffResult[this.colCount.Index, irow].Value) + 1;
					this.currentLabel.Count += 1;

					break;
				}
			}
		}

		private bool ExistCell(string cellName)
		{
			for (int irow = 0; irow < this.dgvDiffResult.RowCount; irow++)
			{
				if (cellName == (string)this.dgvDiffResult.Rows[irow].Cells[this.colParamName.Index].Value)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Turns a cell id into its localized name, or returns the id unchanged when it has no
		/// mapping.
		/// </summary>
		private string GetCellName(string cellId)
		{
			if (!this.microCheckIdsMap.ContainsKey(cellId))
			{
				return cellId;
			}

			return ResManager.GetString(this.microCheckIdsMap[cellId]);
		}
        
		private void Init()
		{
            this.totalMenu.Font = LabXpertThemeManager.GetLanguageFont(16, FontStyle.Regular, GraphicsUnit.Point);

            this.totalLabel.CaptionFont = LabXpertThemeManager.GetLanguageFont(12, FontStyle.Regular, GraphicsUnit.Point);
            this.totalLabel.CountFont = LabXpertThemeManager.GetFont("Arial", 50, FontStyle.Regular, GraphicsUnit.Point);

            this.currentLabel.CaptionFont = LabXpertThemeManager.GetLanguageFont(12, FontStyle.Regular, GraphicsUnit.Point);
            this.currentLabel.CountFont = LabXpertThemeManager.GetFont("Arial", 55, FontStyle.Regular, GraphicsUnit.Point);

			// Runs before the null check, so the key control still gets empty maps when there is
			// no config.
			this.wbcCalcControl.SetData(this.NumPadData, this.FuncData);

            if(null == config)
            {
                return;
            }

			this.wbcCalcControl.KeysType = (CounterKeysType)this.config.CounterKeysType;
			// A null map falls back to an empty one, and every key is then reported as
			// unrecognized.
			this.curCellsData = (config.CounterKeysType == Quavito.Hematology.CommonTypes.CounterKeysType.NumPadKeys ? this.config.NumPadMap : this.config.FuncMap) ?? new Dictionary<string, string>();
			this.curKeysMap = config.CounterKeysType == Quavito.Hematology.CommonTypes.CounterKeysType.NumPadKeys ? this.numPadKeysMap : this.funcKeysMap;
		}

		/// <summary>
		/// Asks for confirmation only when something has been counted. Clearing resets the current
		/// count but keeps the chosen total.
		/// </summary>
		private void OnBtnResetClick(object sender, EventArgs e)
		{
			if (this.currentLabel.Count > 0 || this.dgvOther.RowCount > 0)
			{
				var dialogResult = MRMessageBox.Show(
					this, 
					ResManager.GetString("IDS_COMMON_CLEAR_NOTE"),
					ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"),  
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question);

                if (DialogResult.Yes == dialogResult)
                {
                    this.currentLabel.Count = 0;
                    this.dgvDiffResult.Rows.Clear();
                    this.dgvOther.Rows.Clear();
                }
			}
		}

		private void OnBtnConfirmClick(object sender, EventArgs e)
		{
            double otherValue = 0.0;
            // An empty NRBC value, shown while no white cells are counted, fails this parse and
            // keeps the dialog open.
            if (this.dgvOther.RowCount > 0 
                && !Double.TryParse(this.dgvOther[this.colOtherPercent.Index, 0].Value.ToString(), out otherValue))
            {
                MRMessageBox.Show(
                   ResManager.GetStrOrId("IDS_INVALID_INPUT"),  
                   ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                return;
            }

			this.DialogResult = DialogResult.OK;
		}

		private void OnBtnCancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

        /// <summary>
        /// Opens the total menu just below the label.
        /// </summary>
        private void OnTotalLabelClick(object sender, EventArgs e)
        {
            this.totalMenu.Show(this.totalLabel, new Point(0, this.totalLabel.Height));
        }

        private void OnTwoHundClick(object sender, EventArgs e)
        {
            this.totalLabel.Count = 200;
        }

        private void OnOneHundClick(object sender, EventArgs e)
        {
            this.totalLabel.Count = this.DefaultTotal;
        }

        private void OnFifthClick(object sender, EventArgs e)
        {
            this.totalLabel.Count = 50;
        }
        #endregion Private Methods

        /// <summary>
        /// Undoes one count on the selected row, checking the differential grid first. A row that
        /// drops to zero is removed.
        /// </summary>
        private void OnbtnDelete_Click(object sender, EventArgs e)
        {
            if (this.dgvDiffResult.SelectedRows.Count > 0)
            {
                int count = Convert.ToInt32(this.dgvDiffResult.SelectedRows[0].Cells[this.colCount.Index].Value) - 1;
                if (count > 0)
                {
                    this.dgvDiffResult.SelectedRows[0].Cells[this.colCount.Index].Value = count;
                }
                else
                {
                    this.dgvDiffResult.Rows.Remove(this.dgvDiffResult.SelectedRows[0]);
                    // Clears the selection so a repeated click does not reach another row through
                    // leftover selection.
                    this.dgvDiffResult.ClearSelection();
                }

                // The current count falls for every differential decrement, whether the row stays
                // or is removed, which keeps it equal to the sum of the row counts.
                this.currentLabel.Count -= 1;
                UpdatePercent();
            }
            else if(this.dgvOther.SelectedRows.Count > 0)
            {
                int count = Convert.ToInt32(this.dgvOther.SelectedRows[0].Cells[this.colOtherCount.Index].Value) - 1;
                if (count > 0)
                {
                    this.dgvOther.SelectedRows[0].Cells[this.colOtherCount.Index].Value = count;
                    UpdateNRBCPercent();
                }
                else
                {
                    // Once the NRBC row is removed there is no percentage left to refresh.
                    this.dgvOther.Rows.Remove(this.dgvOther.SelectedRows[0]);
                }
            }
        }
	}
}
