using System;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Makes the connection app's code setup items (EN, AISC; RUS's item is another version, kept out) by the id of their type.
	/// </summary>
	public class CodeSetupFactory : WsLibFactory<CodeSetupItem>
	{
		public CodeSetupFactory(IUnityContainer container) : base(container)
		{
		}

		protected override void Initialize()
		{
			base.RegistrationByType(typeof(CodeSetupItemEN));
			base.RegistrationByType(typeof(CodeSetupItemAISC));
		}

		/// <summary>The id of the setup item of the project's design code family (a code under any of its names); Guid.Empty for a family with none.</summary>
		public Guid GetTypeID(CodeType code)
		{
			switch (code.GetFamily())
			{
			case CodeFamily.EN:
				return base.GetTypeID(typeof(CodeSetupItemEN));
			case CodeFamily.AISC:
				return base.GetTypeID(typeof(CodeSetupItemAISC));
			}
			return Guid.Empty;
		}
	}
}
