/*
 * Groups the data of one folded plate with a list of plate descriptors; neither property is set by
 * default.
 */
using System.Collections.Generic;
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
    internal class FoldedPlateDescriptor
    {
        internal FoldedPlateData FoldedPlate { get; set; }
        internal List<PlateDescriptor> Plates { get; set; }
    }
}
