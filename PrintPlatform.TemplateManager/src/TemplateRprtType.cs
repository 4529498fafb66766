namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// Members take implicit values from their position, so inserting or reordering one shifts
    /// every later value. Add new kinds at the end.
    /// </summary>
    public enum TemplateRprtType
    {
        Report,              //外观检查

        BodyFluidReport,     //血明检查

        MicroList,           //微生物检测

        WorkSheet,           //工作单

        LJqcGraph,           //LJ曲线

        LJqcList,            //LJ表格

        QCSingleParam,       //质控靶值单项

        QCMonthly,           //月度统计

        ResultCompareGraphic,//比对图形

        ResultCollect,       //结果统计
        
        ResultList,          //结果列表

        ComplexStat,         //综合统计信息

        MasculineStat,       //男科统计信息

        WorkloadStat,        //工作量统计信息

        MicroCheck,          //微生物镜检

        BodyFluidMicroCheck, //体液微生物镜检

        PerformanceReport,   //业绩-医生前后项目对比工作量统计报表

        Calibration,         //校定报告

        YearStatReport,      //年度统计

        MonthStatReport,     //月度统计

        Other,     // 其他
		
        ScreenPrint, //屏幕打印报告

        ValidSampleStat,     //有效标本数统计

        QC                 //质控品报告
     }
}
