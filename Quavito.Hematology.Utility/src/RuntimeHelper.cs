/*
 * Reports, through a shared singleton, whether the current process runs as 64-bit by checking that
 * IntPtr is 8 bytes; a 32-bit process on a 64-bit system reports false.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Quavito.Hematology.Utility
{
	public class RuntimeHelper
	{
		private static RuntimeHelper instance = new RuntimeHelper();

		public static RuntimeHelper Instance
		{
			get
			{
				return instance;
			}
		}

		private RuntimeHelper()
		{}

		public bool IsRunningAsX64()
		{
			return IsRunningAsX64ImplByIntPtrSize();
		}

		/// <summary>
		/// 判断是否64位；
		/// </summary>
		/// <returns></returns>
		private bool IsRunningAsX64ImplByIntPtrSize()
		{
			int sizeOfIntPtr = Marshal.SizeOf(typeof(IntPtr));

			return (sizeOfIntPtr == 8);
		}
	}
}
