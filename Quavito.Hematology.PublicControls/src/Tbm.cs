namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// TBM_
    /// </summary>
    public static class Tbm
    {
        /// <summary>
        /// WM_USER FOR TBM_
        /// </summary>
        public const int WMUser = 0x400;

        /// <summary>
        /// E.g. iMin = (int)::SendMessage(hwnd, TBM_GETRANGEMIN, 0, 0);
        /// </summary>
        public const int TbmGetRangeMin = WMUser + 1;

        /// <summary>
        /// E.g. iMax = (int)::SendMessage(hwnd, TBM_GETRANGEMAX, 0, 0);
        /// </summary>
        public const int TbmGetRangeMax = WMUser + 2;

        /// <summary>
        /// TBM_GETTIC
        /// </summary>
        public const int TbmGetTic = WMUser + 3;

        /// <summary>
        /// TBM_SETTIC
        /// </summary>
        public const int TbmSetTic = WMUser + 4;

        /// <summary>
        /// E.g. SendMessage(hwnd, TBM_SETPOS,(WPARAM)fRedraw, (LPARAM)lPosition);
        /// </summary>
        public const int TbmSetPos = WMUser + 5;

        /// <summary>
        /// E.g. PostMessage(hwnd, TBM_SETRANGE,(WPARAM)fRedraw, (LPARAM)MAKELONG(lMin, lMax));
        /// </summary>
        public const int TbmSetRange = WMUser + 6;

        /// <summary>
        /// E.g. PostMessage(hwnd, TBM_SETRANGEMIN,(WPARAM)fRedraw, (LPARAM)lMin;
        /// </summary>
        public const int TbmSetRangeMin = WMUser + 7;

        /// <summary>
        /// E.g. PostMessage(hwnd, TBM_SETRANGEMAX,(WPARAM)fRedraw, (LPARAM)lMax;
        /// </summary>
        public const int TbmSetRangeMax = WMUser + 8;

        /// <summary>
        /// E.g. PostMessage(hwnd, TBM_CLEARTICS,(WPARAM)fRedraw, 0L;
        /// </summary>
        public const int TbmClearTics = WMUser + 9;

        /// <summary>
        /// TBM_SETSEL
        /// </summary>
        public const int TbmSetSel = WMUser + 10;

        /// <summary>
        /// TBM_SETSELSTART
        /// </summary>
        public const int TbmSetSelStart = WMUser + 11;

        /// <summary>
        /// TBM_SETSELEND
        /// </summary>
        public const int TbmSetSelEnd = WMUser + 12;

        /// <summary>
        /// TBM_GETPTICS
        /// </summary>
        public const int TbmGetPTics = WMUser + 14;

        /// <summary>
        /// TBM_GETTICPOS
        /// </summary>
        public const int TbmGetTicPos = WMUser + 15;

        /// <summary>
        /// TBM_GETNUMTICS
        /// </summary>
        public const int TbmGetNumTics = WMUser + 16;

        /// <summary>
        /// TBM_GETSELSTART
        /// </summary>
        public const int TbmGetSelStart = WMUser + 17;

        /// <summary>
        /// TBM_GETSELEND
        /// </summary>
        public const int TbmGetSelEnd = WMUser + 18;

        /// <summary>
        /// TBM_CLEARSEL
        /// </summary>
        public const int TbmClearSel = WMUser + 19;

        /// <summary>
        /// TBM_SETTICFREQ
        /// </summary>
        public const int TbmSetTicFreq = WMUser + 20;

        /// <summary>
        /// TBM_SETPAGESIZE
        /// </summary>
        public const int TbmSetPageSize = WMUser + 21;

        /// <summary>
        /// TBM_GETPAGESIZE
        /// </summary>
        public const int TbmGetPageSize = WMUser + 22;

        /// <summary>
        /// TBM_SETLINESIZE
        /// </summary>
        public const int TbmSetLineSize = WMUser + 23;

        /// <summary>
        /// TBM_GETLINESIZE
        /// </summary>
        public const int TbmGetLineSize = WMUser + 24;

        /// <summary>
        /// TBM_GETTHUMBRECT
        /// </summary>
        public const int TbmGetThumbRect = WMUser + 25;

        /// <summary>
        /// TBM_GETCHANNELRECT
        /// </summary>
        public const int TbmGetChannelRect = WMUser + 26;

        /// <summary>
        /// TBM_SETTHUMBLENGTH
        /// </summary>
        public const int TbmSetThumbLength = WMUser + 27;

        /// <summary>
        /// TBM_GETTHUMBLENGTH
        /// </summary>
        public const int TbmGetThumbLength = WMUser + 28;
    }
}
