using System.Runtime.InteropServices;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The first gusset plate command, under its own id, so that the operations stored under that
	/// id still open: it works as GussetLibCmd3 does.
	/// </summary>
	[Guid("56fef089-6b7e-47c9-81b7-9023c82b5e76")]
	public class GussetLibCmd : GussetLibCmd3
	{
		public GussetLibCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider)
		{
		}
	}
}
