/*
 * Internal record grouping an id, a name, a material object and its material type.
 */
namespace SyneLin.TeklaLink
{
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.WsLibCssService;
    using System;

    internal class MaterialDescriptor
    {
        internal int IdeaId { get; set; }

        internal string Name { get; set; }

        internal IMaterial Material { get; set; }

        internal MaterialType Type { get; set; }
    }
}
