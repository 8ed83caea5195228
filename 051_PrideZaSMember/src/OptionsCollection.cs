/*
 * Builds solid scene items that carry a concrete utilization value, in two ways.
 * BuildZoneCheckItems cuts each solid block of a member's first connected beam between the start
 * and end of every concrete zone check and attaches that zone's utilization, with
 * CreateCheckResult choosing which check supplies the value. BuildFrameResultItems reads nonlinear
 * frame results for the selected load case and, depending on the results level, emits one extruded
 * box per cross-section result or wraps the member's solid blocks with the member's maximum
 * utilization. Both add every item to the target and to the shared cache list.
 */
namespace PrideZa.SMember
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using SyneLin.Connections.Model;
    using SyneLin.Connections.Structure;
    using SyneLin.Presentation.Scene3D;

    using PrideZa.Structure;
    using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Results;
    using PrideZa.Structure.Services.RCS;

    using CI.Common.CheckMember;
    using CI.Geometry3D;
    using CI.GraphicModel;
    using CI.GraphicModel.GraphicEntities;
    using GALVENO.Results;
    using GALVENO.Results.Checks;
    using GALVENO.Services.CheckResults;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Builds cubes
    /// </summary>
    internal partial class OptionsCollection : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// An empty guid selects the zone's overall check, converted through ResultCheckHelper; any
        /// other guid is looked up through the zone's indexer. Callers turn a null result into
        /// utilization 0.
        /// </summary>
        private IResultCheckBase CreateCheckResult(IConcreteZoneCheckResult zoneCheck, Guid resConcreteGuid)
        {
            if (resConcreteGuid == Guid.Empty)
            {
                return ResultCheckHelper.GetCheck(zoneCheck.OverallCheck as GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck);
            }
            else
            {
                return zoneCheck[resConcreteGuid];
            }
        }

        #region Build Render Geometry
        /// <summary>
        /// One item is made per solid block and per zone check, so a beam with 2 blocks and 3 zone
        /// checks yields 6 items.
        /// </summary>
        private void BuildZoneCheckItems(IPresentationData source, IMemberInSubstructureModel meberModel, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache, SMemberSceneBuilderSetup setup)
        {
            ConcreteDrawingSettings concreteDrawingSettings = setup.Settings.PluginOptions;
            // The guid depends on the drawing settings' check type and the project's code; when it
            // is empty, CreateCheckResult falls back to the overall check.
            var resConcreteGuid = RcsResultsReader.GetConcResConcreteCheckGUID(concreteDrawingSettings.ConcreteCheckType, source.ProjectData.Settings.CodeSettings.Code);

            // The lookup always uses ResConcreteCheckGUID and load case Id 1; the null-conditional
            // chain ends the method without items when results or storage are absent.
            ICheckResult1DKey checkResult = source.Results.CheckResults?.Storage?.GetCheckResult(RcsSupport.ResConcreteCheckGUID, meberModel.DesignMember.Member, new LoadCase { Id = 1 });
            if (checkResult == null)
            {
                return;
            }

            IConnectedBeam beam = meberModel.MemberModel.ConnectedBeams.FirstOrDefault();
            foreach (ISolidBlock solidBlock in beam.SolidBlocks)
            {
                // Checks that are not zone checks are ignored.
                foreach (IResultCheckBase check in checkResult.Checks)
                {
                    var zoneCheck = check as IConcreteZoneCheckResult;
                    if (zoneCheck != null)
                    {
                        IMesh mesh = new CI.GraphicModel.GraphicEntities.Mesh();
                        mesh.Append(solidBlock.Mesh);
                        Vector3D direction = beam.LCS.AxisX;
                        // The two planes sit at the zone's Start and End positions on the beam
                        // segment, with normals along the beam's local X facing away from each
                        // other, so the two cuts bound the zone from both ends.
                        IPlane startPlane = new CI.GraphicModel.Plane(beam.Segment.GetPointAt(zoneCheck.Start), -direction);
                        IPlane endPlane = new CI.GraphicModel.Plane(beam.Segment.GetPointAt(zoneCheck.End), direction);
                        IMesh zoneMesh = mesh.Cut(startPlane);
                        zoneMesh = zoneMesh.Cut(endPlane);

                        SolidBlock zoneBlock = new SolidBlock();
                        zoneBlock.ConnectedBeam = beam;
                        zoneBlock.Geometry = zoneMesh.ToGeometry();

                        IResultCheckBase resultCheck = CreateCheckResult(zoneCheck, resConcreteGuid);
                        // Utilization 0 is used when no check result is found.
                        CI.DataModel.IModelItem item = new UtilizationItem(zoneBlock, resultCheck != null ? resultCheck.Utilization : 0d);
                        target.Cache(item);
                        cache.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for concrete frame models with non-null results, and only when results exist
        /// for the setup's load case.
        /// </summary>
        private void BuildFrameResultItems(FrameNLAAnalysisResults results, IPresentationData source, IMemberInSubstructureModel meberModel, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache, SMemberSceneBuilderSetup setup)
        {
            if (source.ModelType != StructureModelType.Frame)
            {
                return;
            }

            if (source.MaterialType != SyneLin.WsLibCssService.MaterialType.Concrete)
            {
                return;
            }

            if (results == null)
            {
                return;
            }

            ISteelStructureModel structureModel = source.Model as ISteelStructureModel;
            if (results.ConcreteResults.TryGetValue(setup.Settings.LoadCaseId, out ConcreteResults concreteResults))
            {
                foreach (IDesignMemberInSubStructure realM in structureModel.StructModel.Substructure.DesignMembers)
                {
                    // Reset for each design member and starting at 0, so a member without any
                    // results ends with utilization 0.
                    double maxUtilization = 0;

                    foreach (IMember1D member1D in realM.Member.Members1D)
                    {
                        foreach (IElement1D element1D in member1D.Elements1D)
                        {
                            IList<Element1DResult> element1DResults;
                            if (concreteResults.Element1DResults.TryGetValue(element1D.Id, out element1DResults))
                            {
                                foreach (var elementResult in element1DResults)
                                {
                                    foreach (var cssResult in elementResult.CssResults)
                                    {
                                        CI.Geometry3D.IPoint3D point = new CI.Geometry3D.Point3D();
                                        // The distance is cssResult.Position taken as a fraction
                                        // of the result span, divided by the segment length to get
                                        // a relative position; for Begin 0.5, End 1.5, Position
                                        // 0.5 and length 2 this gives 1.0 / 2 = 0.5.
                                        GeomOperation.GetPointOnSegment(element1D.Segment, ((elementResult.End - elementResult.Begin) * cssResult.Position + elementResult.Begin) / GeomOperation.GetLength(element1D.Segment), ref point);

                                        double z = 0;
                                        // The point is converted to a relative position z along
                                        // the member's segments with tolerance 0.0001, and the
                                        // member's local system at z orients the extrusion.
                                        GeomOperation.GetRelativePosition(member1D.Segments, point, ref z, 0.0001);
                                        IMatrix44 transformMatrix = member1D.GetLCSMatrix(z);
                                        float utilisationMax = 0;

                                        // The per-section value covers only load results;
                                        // combination results below raise only the member maximum.
                                        if (cssResult.LoadResults.Count > 0)
                                        {
                                            utilisationMax = cssResult.LoadResults.Values.Max(u => u.CheckValues[CheckValueType.Utilization]);
                                            maxUtilization = Math.Max(maxUtilization, utilisationMax);
                                        }

                                        if (cssResult.CombiResults.Count > 0)
                                        {
                                            float combiUtilisationMax = cssResult.CombiResults.Values.Max(u => u.CheckValues[CheckValueType.Utilization]);
                                            maxUtilization = Math.Max(maxUtilization, combiUtilisationMax);
                                        }

                                        var resultsLevel = setup.Settings.PluginOptions.ResultsLevel;
                                        // At element level each cross-section result becomes a box
                                        // of the cross-section's bounding rectangle, centred on
                                        // that rectangle and extruded by cssResult.Length.
                                        if (resultsLevel == ResultsLevel.Element1DResults)
                                        {
                                            System.Windows.Rect bounds = element1D.CrossSection.Bounds;
                                            var outline = MeshFactory.CreateRectangle(bounds.Width, bounds.Height, bounds.X + bounds.Width * 0.5, bounds.Y + bounds.Height * 0.5, true);
                                            CI.DataModel.IModelItem item = new UtilizationItem(MeshFactory.CreateExtrusion(outline, transformMatrix, cssResult.Length, true), utilisationMax);
                                            target.Cache(item);
                                            cache.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // At member level the level is read from source.Settings; the solid blocks of
                    // the connected beam whose MemberName matches the design member get its
                    // maximum, and no match adds nothing.
                    if (source.Settings.PluginOptions.ResultsLevel == ResultsLevel.MemberResults)
                    {
                        IConnectedBeam connectedBeam = meberModel.MemberModel.ConnectedBeams.FirstOrDefault(beam => beam.MemberName == realM.Member.Name);
                        if (connectedBeam != null)
                        {
                            foreach (ISolidBlock solidBlock in connectedBeam.SolidBlocks)
                            {
                                CI.DataModel.IModelItem item = new UtilizationItem((CI.DataModel.IModelItem)solidBlock, maxUtilization);
                                target.Cache(item);
                                cache.Add(item);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
