/*
 * Maps the code type given at construction to a matching design-code settings factory, creating a
 * new factory instance on each CreateSettingsFactory call.
 */
using SyneLin.WsLibCssService;

namespace PrideZa.SettingsStore.SettingsFactory
{
    public class SettingsFactoryCreator : ISettingsFactoryCreator
    {
        /// <summary>
        /// Set only by the constructor and never reassigned, so one creator always yields the same
        /// kind of factory.
        /// </summary>
        private CodeType codeType;
        public SettingsFactoryCreator(CodeType codeType)
        {
            this.codeType = codeType;
        }

        public ISettingsFactory CreateSettingsFactory()
        {
            switch (codeType)
            {
                case CodeType.AISC:
                    return new SettingsFactoryAISC();
                case CodeType.CISC:
                    return new SettingsFactoryCISC();
                case CodeType.AUS:
                    return new SettingsFactoryAUS();
                case CodeType.SNIP:
                    return new SettingsFactorySNIP();
                case CodeType.CHN:
                    return new SettingsFactoryCHN();
                case CodeType.IS:
                    return new SettingsFactoryIS();
                case CodeType.HKG:
                    return new SettingsFactoryHKG();
                // Any code type without its own case, including values not listed here, gets the
                // ECEN factory rather than an error.
                default:
                    return new SettingsFactoryECEN();
            }
        }


    }
}
