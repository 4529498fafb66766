using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// Shell32.dll NativeMethod
    /// </summary>
    [GeneratedCodeAttribute("ByManualWritten", "1.0")]
    public static class Shell32NativeMethods
    {
        public enum ShellExecuteError
        {
            OutofMemory = 0,
            SE_ERR_FNF = 2,
            SE_ERR_PNF = 3,
            SE_ERR_ACCESSDENIED = 5,
            SE_ERR_OOM = 8,
            SE_ERR_DLLNOTFOUND = 32,
            SE_ERR_SHARE = 26,
            SE_ERR_ASSOCINCOMPLETE = 27,
            SE_ERR_DDETIMEOUT = 28,
            SE_ERR_DDEFAIL = 29,
            SE_ERR_DDEBUSY = 30,
            SE_ERR_NOASSOC = 31,
            Threshold = 32,
            OK = Threshold + 1
        }

        //
        //通用操作说明
        public const string ShellExecuteOperationEdit = "edit";
        public const string ShellExecuteOperationExplore = "explore";
        public const string ShellExecuteOperationFind = "find";
        public const string ShellExecuteOperationOpen = "open";
        public const string ShellExecuteOperationPrint = "print";

        //
        //ShellExecute说明
        //1、头文件ShellAPI.h
        //2、返回值被定义为HINSTANCE，为了与WIN32环境兼容，大于32表示成功；
        //3、ISO Unicode CharSet
        //4、ExactSpelling参数 = true，直接使用Unicode版本的入口点
        //5、file 目标文件可以是可执行文件，文本文件、文档等
        //6、parameters 执行文件时附带的参数
        //7、directory 当前目录
        //8、showCmd 窗口的显示方式
        //9、hwnd 父窗体句柄，不需要时传0
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr ShellExecuteW(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string operation, [MarshalAs(UnmanagedType.LPWStr)] string file, [MarshalAs(UnmanagedType.LPWStr)] string parameters, [MarshalAs(UnmanagedType.LPWStr)] string directory, int showCmd);

        /// <summary>
        /// 打开文档(使用关联程序打开文件，没有就不管了)
        /// </summary>
        /// <param name="hwnd">父窗口句柄，不需要传0</param>
        /// <param name="operation">兼容通用的Shell操作</param>
        /// <param name="file">文件名</param>
        /// <param name="parameters">执行文件时附带的参数</param>
        /// <param name="directory">当前目录</param>
        /// <param name="showCmd">窗口显示方式</param>
        /// <returns>执行结果</returns>
        public static ShellExecuteError ShellExecute
        (
            IntPtr hwnd,
            string operation,
            string file,
            string parameters,
            string directory,
            User32NativeMethods.ShowWindowCommandType showCmd
        )
        {
            IntPtr intPtr = ShellExecuteW(hwnd, operation, file, parameters, directory, (int)showCmd);
            if ((int)intPtr <= (int)ShellExecuteError.Threshold)
            {
                return (ShellExecuteError)(int)intPtr;
            }
            else
            {
                return ShellExecuteError.OK;
            }
        }
    }
}
