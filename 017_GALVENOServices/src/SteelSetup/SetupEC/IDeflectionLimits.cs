using System.Collections.Generic;

namespace GALVENO.Services.SteelSetup.SetupEC
{
    /// <summary>
    /// The deflection limits of the steel setup's deflection check, one item a member type.
    /// </summary>
    public interface IDeflectionLimits
    {
        IList<DeflectionLimitItem> Items { get; set; }
    }
}
