// Stand-in for Tekla Structures' BaseWeld and Weld (host API, not served): a weld between two objects.
namespace Tekla.Structures.Model
{
    public abstract class BaseWeld : ModelObject
    {
        public ModelObject MainObject { get; set; }
        public ModelObject SecondaryObject { get; set; }
        public WeldTypeEnum TypeAbove { get; set; }
        public WeldTypeEnum TypeBelow { get; set; }
        public double SizeAbove { get; set; }
        public double SizeBelow { get; set; }

        public Solid GetSolid() => new Solid(this);

        public enum WeldTypeEnum
        {
            WELD_TYPE_NONE,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT,
            WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WELD_TYPE_BEVEL_BACKING,
        }
    }

    public class Weld : BaseWeld { }
}
