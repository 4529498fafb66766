namespace XQDatParser
{
    /// <summary>
    /// Analyzing Mode
    /// </summary>
    public static class AnalyzeModeConstants
    {
        /// <summary>
        /// Whole Blood Counting
        /// </summary>
        public const string WholeBloodCBC = "WholeBloodCBC";
        /// <summary>
        /// Whole Blood Cell Differential
        /// </summary>
        public const string WholeBloodCD = "WholeBloodCD";
        /// <summary>
        /// Whole Blood Cell Nalysis
        /// </summary>
        public const string WholeBloodCR = "WholeBloodCR";
        /// <summary>
        /// Whole Blood Cell Enumeration
        /// </summary>
        public const string WholeBloodCN = "WholeBloodCN";
        /// <summary>
        /// Whole Blood Diff &amp; Nalysis
        /// </summary>
        public const string WholeBloodCDR = "WholeBloodCDR";
        /// <summary>
        /// Whole Blood Diff &amp; Enumeration
        /// </summary>
        public const string WholeBloodCDN = "WholeBloodCDN";
        /// <summary>
        /// Whole Blood Diff &amp; Enumeration &amp; Nalysis
        /// </summary>
        public const string WholeBloodCDNR = "WholeBloodCDNR";
        /// <summary>
        /// Whole Blood Retics
        /// </summary>
        public const string WholeBloodRet = "WholeBloodRet";
        /// <summary>
        /// Pre-Dilution Counting (5Diff)
        /// </summary>
        public const string PreDilutionCBC = "PreDilutionCBC";
        /// <summary>
        /// Pre-Dilution 5Diff
        /// </summary>
        public const string PreDilutionCD = "PreDilutionCD";
        /// <summary>
        /// Pre-Dilution 5Diff &amp; Nalysis
        /// </summary>
        public const string PreDilutionCR = "PreDilutionCR";
        /// <summary>
        /// Pre-Dilution 5Diff &amp; Enumeration
        /// </summary>
        public const string PreDilutionCN = "PreDilutionCN";
        /// <summary>
        /// Pre-Dilution 5Diff &amp; Nalysis &amp; Nucleated Red blood Cell
        /// </summary>
        public const string PreDilutionCDR = "PreDilutionCDR";
        /// <summary>
        /// Pre-Dilution 5Diff &amp; Enumeration &amp; Nucleated Red blood Cell
        /// </summary>
        public const string PreDilutionCDN = "PreDilutionCDN";
        /// <summary>
        /// Pre-Dilution 5Diff &amp; Enumeration &amp; Nalysis &amp; Nucleated Red blood Cell
        /// </summary>
        public const string PreDilutionCDNR = "PreDilutionCDNR";
        /// <summary>
        /// Pre-Dilution Retics
        /// </summary>
        public const string PreDilutionRet = "PreDilutionRet";
        /// <summary>
        /// Body Fluid Analysis (MT0 Model)
        /// </summary>
        public const string BodyFluidCD = "BodyFluidCD";
        /// <summary>
        /// Whole Blood 8X &amp; C Module (PLT support)
        /// </summary>
        public const string WholeBloodCR_PLT8X = "WholeBloodCR_PLT8X";
        /// <summary>
        /// Whole Blood 8X &amp; C &amp; D Module (PLT support)
        /// </summary>
        public const string WholeBloodCDR_PLT8X = "WholeBloodCDR_PLT8X";
        /// <summary>
        /// Capillary Blood 8X &amp; C Module (PLT support)
        /// </summary>
        public const string CapBloodCR_PLT8X = "CapBloodCR_PLT8X";
        /// <summary>
        /// Capillary Blood 8X &amp; C &amp; D Module (PLT support)
        /// </summary>
        public const string CapBloodCDR_PLT8X = "CapBloodCDR_PLT8X";
        /// <summary>
        /// Capillary Blood Cell Differential
        /// </summary>
        public const string CapBloodCD = "CapBloodCD";
        /// <summary>
        /// Capillary Blood Cell Differential &amp; Nalysis
        /// </summary>
        public const string CapBloodCDR = "CapBloodCDR";
        /// <summary>
        /// Capillary Blood Cell Nalysis
        /// </summary>
        public const string CapBloodCR = "CapBloodCR";
        /// <summary>
        /// Capillary Blood Counting
        /// </summary>
        public const string CapBloodCBC = "CapBloodCBC";
        /// <summary>
        /// Capillary Blood Retics
        /// </summary>
        public const string CapBloodRet = "CapBloodRet";
        /// <summary>
        /// Whole Blood CRP
        /// </summary>
        public const string WholeBloodCrp = "WholeBloodCrp";
        /// <summary>
        /// Whole Blood SAA - support alinity i and CS analyzer
        /// </summary>
        public const string WholeBloodSAA = "WholeBloodSAA";
        /// <summary>
        /// Whole Blood SAA - support Alinity ci /ic analyzer
        /// </summary>
        public const string WholeBloodSAAD = "WholeBloodSAA_D";
        /// <summary>
        /// Whole Blood Cell Differential &amp; Correct
        /// </summary>
        public const string WholeBloodCDC = "WholeBloodCDC";
        /// <summary>
        /// Whole Blood Cell Differential &amp; Nalysis &amp; Correct
        /// </summary>
        public const string WholeBloodCDRC = "WholeBloodCDRC";
        /// <summary>
        /// Pre-Dilution CRP
        /// </summary>
        public const string PreDilutionCRP = "PreDilutionCRP";
        /// <summary>
        /// Pre-Dilution SAA
        /// </summary>
        public const string PreDilutionSAA = "PreDilutionSAA";
        /// <summary>
        /// Pre-Dilution Cell Differential &amp; Correct
        /// </summary>
        public const string PreDilutionCDC = "PreDilutionCDC";
        /// <summary>
        /// Pre-Dilution Cell Differential &amp; Nalysis &amp; Correct
        /// </summary>
        public const string PreDilutionCDRC = "PreDilutionCDRC";
        /// <summary>
        /// Capillary Blood CRP
        /// </summary>
        public const string CapBloodCRP = "CapBloodCRP";
        /// <summary>
        /// Capillary Blood SAA - support alinity i and CS analyzer
        /// </summary>
        public const string CapBloodSAA = "CapBloodSAA";
        /// <summary>
        /// Capillary Blood SAA - support Alinity ci /ic analyzer
        /// </summary>
        public const string CapBloodSAAD = "CapBloodSAA_D";
        /// <summary>
        /// Capillary Blood Cell Differential &amp; Correct
        /// </summary>
        public const string CapBloodCDC = "CapBloodCDC";
        /// <summary>
        /// Capillary Blood Cell Differential &amp; Nalysis &amp; Correct
        /// </summary>
        public const string CapBloodCDRC = "CapBloodCDRC";
        /// <summary>
        /// Peripheral Whole Blood Cell Differential
        /// </summary>
        public const string PeripheralWholeBloodCD = "PeripheralWholeBloodCD";
        /// <summary>
        /// Peripheral Whole Blood Counting
        /// </summary>
        public const string PeripheralWholeBloodCBC = "PeripheralWholeBloodCBC";
        /// <summary>
        /// Peripheral Whole Blood CRP
        /// </summary>
        public const string PeripheralWholeBloodCRP = "PeripheralWholeBloodCRP";
        /// <summary>
        /// Peripheral Whole Blood Cell Differential &amp; Correct
        /// </summary>
        public const string PeripheralWholeBloodCDC = "PeripheralWholeBloodCDC";
        /// <summary>
        /// Used to notice the settings module are compatible with the Summary Mode
        /// </summary>
        public const string SummaryMode = "SummaryMode";
    }
}
