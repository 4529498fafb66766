/*
 * Pairs two text heights, the upper one stored as First and the lower one as Second, with named
 * read-only accessors.
 */
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
	class NodeInfoTextHeight : Pair<int , int>
	{
		public NodeInfoTextHeight(int srcNodeTextHeightUp, int srcNodeTextHeightBelow) : base(srcNodeTextHeightUp, srcNodeTextHeightBelow)
		{
		}

		public int NodeTextHeightUp { get { return First; } }
		public int NodeTextHeightBelow { get { return Second; } }
	}
}
