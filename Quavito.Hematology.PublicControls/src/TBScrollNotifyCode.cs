namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// TrackBar滚动值事件通知
    /// </summary>
    public static class TBScrollNotifyCode
    {
        /// <summary>
        /// TB_LINEUP
        /// </summary>
        public const int TBLineUp = 0;

        /// <summary>
        /// TB_LINEDOWN
        /// </summary>
        public const int TBLineDown = 1;

        /// <summary>
        /// TB_PAGEUP
        /// </summary>
        public const int TBPageUp = 2;

        /// <summary>
        /// TB_PAGEDOWN
        /// </summary>
        public const int TBPageDown = 3;

        /// <summary>
        /// 移动后鼠标移动放开
        /// </summary>
        public const int TBThumbPosition = 4;

        /// <summary>
        /// 长按鼠标移动
        /// </summary>
        public const int TBThumbTrack = 5;

        /// <summary>
        /// Home
        /// </summary>
        public const int TBTop = 6;

        /// <summary>
        /// End
        /// </summary>
        public const int TBBottom = 7;

        /// <summary>
        /// 鼠标移动放开
        /// </summary>
        public const int TBEndTrack = 8;
    }
}
