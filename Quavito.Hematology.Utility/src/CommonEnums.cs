using System;


namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Options user can select to response.
    /// </summary>
    public enum AskResult
    {
        /// <summary>
        /// None (0) means nothing was chosen. The other values are distinct codes, not flags.
        /// </summary>
        None = 0,
        Ok = 0x0001,
        Cancel = 0x0002,
        Abort = 0x0003,
        Retry = 0x0004,
        Ignore = 0x0005,
        Yes = 0x0006,
        No = 0x0007,
    }

    /// <summary>
    /// Each value names a set of buttons, and each button yields a matching AskResult.
    /// </summary>
    public enum AskButtons
    {
        Ok = 0,
        OkCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel
    }

    public enum AskDefaut
    {
        Button1 = 0,
        Button2,
        Button3,
    }

    public enum MRLanguageType
    {
        Chinese,
        English,
        French,
        Spanish,
        Turkish,
        Italian,
        Russian,
        Polish,
        PortuguesePortugal,       
        German,
        Czech,
        Greek,
        Romania,
        PortugueseBrazil
    }


    /// <summary>
    /// for the entering and exiting multi-time calling for function-Restore.
    /// for the entering and exiting multi-time calling for function-Save.
    /// </summary>
    [Flags]
    public enum NoreentryRunningState:uint//don't cast value to other kind of enum
    {
        /// <summary>
        /// The low byte (RunningStateMask) holds the running state, and the second byte
        /// (ExtraStateMask) holds extra flags such as UserAborting. For example, Running |
        /// UserAborting = 0x101.
        /// </summary>
        Idle = 0x00000000,
        Running = 0x00000001,
        UserAborting = 0x00000100,
        RunningStateMask = 0x000000FF,
        ExtraStateMask = 0x0000FF00,
        WholeMask = 0xFFFFFFFF,
    }
}
