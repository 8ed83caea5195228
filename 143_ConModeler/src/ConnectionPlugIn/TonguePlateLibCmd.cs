using System.Runtime.InteropServices;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The tongue plate command of the version before TonguePlateLibCmd2, under its own id, so that
	/// the operations stored under that id still open: it works as TonguePlateLibCmd2 does.
	/// </summary>
	[Guid("a2b89329-ece7-4e70-b814-93d51ee922e6")]
	public class TonguePlateLibCmd : TonguePlateLibCmd2
	{
		public TonguePlateLibCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider)
		{
		}
	}
}
