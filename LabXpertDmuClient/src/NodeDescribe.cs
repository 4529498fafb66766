/*
 * Holds one node's details: an action, the person who handled it, a list of time strings, a list
 * of analysis modes and that mode's source. Each value is set once in the constructor behind a
 * private setter, and the lists are kept by reference, so the caller's later changes show through.
 */
namespace LabXpertDmuClient
{

	using LabXpertDmuClient.Properties;
	using System;
	using System.Collections.Generic;


	using System.Windows.Forms;
	using Quavito.Hematology.ClientCommonTypes;

	using System.Net.Sockets;
	using Quavito.Hematology.Utility;
	using Quavito.Hematology.CommonComponents;
	using Quavito.Hematology.LabXpertServices;

	class NodeDescribe 

	{

		public  NodeDescribe(string action, string actor, List<string> time, List<string> srcAnalyzeMode, string analyseModeSource)

		{

			this.Action = action;

			this.Actor = actor;

			this.Time = time;

			this.AnalyzeMode = srcAnalyzeMode;

			this.AnalyzeModeSource = analyseModeSource;

		}



		public string Action { get; private set; }

		public string Actor { get; private set; }//处理人

		public List<string> Time { get; private set; }//时间



		public List<string> AnalyzeMode { get; private set; }//分析模式

		public string AnalyzeModeSource { get; private set; }//分析模式source

	}
}
