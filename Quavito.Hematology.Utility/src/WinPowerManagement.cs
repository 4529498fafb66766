/*
 * Wraps the Win32 SetThreadExecutionState call. One method asks Windows to keep the system awake
 * and the other clears that request; each returns true when the native call returns a non-zero
 * previous state.
 */
using System;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Windows电源管理类
    /// 功能：通过调用 SetThreadExecutionState API 强制操作系统保持唤醒状态
    /// </summary>
    public static class WinPowerManagement
    {
        #region SetThreadExecutionState
        /// <summary>
        /// 强制操作系统保持唤醒状态
        /// </summary>
        /// <returns>执行成功返回ture，失败返回false</returns>
        public static bool ForbidWindowsAutoSleep()
        {
            UInt32 flag = 0; //变量要初始化
            // Continuous keeps the request in force until the next call that passes Continuous;
            // SystemRequired keeps the system from sleeping, while the display is not held on.
            flag = WinPowerManagementNativeMethods.SetThreadExecutionState((UInt32)(WinPowerManagementNativeMethods.ExecutionState.Continuous | WinPowerManagementNativeMethods.ExecutionState.SystemRequired));
            return (flag != 0);
        }

        /// <summary>
        /// 取消阻止操作系统自动进入睡眠状态
        /// </summary>
        /// <returns>执行成功返回ture，失败返回false</returns>
        public static bool RestoreWindowsAutoSleep()
        {
            UInt32 flag = 0; //变量要初始化
            // Passing Continuous alone clears the required flags set earlier. The state belongs to
            // the calling thread, so this should run on the thread that called
            // ForbidWindowsAutoSleep.
            flag = WinPowerManagementNativeMethods.SetThreadExecutionState((UInt32)WinPowerManagementNativeMethods.ExecutionState.Continuous);
            return (flag != 0);
        }
        #endregion
    }

    public sealed class WinPowerManagementNativeMethods
    {
        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private WinPowerManagementNativeMethods()
        {
        }

        /// <summary>
        /// 枚举值，指示状态，以防止操作系统在运行当前应用程序时进入睡眠或关闭显示
        /// </summary>
        [FlagsAttribute]
        public enum ExecutionState : uint
        {
            None = 0x0,
            /// <summary>
            /// 启用持久状态，直到使用下一个 SetThreadExecutionState 调用清除此状态
            /// </summary>
            Continuous = 0x80000000,
            /// <summary>
            /// 强制显示器处于工作状态
            /// </summary>
            DisplayRequired = 0x00000002,
            /// <summary>
            /// 强制系统处于工作状态
            /// </summary>
            SystemRequired = 0x00000001
        }

        /// <summary>
        /// 该API启用线程的电源请求，该线程阻止了系统进入睡眠或关闭显示
        /// </summary>
        /// <param name="esflags">线程的新的执行状态</param>
        /// <returns>成功返回上一次状态，失败返回NULL</returns>
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState", CharSet = CharSet.Ansi)]
        public static extern UInt32 SetThreadExecutionState(UInt32 esflags);
    }
}
