/*
 * Supplies small predicate and conversion methods for DRResult2DPresenter. They are grouped in
 * DelegateCache and in several single-field context classes, whose methods match result nodes by
 * comparing a key read from each node with a key read from a stored vertex, point or element. Each
 * context class keeps its state in public fields that its methods read on every call, so those
 * fields must be set before any method runs. DrawContext maps a point through a 2D matrix and
 * takes the third output value straight from the input point. DelegateCache methods are thin
 * forwards to shared delegates, and many differently named methods route to the same delegate.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Presentation2D;
using GALVENO.PresentationStrategy;
using CI.ServicesPresentTypes;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using Singletons;
using System;
using System.Windows;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Forwards to the shared vertex-number delegate. Every method in this class that takes
            /// an IVertex and returns int does exactly the same (the Read, Find, Lookup, Resolve,
            /// Fetch and Load variants), so changing that delegate changes all of them at once.
            /// </summary>
            internal int GetVertexNumber(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            /// <summary>
            /// Identity conversion: IVertex converts implicitly to IPoint3D, so the same object is
            /// returned rather than a new point. Every IVertex-to-IPoint3D method in this class
            /// behaves identically.
            /// </summary>
            internal IPoint3D VertexAsPoint2(IVertex vertex)
            {
                return vertex;
            }

            /// <summary>
            /// The 'as' cast yields null when the point does not implement IModelItem, and that
            /// null goes to the delegate unchanged. Every IPoint3D-to-int method in this class
            /// forwards the same way to the same delegate.
            /// </summary>
            internal int GetPointNumber(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            /// <summary>
            /// Any part that is not a Wall2D passes, including null, because 'is' is false for
            /// null. A wall passes only when the wall delegate returns false. IsMemberAccepted,
            /// IsMemberAllowed, IsMemberVisible, IsMemberShown, IsMemberKept and IsMemberAvailable
            /// apply this identical test.
            /// </summary>
            internal bool IsMemberIncluded(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                // The 'as' cast cannot give null here, because the type test above has already
                // succeeded.
                return !CedarHolder.Invoke(part as Wall2D);
            }

            internal int ReadVertexNumber(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D ViewVertexAsPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int ReadPointNumber(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            /// <summary>
            /// Returns its argument unchanged. PassThroughPoint, KeepPoint, ReturnPoint, HandPoint
            /// and PassPointOn are interchangeable.
            /// </summary>
            internal IPoint3D PassThroughPoint(IPoint3D point)
            {
                return point;
            }

            internal int FindVertexNumber(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D CastVertexToPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int FindPointNumber(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal bool IsMemberAccepted(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                return !CedarHolder.Invoke(part as Wall2D);
            }

            internal bool IsMemberAllowed(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                return !CedarHolder.Invoke(part as Wall2D);
            }

            internal int LookupPointNumber(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal IPoint3D KeepPoint(IPoint3D point)
            {
                return point;
            }

            internal int LookupVertexNumber(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D WrapVertexAsPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int ResolvePointNumber(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal bool IsMemberVisible(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                return !CedarHolder.Invoke(part as Wall2D);
            }

            internal int ResolveVertexNumber(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D ExposeVertexAsPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int ResolvePointIndex(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal IPoint3D ReturnPoint(IPoint3D point)
            {
                return point;
            }

            internal int GetVertexIndex2(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D ProjectVertexAsPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int GetPointIndex(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal bool IsMemberShown(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                return !CedarHolder.Invoke(part as Wall2D);
            }

            internal int ReadVertexIndex2(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D ConvertVertexToPoint2(IVertex vertex)
            {
                return vertex;
            }

            internal int ReadPointIndex(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal IPoint3D HandPoint(IPoint3D point)
            {
                return point;
            }

            internal int FetchVertexIndex(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D ViewVertexPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int FetchPointIndex(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal bool IsMemberKept(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                return !CedarHolder.Invoke(part as Wall2D);
            }

            internal int FindPointIndex(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal IPoint3D PassPointOn(IPoint3D point)
            {
                return point;
            }

            internal int LoadVertexIndex(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D LoadVertexPoint(IVertex vertex)
            {
                return vertex;
            }

            internal int LoadPointIndex(IPoint3D point)
            {
                return InstanceHolder0673.Invoke(point as IModelItem);
            }

            internal int ReadVertexOrdinal(IVertex vertex)
            {
                return InstanceHolder0855.Invoke(vertex);
            }

            internal IPoint3D ReadVertexPoint(IVertex vertex)
            {
                return vertex;
            }

            internal bool IsMemberAvailable(MemberPart2D part)
            {
                if (!(part is Wall2D))
                {
                    return true;
                }
                return !CedarHolder.Invoke(part as Wall2D);
            }

            /// <summary>
            /// The minimum-named checks (Present, Set, Reached, Limited) all pass the value to this
            /// one delegate, so they always agree with each other for the same call.
            /// </summary>
            internal bool IsMinimumPresent(MinMaxValue2D value)
            {
                return InstanceHolder0594.Invoke(value);
            }

            internal bool IsMinimumSet(MinMaxValue2D value)
            {
                return InstanceHolder0594.Invoke(value);
            }

            /// <summary>
            /// Uses a different delegate from the minimum-named checks. IsMaximumSet,
            /// IsMaximumReached and IsMaximumLimited forward here identically.
            /// </summary>
            internal bool IsMaximumPresent(MinMaxValue2D value)
            {
                return SingletonHolder293.Invoke(value);
            }

            internal bool IsMaximumSet(MinMaxValue2D value)
            {
                return SingletonHolder293.Invoke(value);
            }

            internal bool IsMinimumReached(MinMaxValue2D value)
            {
                return InstanceHolder0594.Invoke(value);
            }

            internal bool IsMinimumLimited(MinMaxValue2D value)
            {
                return InstanceHolder0594.Invoke(value);
            }

            internal bool IsMaximumReached(MinMaxValue2D value)
            {
                return SingletonHolder293.Invoke(value);
            }

            internal bool IsMaximumLimited(MinMaxValue2D value)
            {
                return SingletonHolder293.Invoke(value);
            }
        }

        private sealed class DrawContext
        {
            /// <summary>
            /// Passed by ref to the transform delegate. A property cannot be passed by ref, so
            /// turning this into a property would not compile.
            /// </summary>
            public System.Windows.Media.Matrix TransformMatrix;

            internal IPoint3D ProjectPoint(IPoint3D point)
            {
                // Two values read from the input point form a WPF Point, which is then transformed
                // with TransformMatrix.
                System.Windows.Point projected = StaticHolder118.Call(ref TransformMatrix, new System.Windows.Point(SingletonHolder1202.Invoke(point), ServiceHolder041.Invoke(point)));
                // The first two output values come from the transformed point, read through
                // delegates that take it by ref. The third comes from the original point, so the
                // matrix never affects it.
                return JuniperReader.Call(SingletonHolder0983.Call(ref projected), GraniteBeacon.Call(ref projected), SingletonHolder692.Invoke(point));
            }

            internal IPoint3D ProjectPointAgain(IPoint3D point)
            {
                // Same steps as ProjectPoint. Keep the two in step, or points projected through
                // either method will stop agreeing.
                System.Windows.Point projected = StaticHolder118.Call(ref TransformMatrix, new System.Windows.Point(SingletonHolder1202.Invoke(point), ServiceHolder041.Invoke(point)));
                return JuniperReader.Call(SingletonHolder0983.Call(ref projected), GraniteBeacon.Call(ref projected), SingletonHolder692.Invoke(point));
            }
        }

        private sealed class ElementContext
        {
            /// <summary>
            /// Must be assigned before any matcher runs, because every matcher reads it on each
            /// call.
            /// </summary>
            public IFemElement2D Element;

            /// <summary>
            /// A node matches when its key equals the value SharedInstanceHolder135 reads from
            /// Element. The other three matchers compare the same node key against values from
            /// three other delegates.
            /// </summary>
            internal bool MatchesElementType(ResultNode node)
            {
                return Sentinel115.Invoke(node) == SharedInstanceHolder135.Invoke(Element);
            }

            internal bool MatchesElementKind(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder117.Invoke(Element);
            }

            internal bool MatchesElementClass(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder1262.Invoke(Element);
            }

            internal bool MatchesElementGroup(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder119.Invoke(Element);
            }
        }

        private sealed class PolyElementContext
        {
            public IFemElement2DPoly PolyElement;

            /// <summary>
            /// Keys on the whole polygonal element, unlike IndexedPolyFilter, which derives its key
            /// from the element together with an index.
            /// </summary>
            internal bool MatchesPolyElement(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder1194.Invoke(PolyElement);
            }
        }

        private sealed class IndexedPolyFilter
        {
            public int Index;
            /// <summary>
            /// Dereferenced as PolyFilter.PolyElement on every match, so it must be non-null or the
            /// call throws NullReferenceException.
            /// </summary>
            public PolyElementContext PolyFilter;

            internal bool MatchesIndexedPolyNode(ResultNode node)
            {
                // The key is built in two steps: a value is read from the polygonal element, then
                // combined with Index by Sentinel051. Nodes are therefore selected by element and
                // Index together.
                return Sentinel115.Invoke(node) == Sentinel051.Invoke(SingletonHolder1336.Invoke(PolyFilter.PolyElement), Index);
            }
        }

        private sealed class NodeMatchByPoint
        {
            public IPoint3D Point;

            internal bool MatchesVertexModelItem(ResultNode node)
            {
                // The early return means the flag delegate is consulted only after the keys match.
                // For example, a node with key 12 and a point numbered 12 is accepted only if the
                // flag is true. VertexMatch requires the flag to be false instead.
                if (Sentinel115.Invoke(node) == InstanceHolder0673.Invoke(Point as IModelItem))
                {
                    return InstanceHolder1235.Invoke(node);
                }
                return false;
            }
        }

        private sealed class VertexMatch
        {
            public IVertex Vertex;

            internal bool MatchesUnmarkedVertexNode(ResultNode node)
            {
                // Mirrors NodeMatchByPoint: it takes its key from the vertex-number delegate and
                // accepts a key-matching node only when its flag is false.
                if (Sentinel115.Invoke(node) == InstanceHolder0855.Invoke(Vertex))
                {
                    return !InstanceHolder1235.Invoke(node);
                }
                return false;
            }
        }

        /// <summary>
        /// Duplicates ElementContext's four matchers one for one, calling the same delegates. Edit
        /// both classes together so that the two sets of results stay identical.
        /// </summary>
        private sealed class ElementMatch
        {
            public IFemElement2D Element;

            internal bool MatchesFaceElement(ResultNode node)
            {
                return Sentinel115.Invoke(node) == SharedInstanceHolder135.Invoke(Element);
            }

            internal bool MatchesFaceKind(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder117.Invoke(Element);
            }

            internal bool MatchesFaceClass(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder1262.Invoke(Element);
            }

            internal bool MatchesFaceGroup(ResultNode node)
            {
                return Sentinel115.Invoke(node) == InstanceHolder119.Invoke(Element);
            }
        }

        private sealed partial class ElementMatchClosure
        {
            /// <summary>
            /// Public field set by whoever creates the instance. It has no initialiser, so it is
            /// null until assigned.
            /// </summary>
            public IFemElement2DPoly Element;
        }
    }
}
