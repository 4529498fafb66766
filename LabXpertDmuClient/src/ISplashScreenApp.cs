namespace LabXpertDmuClient
{
    /// <summary>
    /// 系统启动的SplashForm窗体接口,管理系统启动时的大LOGO的现实和隐藏逻辑并且公布显示和隐藏的方法
    /// 目前是在Mian里调用
    /// </summary>
    interface ISplashScreenApp
    {
        /// <summary>
        /// 显示SplashForm
        /// </summary>
        void Show();

        /// <summary>
        /// 隐藏SplashForm
        /// </summary>
        void Hide();
    }
}
