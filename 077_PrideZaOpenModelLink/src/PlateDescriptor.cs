using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;

namespace PrideZa.OpenModelLink
{
	/// <summary>
	///     Object for data about openmodel plate
	/// </summary>
	internal class PlateDescriptor
    {
        /// <summary>
        /// Pairs an openmodel plate with its steel material.
        /// </summary>
        internal PlateData Plate { get; set; }
        internal MatSteel Material { get; set; }
    }
}
