/*
 * Builds the scene items that show the loads of one load case on a steel structure model.
 * ExecuteTask first takes back the items it added on the previous run, which are tracked in cache.
 * It then picks a load case and wraps its point loads on lines, line loads and surface loads into
 * view-model items, adding each one to both target and cache. Line and point loads are tied to a
 * member by matching geometry, and the member's local coordinate system at its start orients them.
 * Line loads on concrete sections are split into one item per load direction and moved to the
 * section edge.
 */
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.StructBuilder;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry3D;

namespace PrideZa.SMember
{
    /// <remarks>loads on finite parts of members</remarks>
    class FunctionEventArgs : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// The caller must pass the same cache on every call, because it is the only record of what
        /// was added to target. Nothing new is added unless the model is a steel structure, it has
        /// load cases and the settings hold a LoadCaseId above zero.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, System.Collections.Generic.List<CI.DataModel.IModelItem> cache)
        {
            if (cache.Count > 0)
            {
                // Without this removal, every rebuild would add a second copy of each load item to
                // the scene.
                target.RemoveItems(cache);
                cache.Clear();
            }

            var steelStructure = source.Model as ISteelStructureModel;
            if (steelStructure != null)
            {
                var loadCases = steelStructure.StructuralModel.LoadCases;
                if (loadCases.Count > 0 && source.ResultSettings.LoadCaseId > 0)
                {
                    ILoadCase loadCaseStat = null;
                    var selectedLoadCase = source.SelectedObject as ILoadCase;
                    if (selectedLoadCase != null)
                    {
                        loadCaseStat = loadCases.Find(lc => selectedLoadCase.Id == lc.Id);
                    }

                    // A selected load case wins when its Id exists in the model. Otherwise the
                    // settings Id is used, and if no case has that Id the first case is taken. For
                    // example, with cases 1, 2 and 5 and no selection, LoadCaseId 7 falls back to
                    // case 1.
                    if (loadCaseStat == null)
                    {
                        loadCaseStat = loadCases.Find(lc => source.ResultSettings.LoadCaseId == lc.Id) ?? loadCases[0];
                    }

                    foreach (var load in loadCaseStat.PointLoadsOnLine)
                    {
                        // Resolve member
                        IMemberInSubstructureModel member = GetMemberByLine(load.ReferenceLine, steelStructure);
                        // As a fallback, a continuous member is matched when the geometry of its
                        // connection's first beam is the load's reference line.
                        if (member == null)
                            member = GetContinuousMemberByBeam(load.ReferenceLine, steelStructure);

                        // Ignore non member loads
                        if (member == null)
                            continue;

                        // The transform is null when the member has no IMember1D element.
                        PointLoadOnLineVM pointLoad = new PointLoadOnLineVM(load, loadCaseStat, GetTransformationMatrix(member));
                        target.Add(pointLoad);

                        cache.Add(pointLoad);
                    }

                    foreach (var load in loadCaseStat.LoadsOnLine)
                    {
                        // Resolve member
                        IMemberInSubstructureModel member = GetMemberByLine(load.Geometry ?? load.ReferenceLine, steelStructure);
                        if (member == null)
                            continue;

                        // First() throws when the member has no elements. Only the first element,
                        // and below it the first 1D element, decide whether the section counts as
                        // concrete.
                        var member1D = member.ConnectedMember.Member.Elements.First() as IMember1D;
                        if (member1D != null)
                        {
                            var element = member1D.Elements1D.First();

                            // load on concrete section is split by direction and placed on the edge of the section
                            if (element.CrossSectionBegin.CrossSection.Components.First().Material is IMatConcrete)
                            {
                                // The begin cross-section's bounds give the edge offsets used by
                                // every split item.
                                var bounds = element.CrossSectionBegin.GetBounds();
                                var transf = GetTransformationMatrix(member);

                                // Each local component whose begin or end value is outside a
                                // tolerance of 1e-6 gets its own item. For example, begin (2, 0,
                                // -3) and end (2, 0, 0) give an X item and a Z item, but no Y
                                // item.
                                if (!load.ImpulseBegin.X.IsZero(1e-6) || !load.ImpulseEnd.X.IsZero(1e-6))
                                {
                                    var loadline1 = new LoadOnLine();
                                    loadline1.CopyFrom(load);
                                    // translatedload is the same object as loadline1, so both
                                    // assignments change the copy and leave the model's load
                                    // untouched.
                                    var translatedload = loadline1;
                                    translatedload.ImpulseBegin = new LoadImpulse(load.ImpulseBegin.X, 0, 0);
                                    loadline1.ImpulseEnd = new LoadImpulse(load.ImpulseEnd.X, 0, 0);

                                    var l1 = new LoadOnLineVM(loadline1, loadCaseStat, transf);
                                    // The X item sits at the top edge and gets no eccentricity.
                                    l1.Offset = bounds.Top;
                                    target.Add(l1);
                                    cache.Add(l1);
                                }

                                if (!load.ImpulseBegin.Y.IsZero(1e-6) || !load.ImpulseEnd.Y.IsZero(1e-6))
                                {
                                    var loadline2 = new LoadOnLine();
                                    loadline2.CopyFrom(load);
                                    var translatedload = loadline2;
                                    // The Y value goes in the third component and is drawn with a
                                    // matrix built from the member axes X, -Z and Y instead of the
                                    // plain transform.
                                    translatedload.ImpulseBegin = new LoadImpulse(0, 0, load.ImpulseBegin.Y);
                                    loadline2.ImpulseEnd = new LoadImpulse(0, 0, load.ImpulseEnd.Y);

                                    var l2 = new LoadOnLineVM(loadline2, loadCaseStat, new Matrix44(transf.AxisX, -transf.AxisZ, transf.AxisY));
                                    // Only the sign of the begin value picks the edge. A begin Y
                                    // of zero with a non-zero end Y therefore goes to Right.
                                    l2.Offset = load.ImpulseBegin.Y > 0 ? bounds.Left : bounds.Right;
                                    l2.Eccentricity = load.EccentricityY;
                                    target.Add(l2);
                                    cache.Add(l2);
                                }

                                if (!load.ImpulseBegin.Z.IsZero(1e-6) || !load.ImpulseEnd.Z.IsZero(1e-6))
                                {
                                    var loadline3 = new LoadOnLine();
                                    loadline3.CopyFrom(load);
                                    var translatedload = loadline3;
                                    translatedload.ImpulseBegin = new LoadImpulse(0, 0, load.ImpulseBegin.Z);
                                    loadline3.ImpulseEnd = new LoadImpulse(0, 0, load.ImpulseEnd.Z);

                                    var l3 = new LoadOnLineVM(loadline3, loadCaseStat, transf);
                                    // A positive begin Z goes to Top, anything else to Bottom. For
                                    // example, a begin Z of -4 is placed on the bottom edge.
                                    l3.Offset = load.ImpulseBegin.Z > 0 ? bounds.Top : bounds.Bottom;
                                    l3.Eccentricity = load.EccentricityZ;
                                    target.Add(l3);
                                    cache.Add(l3);
                                }

                                // Skipping the whole-load item means concrete line loads appear
                                // only as split items. A load whose components are all within the
                                // tolerance produces no item at all.
                                continue;
                            }
                        }

                        // For non-concrete sections, or members whose first element is not
                        // IMember1D, the load is drawn whole.
                        LoadOnLineVM lineLoad = new LoadOnLineVM(load, loadCaseStat, GetTransformationMatrix(member));
                        target.Add(lineLoad);

                        cache.Add(lineLoad);
                    }

                    foreach (var load in loadCaseStat.LoadsOnSurface)
                    {
                        // Surface loads are not tied to a member and take no transform.
                        var surfaceLoad = new LoadOnSurfaceVM(load, loadCaseStat);
                        target.Add(surfaceLoad);

                        cache.Add(surfaceLoad);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the transformation matrix from member 1D to member 3D
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private IMatrix44 GetTransformationMatrix(IMemberInSubstructureModel member)
        {
            // OfType skips elements that are not IMember1D, unlike the direct cast in ExecuteTask,
            // so this returns null rather than throwing.
            var member1D = System.Linq.Enumerable.OfType<IMember1D>(member.ConnectedMember.Member.Elements).FirstOrDefault();

            if (member1D == null)
                return null;

            // The system at parameter 0, the member start, orients the whole load.
            return member1D.GetLocalCoordinateSystem(0d);
        }

        /// <summary>
        /// Gets the member of line load
        /// </summary>
        /// <param name="loadPolyLine"></param>
        /// <param name="steelStructure"></param>
        /// <returns></returns>
        private IMemberInSubstructureModel GetMemberByLine(IPolyLine3D loadPolyLine, ISteelStructureModel steelStructure)
        {
            // there can be only one beam with the same baseline
            return steelStructure.Substructure.Members.FirstOrDefault(x => x.ConnectedMember.Geometry == loadPolyLine);
        }

        /// <summary>
        /// Gets the member of line load
        /// </summary>
        /// <param name="loadPolyLine"></param>
        /// <param name="steelStructure"></param>
        /// <returns></returns>
        private IMemberInSubstructureModel GetContinuousMemberByBeam(IPolyLine3D loadPolyLine, ISteelStructureModel steelStructure)
        {
            // there can be only one beam with the same baseline
            return steelStructure.Substructure.Members.FirstOrDefault(x =>
            {
                // Only continuous connected members can match here.
                if (x.ConnectedMember.MemberType != ConnectedMemberType.Continuous)
                    return false;

                var beam = x.Connection.Beams.FirstOrDefault();
                // When the connection has no beam, beamLine is null, so a null load line would
                // match such a member.
                var beamLine = beam == null ? null : beam.Geometry;
                return loadPolyLine == beamLine;
            });
        }

        /// <summary>
        /// Gets the member of line load
        /// </summary>
        /// <param name="loadPolyLine"></param>
        /// <param name="steelStructure"></param>
        /// <returns></returns>
        private IMemberInSubstructureModel GetContinuousMemberByElement(IPolyLine3D loadPolyLine, ISteelStructureModel steelStructure)
        {
            // there can be only one beam with the same baseline
            return steelStructure.Substructure.Members.FirstOrDefault(x =>
            {
                if (x.ConnectedMember.MemberType != ConnectedMemberType.Continuous)
                    return false;

                // This compares against the geometry of the member's first element, not against a
                // beam of the connection.
                var member1D = x.ConnectedMember.Member.Elements.FirstOrDefault() as IMember1D;
                var memberLine = member1D == null ? null : member1D.Geometry;
                return loadPolyLine == memberLine;
            });
        }
    }
}
