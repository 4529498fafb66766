/*
 * Singleton wrapper around net.exe that builds argument lists for starting and stopping services
 * and for creating shares, then runs them through the inherited Execute. Each method passes a null
 * list to the first AddOption call and keeps each returned list, so arguments follow the order in
 * which they are added.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
	public class NetTool : ToolBase
	{
		private static NetTool instance = new NetTool();

		public static NetTool Instance
		{
			get
			{
				return instance;
			}
		}

		public override string ExePath
		{
			get
			{
				return "net.exe";
			}
		}

		public ToolExecutResult StartService(string serviceName)
		{
			List<string[]> options = null;
			options = AddOption(options, "start");
			options = AddOption(options, serviceName);

			return Execute(options);
		}

		public ToolExecutResult StopService(string serviceName)
		{
			List<string[]> options = null;
			options = AddOption(options, "stop");
			options = AddOption(options, serviceName);

			return Execute(options);
		}

		/// <summary>
		/// Windows XP/2003以后都可以使用 
		/// NET.EXE Share name
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public ToolExecutResult ShareSimple(string path)
		{
			List<string[]> options = null;
			options = AddOption(options, "share");
			options = AddPathOption(options, path);

			return Execute(options);
		}

		public ToolExecutResult ShareDirectoryForEveryone(string shareName, string directory)
		{
			List<string[]> options = null;
			options = AddOption(options, "share");
			// The share name and the checked directory path form a single name=path argument, and
			// the following option grants everyone full access.
			options = AddOption(options, shareName + "=" + ProcessHelper.CheckAndWrapCommandPath(directory));
			options = AddOption(options, "/grant:everyone,full");

			return Execute(options);
		}
	}
}
