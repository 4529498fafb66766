/*
 * Subclasses MRMessageBox without additions, forwarding only the parameterless constructor.
 */
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient.View
{
	public class MRMessageBoxEx : MRMessageBox
	{
		public MRMessageBoxEx() : base() { }
	}
}
