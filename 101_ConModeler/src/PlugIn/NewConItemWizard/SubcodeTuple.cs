/*
 * Pairs an AmericanSubcode value with a display name; both stay settable after construction.
 */
using SyneLin.WsLibCssService;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public class SubcodeTuple
	{
		public SubcodeTuple(string name, AmericanSubcode subcode)
		{
			DisplayName = name;
			Subcode = subcode;
		}

		public string DisplayName { get; set; }

		public AmericanSubcode Subcode { get; set; }
	}
}
