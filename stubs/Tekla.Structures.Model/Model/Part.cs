// Stand-in for Tekla Structures' Part, Profile, Material and Offset (host API, not served): a part
// keeps its profile, material, name and the children (bolts, welds, booleans, rebars) given to it.
using System.Collections;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Part : ModelObject
    {
        public string Name { get; set; } = "";
        public Profile Profile { get; set; } = new Profile();
        public Material Material { get; set; } = new Material();

        public ModelObjectEnumerator GetBolts() => new ModelObjectEnumerator(Model.Objects.All.OfType<BoltGroup>().Where(b => b.PartToBoltTo == this || b.PartToBeBolted == this || b.OtherPartsToBolt.Contains(this)));
        public ModelObjectEnumerator GetWelds() => new ModelObjectEnumerator(Model.Objects.All.OfType<BaseWeld>().Where(w => w.MainObject == this || w.SecondaryObject == this));
        public ModelObjectEnumerator GetBooleans() => new ModelObjectEnumerator(Children.Where(c => c is BooleanPart));
        public ModelObjectEnumerator GetReinforcements() => new ModelObjectEnumerator(Children.OfType<Reinforcement>());
        public ModelObjectEnumerator GetAssemblyReinforcingBars() => GetReinforcements();

        public virtual Solid GetSolid() => GetSolid(Solid.SolidCreationTypeEnum.NORMAL);
        public virtual Solid GetSolid(Solid.SolidCreationTypeEnum type) => new Solid(this);

        /// <summary>The part's reference line: start and end (with the offsets when withCutsFittings is false no offsets apply).</summary>
        public virtual ArrayList GetCenterLine(bool withCutsFittings) => new ArrayList(ReferencePoints().Select(p => (object)new Point(p)).ToList());

        internal abstract Point[] ReferencePoints();
    }

    public class Profile
    {
        public string ProfileString { get; set; } = "";
    }

    public class Material
    {
        public string MaterialString { get; set; } = "";
    }

    public class Offset
    {
        public double Dx { get; set; }
        public double Dy { get; set; }
        public double Dz { get; set; }
    }

    public class BooleanPart : ModelObject
    {
        public Part OperativePart { get; set; }
        public BooleanTypeEnum Type { get; set; }

        // 0: a boolean whose type was not set
        public enum BooleanTypeEnum { BOOLEAN_CUT = 1 }
    }
}
