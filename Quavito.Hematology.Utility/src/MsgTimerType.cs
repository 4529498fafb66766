using System;


namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Flag values combine; for example, AutoStep | AskTimeOut = 0x5.
    /// </summary>
    [Flags]
    public enum MsgTimerType
    {
        None        = 0x00000000,
        
        /// Automatically proceed next step
        AutoStep    = 0x00000001,

        /// For delay show message box
        DelayStart  = 0x00000002,

        /// Time out before ask result is selected.
        AskTimeOut  = 0x00000004,
    }
}
