using System;
using GALVENO.StructModel.Libraries.Material;

using SyneLin.WsLibCssService;

namespace PrideZa.OpenModelLink
{
	/// <summary>
	///     Object for storage all data about beam/plate cross section material
	/// </summary>
	internal class MaterialDescriptor
    {
        /// <summary>
        /// Pairs the numeric id and name with the library material and its material type.
        /// </summary>
        internal int IdeaId { get; set; }
        internal String Name { get; set; }
        internal IMaterial Material { get; set; }

        internal MaterialType MaterialType { get; set; }
    }
}
