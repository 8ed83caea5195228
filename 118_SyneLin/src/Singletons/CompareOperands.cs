/*
 * Defines three keys that each pair a concrete diagram and a reinforcing-steel diagram with a few
 * numbers, and gives each key a nested equality comparer. Each comparer treats two keys as equal
 * when both diagrams are the same instances by reference and every number lies within its own
 * tolerance through ApproxEqual. Hash codes come only from the two diagrams. Keys whose numbers
 * differ within tolerance therefore still hash alike and reach Equals, where the numbers decide.
 */
using AnalysisModel;
using CI.Math;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// Key made of two material diagrams and three section dimensions; all fields are readonly, so
    /// a key's hash and equality cannot change once it is stored.
    /// </summary>
    class ConcreteMaterialKey
    {
        readonly IMaterialDiagramConcrete concreteDiagram;
        readonly IMaterialDiagram reinfSteelDiagram;
        readonly double sectionX;
        readonly double sectionY;
        readonly double sectionZ;
        public ConcreteMaterialKey(IMaterialDiagramConcrete concrete, IMaterialDiagram reinfSteel, double sectionX, double sectionY, double sectionZ)
        {
            this.concreteDiagram = concrete;
            this.reinfSteelDiagram = reinfSteel;
            this.sectionX = sectionX;
            this.sectionZ = sectionZ;
            this.sectionY = sectionY;
        }

        internal class ConcreteMaterialKeyComparer : IEqualityComparer<ConcreteMaterialKey>
        {
            public bool Equals(ConcreteMaterialKey x, ConcreteMaterialKey y)
            {
                // Two null keys are equal and one null key is unequal to any key, so the field
                // reads below only run on two non-null keys; note the literal 10e-6 is 1e-5.
                if (y == null && x == null) 
                    return true;
                else if (x == null || y == null)
                    return false; 
                else if (x.concreteDiagram == y.concreteDiagram &&
                    x.reinfSteelDiagram == y.reinfSteelDiagram &&
                    x.sectionX.ApproxEqual(y.sectionX, 10e-6) &&
                    x.sectionY.ApproxEqual(y.sectionY, 10e-6) &&
                    x.sectionZ.ApproxEqual(y.sectionZ, 10e-6))
                    return true;
                else
                    return false;
            }

            public int GetHashCode(ConcreteMaterialKey obj)
            {
                // The concrete hash is ORed with the steel hash shifted 16 bits left, e.g. hashes
                // 0x3 and 0x2 give 0x20003; steel bits above the low 16 are shifted out, and the
                // doubles stay out so near-equal dimensions share a hash.
                return (((obj.concreteDiagram as CI.DataModel.IModelItem).GetHashCode()) | ((obj.reinfSteelDiagram as CI.DataModel.IModelItem).GetHashCode()) << 16);
            }
        }

    }

    /// <summary>
    /// Key like ConcreteMaterialKey but typed to a reinforcing-steel diagram, holding area, section
    /// Y, volume and tension values.
    /// </summary>
    class ConcreteSteelKey
    {
        readonly IMaterialDiagramConcrete concreteDiagram;
        readonly IMaterialDiagramReinfSteel reinfSteelDiagram;
        readonly double area;
        readonly double sectionY;
        readonly double vol;
        readonly double vTens;

        public ConcreteSteelKey(IMaterialDiagramConcrete concrete, IMaterialDiagramReinfSteel reinfSteel, double area, double sectionY, double vol , double vTens)
        {
            concreteDiagram = concrete;
            reinfSteelDiagram = reinfSteel;
            this.area = area;
            this.sectionY = sectionY;
            this.vTens = vTens;
            this.vol = vol;
        }

        internal class ConcreteSteelKeyComparer : IEqualityComparer<ConcreteSteelKey>
        {
            public bool Equals(ConcreteSteelKey x, ConcreteSteelKey y)
            {
                // Both null returns true; if only y is null, control falls through to the next
                // check, which returns false.
                if (y == null)
                    if (x == null) 
                        return true;
                // Tolerances differ per field: area and section Y use 10e-6 (1e-5), volume allows
                // 10.0 and vTens 1e-6.
                if (x == null || y == null)
                    return false;
                else
                if (x.concreteDiagram == y.concreteDiagram &&
                    x.reinfSteelDiagram == y.reinfSteelDiagram &&
                    x.area.ApproxEqual(y.area, 10e-6) &&
                    x.sectionY.ApproxEqual(y.sectionY, 10e-6) &&
                    x.vol.ApproxEqual(y.vol, 10.0) &&
                    x.vTens.ApproxEqual(y.vTens, 1e-6))
                    return true;
                else
                    return false;

            }

            public int GetHashCode(ConcreteSteelKey obj)
            {
                // Same bit layout as ConcreteMaterialKeyComparer, so the four numeric fields never
                // change the hash.
                return (((obj.concreteDiagram as CI.DataModel.IModelItem).GetHashCode()) | (((obj.reinfSteelDiagram as CI.DataModel.IModelItem).GetHashCode()) << 16));
            }
        }

    }

    /// <summary>
    /// Holds hook inputs for a bar; only diameter, hook coefficient and stop flag are exposed,
    /// while fraction limit and limit factor are read only by the comparer.
    /// </summary>
    class BarHookSettings
    {
        readonly IMaterialDiagramConcrete concreteDiagram;
        readonly IMaterialDiagram reinfSteelDiagram;
        readonly double diameter;
        readonly double fractionLimit;
        readonly double hookCoeff;
        readonly double limitFactor;
        readonly bool stopAtLimit;

        public double HookCoeff
        {
            get { return hookCoeff; }
        }

        public bool StopAtLimit
        {
            get { return stopAtLimit; }
        }

        public double Diameter
        {
            get { return diameter; }
        }

        public BarHookSettings(IMaterialDiagramConcrete concrete, IMaterialDiagram reinfSteel, double diameter, double fractionLimit, double hookCoeff, double limitFactor, bool stopAtLimit)
        {
            concreteDiagram = concrete;
            reinfSteelDiagram = reinfSteel;
            this.diameter = diameter;
            this.fractionLimit = fractionLimit;
            this.hookCoeff = hookCoeff;
            this.limitFactor = limitFactor;
            this.stopAtLimit = stopAtLimit;

        }

        internal class BarHookSettingsComparer : IEqualityComparer<BarHookSettings>
        {
            public bool Equals(BarHookSettings b1, BarHookSettings b2)
            {
                // Nested null checks work as in ConcreteSteelKeyComparer: two nulls are equal, and
                // one null is unequal.
                if (b2 == null)
                    if (b1 == null)
                        return true;
                // hookCoeff is matched within 1e-3, looser than the other doubles at 1e-5, and
                // stopAtLimit must match exactly.
                if (b1 == null || b2 == null)
                    return false;
                else
                if (b1.concreteDiagram == b2.concreteDiagram &&
                    b1.reinfSteelDiagram == b2.reinfSteelDiagram &&
                    b1.diameter.ApproxEqual(b2.diameter, 10e-6) &&
                    b1.fractionLimit.ApproxEqual(b2.fractionLimit, 10e-6) &&
                    b1.hookCoeff.ApproxEqual(b2.hookCoeff, 1e-3) &&
                    b1.limitFactor.ApproxEqual(b2.limitFactor, 10e-6) &&
                    b1.stopAtLimit == b2.stopAtLimit)
                    return true;
                else return false;

            }

            public int GetHashCode(BarHookSettings bx)
            {
                // Only the two diagrams feed the hash, in the same layout as the other comparers.
                return (((bx.concreteDiagram as CI.DataModel.IModelItem).GetHashCode()) | (((bx.reinfSteelDiagram as CI.DataModel.IModelItem).GetHashCode()) << 16));
            }
        }
    }
}
