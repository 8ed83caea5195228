/*
 * Holds system length provider options as settable properties: sway flags for ZZ and YY, switches
 * for LTB use and suppressing buckling investigation, and a maximum buckling length ratio.
 */
namespace GALVENO.Services.Common.ServiceOne
{
    public class SystemLengthProviderData : ISystemLengthProviderData
    {
        public SystemLengthProviderData()
        {
        }

        public bool UseLTBForZZandYZ { get; set; }
        public bool SupressBucklingInvestigation { get; set; }
        public bool SwayZZ { get; set;  }
        public bool SwayYY { get; set; }
        public double MaxRatioBucklingLength { get; set; }
    }
}
