using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>
    /// A wrapper's unit table: the unit number (<see cref="MyUnit"/>) of each shown value, by
    /// property name. It is the table that <c>DiWrapper.myUnitPropertyTable</c> holds.
    /// </summary>
    public class MyUnitPropertyTable : Dictionary<string, int>
    {
    }
}
