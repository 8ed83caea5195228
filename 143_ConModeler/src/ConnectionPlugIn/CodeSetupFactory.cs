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

		/// <summary>The id of the setup item of the project's design code; Guid.Empty for a code with none.</summary>
		public Guid GetTypeID(CodeType code)
		{
			switch (code)
			{
			case CodeType.EN:
			case CodeType.ECEN:
				return base.GetTypeID(typeof(CodeSetupItemEN));
			case CodeType.AISC:
				return base.GetTypeID(typeof(CodeSetupItemAISC));
			}
			return Guid.Empty;
		}
	}
}
