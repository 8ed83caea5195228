/*
 * Wraps a library cross section with an integer id and caches its bounding rectangle and that
 * rectangle's middle point, both taken once in the constructor.
 */
using System.Windows;
using GALVENO.StructModel.Libraries.CrossSection;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    ///     Object for storage all data about beam/plate cross section
    /// </summary>
    internal class CssDescriptor
    {
        internal CssDescriptor(int id, ICrossSection css)
        {
            IdeaId = id;
            IdeaCss = css;
            Bounds = css.Bounds;
            // This is the middle of the bounding rectangle, for example Left -10, Width 20, Top 0,
            // Height 40 gives (0, 20); it is not updated if Bounds is reassigned later.
            CenterOfGravity = new Vector(Bounds.Left + 0.5 * Bounds.Width, Bounds.Top + 0.5 * Bounds.Height);
        }

        internal int IdeaId { get; set; }
        internal ICrossSection IdeaCss { get; set; }
        internal Rect Bounds { get; set; }
        internal Vector CenterOfGravity { get; set; }
    }
}
