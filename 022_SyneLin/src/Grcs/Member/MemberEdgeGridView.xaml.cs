/*
 * Typed grid view listing edge cover view models through the DiGridView base.
 */
using SyneLin.WsBase.Controls;

namespace SyneLin.Grcs.Member
{
	public class MemberEdgeGridView : DiGridView<MemberGrcsCssEdgeCoverVM>
	{
		public MemberEdgeGridView()
		{
		}
	}
}
