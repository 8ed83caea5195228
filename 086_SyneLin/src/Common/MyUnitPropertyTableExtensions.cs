using System.Collections.Generic;

namespace SyneLin.Common
{
    /// <summary>Fills a wrapper's unit table (<c>DiWrapper.myUnitPropertyTable</c>).</summary>
    public static class MyUnitPropertyTableExtensions
    {
        /// <summary>Gives the property the unit; a second call for the same property replaces the first.</summary>
        public static void AddUnitInfo(this Dictionary<string, int> table, string propertyName, MyUnit unit)
        {
            table[propertyName] = (int)unit;
        }
    }
}
