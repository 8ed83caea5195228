/*
 * Pairs the plate that does the cutting with a string naming the modified object and a flag saying
 * whether the cut is welded.
 */
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
    internal class CutBeamByBeamDescriptor
    {
        internal PlateData CuttingObject { get; set; }
        internal string ModifiedObject { get; set; }
        internal bool IsWeld { get; set; }
    }
}
