/*
 * Holds small accessor and predicate helpers used by the dispatcher. SelectorCache forwards single
 * Rbe2 or constraint calls to Singletons delegates, or returns its argument. PolyLineFilter and
 * MaterialDiagramEntry each carry one field that must be assigned before their match method is
 * used as a predicate.
 */
using AnalysisModel;
using CI.Geometry3D;
using SyneLin.Connections.Structure;
using System.Collections.Generic;

namespace PrideZa.AnalysisModelCreatorStructure
{
    /// <summary>
    /// Structure analysis dispatcher
    /// </summary>
    public partial class StructureAnalysisDispatcher
    {
        internal sealed partial class SelectorCache
        {
            /// <summary>
            /// Returns its argument unchanged; the other Resolve methods behave the same way.
            /// </summary>
            internal Rbe2 ResolveFirstRbe2(Rbe2 rbe2)
            {
                return rbe2;
            }

            /// <summary>
            /// GetRbe2Id, GetRbe2Index and GetRbe2Number all call Holder131, so they give the same
            /// value for the same Rbe2.
            /// </summary>
            internal int GetRbe2Id(Rbe2 rbe2)
            {
                return Singletons.Holder131.Invoke(rbe2);
            }

            internal Rbe2 ResolveSecondRbe2(Rbe2 rbe2)
            {
                return rbe2;
            }

            internal int GetRbe2Index(Rbe2 rbe2)
            {
                return Singletons.Holder131.Invoke(rbe2);
            }

            internal Rbe2 ResolveThirdRbe2(Rbe2 rbe2)
            {
                return rbe2;
            }

            internal bool IsNotFixedConstraint(ISinglePointConstraint constraint)
            {
                // True exactly when ServiceHolder61 returns false for the constraint.
                return !Singletons.ServiceHolder61.Invoke(constraint);
            }

            internal int GetConstraintId(ISinglePointConstraint constraint)
            {
                return Singletons.Holder027.Invoke(constraint);
            }

            internal int GetRbe2Number(Rbe2 rbe2)
            {
                return Singletons.Holder131.Invoke(rbe2);
            }

            internal Rbe2 ResolveFourthRbe2(Rbe2 rbe2)
            {
                return rbe2;
            }
        }

        internal sealed class PolyLineFilter
        {
            public IPolyLine3D loadPolyLine;

            internal bool MatchesPolyLine(IMemberInSubstructureModel member)
            {
                // Casting both sides to object forces a reference comparison, so this is true only
                // when the polyline reached from the member is the very instance held in
                // loadPolyLine.
                return (object)Singletons.PolyLineHolder.Invoke(Singletons.ServiceHolder82.Invoke(member)) == (object)loadPolyLine;
            }
        }

        internal sealed class MaterialDiagramEntry
        {
            public IMaterialDiagram matDiagram;

            internal bool MatchesMaterialDiagram(KeyValuePair<GALVENO.StructModel.Libraries.Material.IMaterial, int> entry)
            {
                // The entry is passed by ref, but a KeyValuePair parameter is already a copy, so
                // the caller's entry is not touched.
                return Singletons.SingletonHolder076.InvokeStatic(ref entry) == Singletons.Holder086.Invoke(matDiagram);
            }
        }
    }
}
