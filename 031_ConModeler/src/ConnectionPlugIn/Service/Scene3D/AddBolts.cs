/*
 * Rebuilds the scene items for the fasteners of every connector grid marked valid for analysis.
 * The items listed in the caller's cache list are removed first, and every item added is recorded
 * there for the next run. A grid without original fasteners gets a contact plane. Bolt grids get a
 * BoltVM per bolt, and anchor grids an AnchorVM per anchor; each can also get one leader line at
 * its first fastener when clipping box mode is on. Embedded base plate contacts also get a mortar
 * plate unless transparency is Opacity. Two static helpers build the mortar plate and a shear iron
 * line member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Presentation.Scene3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Add bolts to the scene
    /// </summary>
    internal class AddBolts : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AddBolts()
        {
        }

        /// <summary>
        /// Add bolts
        /// </summary>
        /// <param name="source"></param>
        /// <param name="setup"></param>
        /// <param name="target"></param>
        /// <param name="cache"></param>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Clears the previous run's items so repeated calls do not duplicate bolts in the
            // scene.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            foreach (var contact in source.ConnectionOperations.ConnectionModel.ConnectorGrids.Values)
            {
                // A grid not valid for analysis adds nothing at all: no plane, fasteners or
                // labels.
                if (contact.IsValidForAnalysis)
                {
                    // A grid with no original fasteners is drawn as a contact plane and still goes
                    // on to the bolt or anchor branch.
                    if (!contact.OriginalFasteners.Any())
                    {
                        ContactPlaneVM contactPlaneVM = new ContactPlaneVM(contact);
                        target.AddDataElement(contactPlaneVM);
                        cache.Add(contactPlaneVM);
                    }

                    if (contact is IBoltGrid)
                    {
                        // The bolt label needs clipping box mode and the current box id present in
                        // DataWs.ClippingBox; the anchor branch tests only that the id is above 0.
                        if (setup.DrawSetup.IsClippingBox && source.DataWs.ClippingBox.ContainsKey(setup.DrawSetup.ActualClippingBoxId))
                        {
                            // Null when the grid is empty or its first fastener is not an IBolt,
                            // and then no label is added.
                            IBolt firstBolt = contact.Fasteners.FirstOrDefault() as IBolt;
                            if (firstBolt != null)
                            {
                                //// add bold label to first bolt
                                var parts = contact.ConnectedParts;
                                Point boltPosition = firstBolt.PositionInGrid;
                                Point boltCenter = new Point(boltPosition.X, boltPosition.Y);

                                // The label point uses the bolt's grid X and Y, with Z at -0.6
                                // times the first connected plate's thickness, mapped from the
                                // grid LCS to global; a 20 thick plate gives local Z -12.
                                IPoint3D pos = contact.LCS.TransformToGCS(new Point3D(boltCenter.X, boltCenter.Y, -parts.First().Plate.Thickness * 0.6));

                                // The text is the fastener count and assembly name, such as 4x
                                // followed by the name; the quadrant comes from the global label
                                // point.
                                LeaderLineVM leaderLine = new LeaderLineVM()
                                {
                                    Text = $"{contact.Fasteners.Count}x{contact.FastenerProperties.BoltAssemblyName}",
                                    Origin = pos,
                                    TypeStrategy = CI.GraphicModel.Strategy.PointStrategy.PointStrategyTypes.JustMarker,
                                    Quadrant = PresenterOperations.GetQuadrant(pos)
                                };
                                target.AddDataElement(leaderLine);
                                cache.Add(leaderLine);
                            }
                        }

                        // Every bolt gets its own BoltVM, whether or not a label was added.
                        foreach (var fastener in contact.Fasteners)
                        {
                            IModelItem boltVM = new BoltVM((IBoltGrid)contact, (IBolt)fastener);
                            target.AddDataElement(boltVM);
                            cache.Add(boltVM);
                        }
                    }
                    else if (contact is IAnchorGrid)
                    {
                        var anchorGrid = contact as IAnchorGrid;

                        foreach (var fastener in contact.Fasteners)
                        {
                            // This test sits inside the fastener loop but passes only for the first
                            // anchor, so one leader line is added per grid, at the first anchor's
                            // position.
                            if (setup.DrawSetup.IsClippingBox && setup.DrawSetup.ActualClippingBoxId > 0 && ReferenceEquals(fastener, contact.Fasteners.FirstOrDefault()))
                            {
                                //// add leader line to first anchor
                                IAnchor anchorBolt = contact.Fasteners.FirstOrDefault() as IAnchor;

                                // Null when the first fastener is not an IAnchor, and then that
                                // grid gets no leader line.
                                if (anchorBolt != null)
                                {
                                    //// the main part
                                    var plate = contact.ConnectedParts[0].Plate;

                                    Point boltPosition = anchorBolt.PositionInGrid;
                                    double boldHeadDiameter = anchorGrid.FastenerProperties.DiagonalHeadDiameter;
                                    // The label point is shifted half a head diameter along grid
                                    // X, with Z the sum of head thickness, washer thickness and
                                    // half the base plate thickness: head 20, head thickness 10,
                                    // washer 4 and plate 30 give (x + 10, y, 29).
                                    Point3D boltCenter = new Point3D(boltPosition.X + boldHeadDiameter / 2.0, boltPosition.Y, anchorGrid.FastenerProperties.HeadThickness + anchorGrid.FastenerProperties.WasherThickness + plate.Thickness * 0.5);
                                    IPoint3D pos = contact.LCS.TransformToGCS(boltCenter);
                                    LeaderLineVM leaderLine = new LeaderLineVM()
                                    {
                                        Text = $"{contact.Fasteners.Count}x{contact.FastenerProperties.BoltAssemblyName}",
                                        Origin = pos,
                                        TypeStrategy = CI.GraphicModel.Strategy.PointStrategy.PointStrategyTypes.JustMarker,
                                        Quadrant = PresenterOperations.GetQuadrant(pos)
                                    };
                                    target.AddDataElement(leaderLine);
                                    cache.Add(leaderLine);
                                }
                            }

                            // Every fastener gets an AnchorVM, placed after the leader line when
                            // both are added.
                            IModelItem boltVM = new AnchorVM(contact, fastener);
                            target.AddDataElement(boltVM);
                            cache.Add(boltVM);
                        }

                        if (anchorGrid.BasePlateContact != null)
                        {
                            // Mortar is drawn only for embedded contacts, and never when
                            // transparency is Opacity.
                            if (anchorGrid.BasePlateContact.Type == BasePlateContactType.Embedded && setup.DrawSetup.Transparency != eConnectionTransparency.Opacity)
                            {
                                var item = CreateMortar(anchorGrid.BasePlate, anchorGrid.ConcreteBlock.LCS, anchorGrid.BasePlateContact, anchorGrid.ConcreteBlock.Material, anchorGrid.ConcreteBlock.Name);
                                // CreateMortar returns null when the grid has no base plate, and
                                // then nothing is added.
                                if (item != null)
                                {
                                    target.AddDataElement(item);
                                    cache.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create 3D item for mortar under the base plate
        /// </summary>
        /// <param name="plate">Base plate above the mortar</param>
        /// <param name="blockLcs">LCS of concrete block</param>
        /// <param name="mortar">Mortar properties</param>
        /// <param name="mortarMaterial">Material of the mortar</param>
        /// <param name="name">Name of the mortar plate</param>
        /// <returns>Mortar in 3D</returns>
        internal static IModelItem CreateMortar(IPlate plate, IMatrix44 blockLcs, IBasePlateContact mortar, GALVENO.StructModel.Libraries.Material.IMaterial mortarMaterial, string name)
        {
            if (plate == null)
            {
                return null;
            }

            // Create mortar geometry from the base plate outline
            Plate mortarPlate = new Plate();
            // The mortar takes the base plate outline with all openings removed, so it is drawn as
            // one solid layer.
            Region3D region = new Region3D(plate.Geometry);
            region.ClearAllOpenings();
            // The outline moves along the block's negative Z by the sum of both half thicknesses:
            // a 20 plate and 30 mortar give 25.
            Vector3D offset = blockLcs.AxisZ * -(plate.Thickness + mortar.Thickness) * 0.5;
            GeomOperation.Move(region, offset);
            mortarPlate.ResetGeometry(region);

            // Thickness, material and name come from the contact and the concrete block, not from
            // the plate.
            mortarPlate.Thickness = mortar.Thickness;
            mortarPlate.Material = mortarMaterial;
            mortarPlate.Name = name;

            return mortarPlate;
        }

        /// <summary>
        /// Builds a line member for a shear iron hanging from the base plate along the concrete
        /// block's negative Z axis.
        /// </summary>
        internal static IModelItem CreateShearIron(IPlate plate, IMatrix44 blockLcs, IShearIron shearIron)
        {
            if (plate == null)
            {
                return null;
            }

            // Compute shear iron position in GCS
            IPoint3D pointInLcs = plate.LCS.TransformToLCS(plate.LCS.Origin);
            pointInLcs.X += shearIron.Position.X;
            pointInLcs.Y += shearIron.Position.Y;
            pointInLcs = plate.LCS.TransformToGCS(pointInLcs);
            // The top end lies half a plate thickness below that point, and the bottom end a
            // further Length lower; a 20 plate with length 100 gives 10 and 110.
            IPoint3D pointInWcs0 = GeomOperation.Add(pointInLcs, blockLcs.AxisZ * -plate.Thickness * 0.5);
            IPoint3D pointInWcs1 = GeomOperation.Add(pointInLcs, blockLcs.AxisZ * -(plate.Thickness * 0.5 + shearIron.Length));
            // Axes come from the block Z and the plate X, with the origin at the top end, then
            // turn by shearIron.Rotation about the resulting X axis.
            Matrix44 orientation = new Matrix44(pointInWcs0, blockLcs.AxisZ, plate.LCS.AxisX) { Origin = pointInWcs0 };
            orientation.Rotate(shearIron.Rotation, orientation.AxisX);

            // For case when shear iron is modelled as a line
            var shearIronLine = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CreateMember(
                pointInWcs1,
                pointInWcs0,
                orientation);
            // The cross-section is set only on the start of the first element of the created
            // member.
            shearIronLine.Elements1D[0].CrossSectionBegin = shearIron.CrossSection;

            return shearIronLine;
        }
    }
}
