/*
 * A zone that lists connection parts and has a settable design-values Setting.
 */
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
    public interface IDissipativeZone
    {
        IList<IConnectionPart> DissipativeParts { get; }

        IDissipativeZoneDesignValues Setting { get; set; }
    }
}
