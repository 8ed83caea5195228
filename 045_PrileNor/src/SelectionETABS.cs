using System.Collections.Generic;

namespace PrileNor
{
    /// <summary>
    /// The names of the ETABS objects selected in the model: joints and frames.
    /// </summary>
    public class SelectionETABS
    {
        public List<string> SelNodes { get; set; } = new List<string>();

        public List<string> SelBeams { get; set; } = new List<string>();
    }
}
