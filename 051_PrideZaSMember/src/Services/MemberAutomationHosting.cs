namespace PrideZa.SMember.Services
{
	using PrideZa.Plugin;
	using PrideZa.Diagnostics;
	using PrideZa.Diagnostics.PluginAdapter;
	using PrideZa.Public;

		/// <summary>
	/// Represent hosting of the automation service.
	/// </summary>
	public class MemberAutomationHosting : AutomationHosting<IAutomation, IPrideZaApp>
	{
		/// <summary>
		/// This logger name is also used by the gRPC hosting and the service itself, so all three
		/// write to the same log category.
		/// </summary>
		private static readonly IIdeaLogger LOG = LogManager.GetLogger("MemberAutomationService");

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberAutomationHosting"/> class.
		/// </summary>
		/// <param name="hostedService">An hostend service.</param>
		public MemberAutomationHosting(IAutomation hostedService)
			: base(hostedService, new PluginLogger(LOG), "PrideZa.SMember", "MemberAutomationHosting", "PrideZaApp")
		{
			LOG.Info("New MemberAutomationHosting created");
		}
	}
}
