using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    /// Data class for storing anchor information.
    /// </summary>
    internal class AnchorDescriptor
    {
        /// <summary>
        /// CheckModel anchor grid
        /// </summary>
        internal AnchorGrid Anchor { get; set; }

        /// <summary>
        /// CheckModel: anchor material
        /// </summary>
        internal MatConcrete Material { get; set; }
    }
}
