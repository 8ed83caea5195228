/*
 * Hands the EN item type to the base factory's RegisterType in Initialize, and maps the EN country
 * code to that type's GUID in GetTypeID.
 */
namespace SyneLin.Services.DataProvider._50_BridgeLoadRating.Lib
{
    using GALVENO;
    using SyneLin.WsLib.PlugIn;
    using System;
    using Unity;

    public class BLRDataFactory : WsLibFactory<BLRDataItem>
    {
        public BLRDataFactory(IUnityContainer container)
            : base(container)
        {
        }

        protected override void Initialize()
        {
            //register the data type for each code you want to use

            base.RegisterType(typeof(BLRDataItemEN));
        }

        public Guid GetTypeID(CountryCode code)
        {
            switch (code)
            {
                case CountryCode.EN:
                    return typeof(BLRDataItemEN).GUID;

                default:
                    break;
            }

            // Every code except EN, SIA included, returns Guid.Empty here, since only EN has a
            // mapped type.
            return Guid.Empty;
        }
    }
}
