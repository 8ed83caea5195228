/*
 * Registers two country-specific code setup item types with the base factory, then maps a
 * CountryCode to the type ID the base factory gives the matching registered type.
 */
using System;
using GALVENO;
using SyneLin.WsLib.PlugIn;
using PlugIn.SteelService.Lib.CodeSetup;
using Unity;

namespace PlugIn.SteelService.Lib
{
	public class CodeSetupFactory : WsLibFactory<CodeSetupItem>
	{
		internal CodeSetupFactory(IUnityContainer container) : base(container)
		{
		}

		protected override void Initialize()
		{
			base.RegistrationByType(typeof(CodeSetupItemEN));
			base.RegistrationByType(typeof(CodeSetupItemSIA));
		}

		public Guid GetTypeID(CountryCode code)
		{
			switch (code)
			{
			case CountryCode.EN:
				return base.GetTypeID(typeof(CodeSetupItemEN));
			case CountryCode.SIA:
				return base.GetTypeID(typeof(CodeSetupItemSIA));
			}
			// Any country other than EN or SIA gets Guid.Empty rather than an exception.
			return Guid.Empty;
		}
	}
}
