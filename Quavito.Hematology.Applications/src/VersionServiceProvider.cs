namespace Quavito.Hematology.Applications
{
    using System.ServiceModel;

    using Quavito.Hematology.Logger;

    /// <summary>
    /// 用户服务中间件
    /// </summary>
    /// <remarks>
    /// <list type="table">
    /// <listheader>
    ///     <term>Term</term>
    ///     <description>Description</description>
    /// </listheader>
    /// <item>  
    ///     <term>Created Date</term>
    ///     <description>2009/09/22 </description>
    /// </item>
    /// <item>  
    ///     <term>Revision Date</term>
    ///     <description>2009/09/22 </description>
    /// </item>
    /// </list>
    /// </remarks>
    [ServiceBehavior(
        Name = "VersionServiceProvider",
        Namespace = "http://lab.example",
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.PerCall)]
    public class VersionServiceProvider : IVersionService
    {
        #region IVersionService 成员

        /// <summary>
        /// 获取服务器版本。
        /// </summary>
        /// <returns>服务器版本。服务器版本的格式为"x.y.z.n"。</returns>
        /// <remarks>
        /// <list type="table">
        /// <listheader>
        ///     <term>Term</term>
        ///     <description>Description</description>
        /// </listheader>
        /// <item>  
        ///     <term>Created Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// <item>  
        ///     <term>Revision Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// </list>
        /// </remarks>
        public string GetsServerVersion()
        {
            // isSuccess is set as soon as VersionConfig is constructed. So only a constructor
            // failure is logged, with cfg still null in the message, and a failure reading
            // AppVersion is not. Either way the exception propagates after the finally block.
            VersionConfig cfg = null;
            bool isSuccess = false;
            
            try
            {
                // A new VersionConfig is built on every call, so nothing is cached between
                // requests.
                cfg = new VersionConfig();
                isSuccess = true;
                return cfg.AppVersion;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("VersionServiceProvider.GetsServerVersion:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }
        #endregion //IVersionService 成员
    }
}
