/*
 * Hands the EN and SIA reduction item types to the base factory's RegisterType in Initialize, and
 * maps a country code to the GUID of the matching item type in GetTypeID.
 */
namespace SyneLin.Services.DataProvider.Reduction.Lib
{
    using GALVENO;
    using SyneLin.WsLib.PlugIn;
    using System;
    using Unity;

    public class ReductionFactory : WsLibFactory<ReductionItem>
    {
        public ReductionFactory(IUnityContainer container)
            : base(container)
        {
        }

        protected override void Initialize()
        {
            //register the data type for each code you want to use
            base.RegisterType(typeof(ReductionItemEN));
            base.RegisterType(typeof(ReductionItemSIA));
        }

        public Guid GetTypeID(CountryCode code)
        {
            switch (code)
            {
                case CountryCode.EN:
                    return typeof(ReductionItemEN).GUID;
                case CountryCode.SIA:
                    return typeof(ReductionItemSIA).GUID;
                default:
                    break;
            }

            // Codes other than EN and SIA leave the switch and return Guid.Empty, which marks that
            // no item type is mapped.
            return Guid.Empty;
        }
    }
}
