using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	public partial class CheckDispatcherExternal
	{
    /// <summary>
    /// Static, so it is shared by every instance. Each constructor overwrites it with its own
    /// header's subcode, and the last instance built wins.
    /// </summary>
    public static AmericanSubcode AiscSubcode { get; set; }
	}
}
