/*
 * Registers the two concrete setup item types with the library factory during initialization, and
 * maps a country code to the GUID of the matching item type.
 */
using GALVENO;
using CI.BasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using Unity;
using System;
namespace SyneLin.Services.DataProvider.Results.Lib
{
    public class ConSetupFactory :
             WsLibFactory<ConSetupItem>
    {
        public ConSetupFactory(IUnityContainer container) :
             base(container) { }

        protected override void Initialize()
        {
            RegisterType(typeof(ConSetupItemEN));
            RegisterType(typeof(ConSetupItemSIA));
        }

        public Guid GetTypeID(CountryCode code)
        {
            switch (code)
            {
                case CountryCode.EN:
                    // Type.GUID comes from the type's GuidAttribute when it has one.
                    return typeof(ConSetupItemEN).GUID;
                case CountryCode.SIA:
                    return typeof(ConSetupItemSIA).GUID;
                // Any country code other than these two falls back to Guid.Empty.
                default:
                    return Guid.Empty;
            }
        }
    }
}
