using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// 仪器扫描WBC结果
	/// </summary>
	public class AnalyzerThirdPartyScanningWbcResult : AnalyzerThirdPartyScanningResultBase
	{
		/// <summary>
		/// 细胞种类结果
		/// </summary>
		private List<AnalyzerThirdPartyScanningCellCategory> categories = new List<AnalyzerThirdPartyScanningCellCategory>();

		/// <summary>
		/// 细胞种类结果..Get or set.
		/// </summary>
		public List<AnalyzerThirdPartyScanningCellCategory> Categories
		{
			// Starts as an empty list. The setter stores the given list by reference, null
			// included.
			get { return this.categories; }
			set { this.categories = value; }
		}
	}
}
