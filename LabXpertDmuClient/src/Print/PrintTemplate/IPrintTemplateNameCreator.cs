namespace LabXpertDmuClient.Print.PrintTemplate
{
	/// <summary>
	/// Factors that can go into a print template name. Values follow declaration order, from
	/// InstrumentCategory = 0 to ParamCategory = 12, so inserting a member shifts the values after
	/// it.
	/// </summary>
	public enum PrintTemplateNameCombineFactor
	{
		/// <summary>
		/// 仪器类型
		/// </summary>
		InstrumentCategory,
		/// <summary>
		/// 报告类型--Test Report,Graph Report Page1,Graph Report Page2
		/// </summary>
		ReportType,
		/// <summary>
		/// 检查项类型 --Test Result,CustomParam,Micro Result,QC Result
		/// </summary>
		CheckItemType,
		/// <summary>
		/// 纸张大小 A4纸or A5纸
		/// </summary>
		Paper,
		/// <summary>
		/// 图片类型
		/// </summary>
		Image,
		/// <summary>
		/// 总大小 --PageOne/PageTwo/PageTri
		/// </summary>
		TotalPages,
		/// <summary>
		/// 是否有显微镜--如果没有则标题换一种
		/// </summary>
		Micro,
		/// <summary>
		/// 分析模式--WBC,CBC,OTHER
		/// </summary>
		AnalyzeMode,
		/// <summary>
		///  是否能区分嗜碱性
		/// </summary>
		InstrummentType,
		/// <summary>
		/// scatter图的数量
		/// </summary>
		ScatterNumber,
		/// <summary>
		/// histogram的数量
		/// </summary>
		HistogramNumber,
		/// <summary>
		/// 页数
		/// </summary>
		Page,
		/// <summary>
		/// 参数类型
		/// </summary>
		ParamCategory,
	}
        
	public interface IPrintTemplateNameCreator
	{

		/// <summary>
		/// Returns every template name at once as an array.
		/// </summary>
		string[] GetTemplateNames();
	}


}
