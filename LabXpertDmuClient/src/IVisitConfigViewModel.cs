namespace LabXpertDmuClient
{
    /// <summary>
    /// 报告查询时间配置VM接口
    /// </summary>
    public interface IVisitConfigViewModel
    {
	    /// <summary>
	    ///  查询报告范围
	    /// </summary>
	    /// <returns>时间范围</returns>
	    int VisitRange { get;}

	    /// <summary>
	    /// 设置报告查询报刊范围
	    /// </summary>
	    /// <param name="days">范围</param>
	    /// <returns>设置结果 True：成功  False：失败</returns>
	    bool SetVisitTimeRange(int days);
    }
}
