using System.Runtime.InteropServices;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The gusset plate command of the version before GussetLibCmd3, under its own id, so that the
	/// operations stored under that id still open: it works as GussetLibCmd3 does.
	/// </summary>
	[Guid("d585d285-627c-4552-8c5d-b2f507f991d5")]
	public class GussetLibCmd2 : GussetLibCmd3
	{
		public GussetLibCmd2(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider)
		{
		}
	}
}
