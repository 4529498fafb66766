/*
 * Event arguments that carry a target SampleState, which is fixed at construction and can only be
 * read through TargetState afterwards.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
	using System;






	using System.Windows.Forms;







	using LabXpertDmuClient.Properties;




	using Quavito.Hematology.ClientCommonTypes;



	using System.Net.Sockets;

	using Quavito.Hematology.Utility;



	using Quavito.Hematology.CommonComponents;

	using Quavito.Hematology.LabXpertServices;



	public  class ShiftStateArgs : EventArgs
	{
		public ShiftStateArgs(SampleState targetState)

		{

			TargetState = targetState;

		}


		public SampleState TargetState { get; private set; }
	}

}
