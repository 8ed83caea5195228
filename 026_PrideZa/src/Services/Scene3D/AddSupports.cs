/*
 * Builds the 3D scene's support and hinge symbols from the members held in the presentation data's
 * storage. ExecuteTask first removes from target whatever the previous run recorded in cache, then
 * stores the longest member polyline length in setup.DrawingSizes. It then adds point supports
 * found at member segment ends, and hinge glyphs at member ends. The order matters: hinge sizing
 * reads MaxMemberLength, which is written just before. Every item added to target is also appended
 * to cache, so the next run can take it out again.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using CI.Common.CheckMember;
using CI.DataModel;
using SyneLin.Presentation.Scene3D;
using PrideZa.Store.Presentation;
using SyneLin.ConnectionPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace PrideZa.Services.Scene3D
{
    public class AddSupports : ISceneBuilderTask<IPresentationData, SceneBuilderSetup>
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public AddSupports()
        {
        }

        /// <inheritdoc />
        public void ExecuteTask(IPresentationData source, SceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Taking out the items of the previous run before adding new ones keeps repeated runs
            // from stacking duplicate symbols in target.
            if (cache.Count > 0)
            {
                bool removed = target.RemoveItems(cache);
                cache.Clear();
            }

            IContainerStorage storage = source.Storage;
            if (storage.TryGetContainer(out IContainer<IMember1D> members1DContainer))
            {
                // Starts at negative infinity so the first member always sets the maximum; with an
                // empty member container it stays negative infinity, which the hinge sizing later
                // clamps to 1 through Math.Max.
                double maxSupportSegmentLength = double.NegativeInfinity;
                foreach (var member in members1DContainer)
                {
                    double segmentLegth = member.GetPolyline().Length;
                    // Lengths are compared with a 1E-10 tolerance rather than exactly.
                    if (segmentLegth.IsGreater(maxSupportSegmentLength, 1E-10))
                    {
                        maxSupportSegmentLength = segmentLegth;
                    }
                }

                setup.DrawingSizes.MaxMemberLength = maxSupportSegmentLength;

                AddSupportElementsToScene(storage, members1DContainer, target, cache);
                AddHingeElementsToScene(storage, members1DContainer, setup, target, cache);
            }

            if(storage.TryGetContainer(out IContainer<IRigidLink> rigidLinks))
            {
                rigidLinks.FirstOrDefault();
            }
        }

        /// <summary>
        /// Generates support elements
        /// </summary>
        /// <param name="storage">container storage</param>
        /// <param name="members1DContainer">container with members</param>
        /// <param name="target">target</param>
        /// <param name="cache">cache</param>
        private void AddSupportElementsToScene(IContainerStorage storage, IContainer<IMember1D> members1DContainer, IDataModel target, List<IModelItem> cache)
        {
            // Supports are looked up only through member segment end points, so a support whose
            // Reference is not such a point is never added to the scene.
            if (storage.TryGetContainer(out IContainer<IPointSupportNode> supportContainer))
            {
                if (supportContainer.Any())
                {
                    List<IPointSupportNode> scenePointSupports = new List<IPointSupportNode>();

                    foreach (var member in members1DContainer)
                    {
                        IEnumerable<IPoint3D> renferencePoints = member.GetPolyline().Segments.SelectMany(s => new IPoint3D[] { s.Point1, s.Point2 });

                        foreach (var point in renferencePoints)
                        {
                            // The first support whose Reference equals the point is taken, so each
                            // point yields at most one support.
                            IPointSupportNode support = supportContainer.FirstOrDefault(s => s.Reference == point);
                            if (support != null && !scenePointSupports.Contains(support))
                            {
                                // A support reached from several members or shared segment points
                                // is added only once.
                                scenePointSupports.Add(support);
                            }
                        }
                    }

                    if (scenePointSupports != null && scenePointSupports.Count > 0)
                    {
                        foreach (var supportToAdd in scenePointSupports)
                        {
                            target.AddItem(supportToAdd);
                            cache.Add(supportToAdd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates hinge elements
        /// </summary>
        /// <param name="storage">container storage</param>
        /// <param name="members1DContainer">container with members</param>
        /// <param name="setup">scene biulding setup</param>
        /// <param name="target">target</param>
        /// <param name="cache">cache</param>
        private void AddHingeElementsToScene(IContainerStorage storage, IContainer<IMember1D> members1DContainer, SceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (storage.TryGetContainer(out IContainer<IHingeElement1D> hingeContainer) && storage.TryGetContainer(out IContainer<IDesignMember> designMembers))
            {
                // Symbol size scales with the longest member, but never drops below the size for
                // length 1. For example, a maximum of 400 gives lineSize 2, lenght1 1 and lenght2
                // 8, while 0.5 or negative infinity gives lineSize 0.005.
                double lineSize = Math.Max(1d, setup.DrawingSizes.MaxMemberLength) * 0.005;
                double lenght1 = lineSize * 0.5;
                double lenght2 = lineSize * 4;
                Color colorMX = Color.FromRgb(255, 0, 0);
                // Tuple order is colour, cone radius, cone length, tube radius, which is how
                // AddHingeElement reads Item1 to Item4.
                var size = (colorMX, lineSize, lenght1, lenght2);

                // Each entry pairs the member, its hinge and the point where the hinge sits. The
                // init hinge takes the first element's start point and the end hinge the last
                // element's end point; a member without elements gives a null point.
                var initSider = members1DContainer.Where(m => m.InitHinge() != null).Select(m => (m, m.InitHinge(), m.Elements?.FirstOrDefault()?.Segment.Point1));
                var endSider = members1DContainer.Where(m => m.EndHinge() != null).Select(m => (m, m.EndHinge(), m.Elements?.LastOrDefault()?.Segment.Point2));

                // Union also drops any duplicate tuples between the two sides.
                foreach (var hinge in initSider.Union(endSider))
                {
                    // Null when no design member contains this member.
                    IDesignMember designMember = designMembers.FirstOrDefault(dm => dm.Members.Contains(hinge.m));

                    HingeTypeInDirrection hingeUx = hinge.Item2.Ux;
                    HingeTypeInDirrection hingeUy = hinge.Item2.Uy;
                    HingeTypeInDirrection hingeUz = hinge.Item2.Uz;
                    HingeTypeInDirrection hingeFix = hinge.Item2.Fix;
                    HingeTypeInDirrection hingeFiy = hinge.Item2.Fiy;
                    HingeTypeInDirrection hingeFiz = hinge.Item2.Fiz;

                    // A direction counts as hinged when either its translation or its rotation is
                    // not None. Each hinged direction adds its own element, so one hinge can yield
                    // up to three.
                    bool isHingeX = hingeUx != HingeTypeInDirrection.None || hingeFix != HingeTypeInDirrection.None;
                    bool isHingeY = hingeUy != HingeTypeInDirrection.None || hingeFiy != HingeTypeInDirrection.None;
                    bool isHingeZ = hingeUz != HingeTypeInDirrection.None || hingeFiz != HingeTypeInDirrection.None;

                    // The coordinate system is taken at parameter 0 for both ends; the end-side
                    // branches negate the axes and offsets instead.
                    IMatrix44 hingeLcs = hinge.m.GetLocalCoordinateSystem(0d);
                    IMatrix44 lcs = null;
                    Vector3D movedVector = new Vector3D();

                    if (isHingeX)
                    {
                        // Tells the start-side hinge from the end-side one, so that the end-side
                        // symbol is mirrored back into the member.
                        if (hinge.Item2 == hinge.m.InitHinge())
                        {
                            lcs = MatrixExtensionHelper.Combine(hingeLcs.AxisY, hingeLcs.AxisZ);
                            // The X symbol is pushed along the member by lenght2 minus lenght1,
                            // for example 8 − 1 = 7 with the sizes above.
                            movedVector = hingeLcs.AxisX * (lenght2 - lenght1);
                        }
                        else
                        {
                            lcs = MatrixExtensionHelper.Combine(-1d * hingeLcs.AxisY, hingeLcs.AxisZ);
                            movedVector = -hingeLcs.AxisX * (lenght2 - lenght1);
                        }
                        // The colour in the shared size tuple is overwritten before each call:
                        // half-transparent red for X, green for Y and blue for Z.
                        size.colorMX = Color.FromArgb(127, 255, 0, 0);
                        AddHingeElement(hinge, size, lcs, movedVector, designMember, target, cache);
                    }
                    if (isHingeY)
                    {
                        if (hinge.Item2 == hinge.m.InitHinge())
                        {
                            lcs = MatrixExtensionHelper.Combine(hingeLcs.AxisX, hingeLcs.AxisZ);
                            // The Y symbol is offset by lenght2 along the member and by half of it
                            // sideways along Y, for example 8 and 4.
                            movedVector = hingeLcs.AxisX * lenght2 + hingeLcs.AxisY * lenght2 / 2d;
                        }
                        else
                        {
                            lcs = MatrixExtensionHelper.Combine(-1d * hingeLcs.AxisX, hingeLcs.AxisZ);
                            movedVector = -hingeLcs.AxisX * lenght2 - hingeLcs.AxisY * lenght2 / 2d;
                        }
                        size.colorMX = Color.FromArgb(127, 0, 128, 0);
                        AddHingeElement(hinge, size, lcs, movedVector, designMember, target, cache);
                    }
                    if (isHingeZ)
                    {
                        if (hinge.Item2 == hinge.m.InitHinge())
                        {
                            lcs = MatrixExtensionHelper.Combine(hingeLcs.AxisX, hingeLcs.AxisY);
                            // The Z symbol goes lenght2 along the member and half of it against Z;
                            // the end side reverses both.
                            movedVector = hingeLcs.AxisX * lenght2 - hingeLcs.AxisZ * lenght2 / 2d;
                        }
                        else
                        {
                            lcs = MatrixExtensionHelper.Combine(-1d * hingeLcs.AxisX, hingeLcs.AxisY);
                            movedVector = -hingeLcs.AxisX * lenght2 + hingeLcs.AxisZ * lenght2 / 2d;
                        }
                        size.colorMX = Color.FromArgb(127, 0, 0, 255);
                        AddHingeElement(hinge, size, lcs, movedVector, designMember, target, cache);
                    }
                }
            }
        }

        private void AddHingeElement((IMember1D, IHingeElement1D, IPoint3D) hinge, (Color, double, double, double) size, IMatrix44 hingeLcs, Vector3D movedVector, IDesignMember designMember, IDataModel target, List<IModelItem> cache)
        {
            // The hinge point is converted with ToCentimetersPoint and then shifted by
            // movedVector, so the glyph sits beside the joint rather than on it.
            Point3D origin = hinge.Item3.ToCentimetersPoint();
            Point3D directionPoint = origin;
            directionPoint.Id = (hinge.Item3 as IModelItem)?.Id ?? 0;
            origin.Move(movedVector);
            // Size values map as cone radius = lineSize, cone length = lenght1 and tube radius =
            // lenght2.
            HingeElementVM hingeItem = new HingeElementVM
            {
                BarUniqueId = hinge.Item1.Id,
                BarInfo = hinge.Item2,
                DesignMember = designMember,
                Origin = origin,
                CenterAxis = hingeLcs,
                Color = size.Item1,
                ConeRadius = size.Item2,
                ConeLength = size.Item3,
                TubeRadius = size.Item4,
            };
            target.AddItem(hingeItem);
            cache.Add(hingeItem);
        }
    }
}
