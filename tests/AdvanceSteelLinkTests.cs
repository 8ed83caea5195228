using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Autodesk.AdvanceSteel.Profiles;
using PrideZa.AdvanceSteel;
using PrideZa.CADCommon;
using PrideZa.Plugin;
using SyneLin.OpenModel;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AsGeometry = Autodesk.AdvanceSteel.Geometry;
using AsModelling = Autodesk.AdvanceSteel.Modelling;

namespace Tests
{
	public class AdvanceSteelLinkTests
	{
		/// <summary>
		/// The BIM application that the Advance Steel link hands to Checkbot (PellaVelFactory)
		/// turns a joint picked in the drawing (a column and a beam meeting at its top) into an open
		/// model: the joint's node, the two members with their sections and steel, and one
		/// connection point at the node.
		/// </summary>
		[Fact]
		public void PickedJointBecomesAnOpenModelConnection()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			RolledI("HEA200", 200, 190, 6.5, 10, 18);
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			column.WriteToDb();
			beam.WriteToDb();

			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			OpenModel model = link.GetOpenModel(CountryCode.ECEN, new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { column.ObjectId, beam.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { column, beam },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
			});

			var point = model.ConnectionPoint.Single();
			var node = model.Point3D.Single(p => p.Id == point.Node.Id);
			Assert.Equal((0.0, 0.0, 3.0), (node.X, node.Y, node.Z));
			Assert.Contains(model.Point3D, p => (p.X, p.Y, p.Z) == (5.0, 0.0, 3.0));
			Assert.Equal(2, model.Member1D.Count);
			Assert.Equal(new[] { "HEA200", "IPE300" }, model.CrossSection.Select(c => c.Name).OrderBy(n => n));
			var ipe = (SyneLin.OpenModel.CrossSection.CrossSectionParameter)model.CrossSection.Single(c => c.Name == "IPE300");
			Assert.Equal(new[] { 0.15, 0.3, 0.0071, 0.0107 }, new[] { "B", "H", "Tw", "Tf" }.Select(n => Math.Round(ipe.Parameters.OfType<SyneLin.OpenModel.CrossSection.ParameterDouble>().Single(p => p.Name == n).Value, 9)));
			// A steel the drawing's library doesn't describe gets the link's defaults, as in the Revit link.
			Assert.Equal(("S235", 275e6, 430e6), (model.MatSteel.Single().Name, model.MatSteel.Single().fy, model.MatSteel.Single().fu));
			Assert.Equal("Frame", model.OriginSettings.ProjectName);
		}

		/// <summary>
		/// A beam that the column's joint notches twice (both flanges coped, both notches driven by the
		/// column) is cut by the column once, with a weld as no weld of its own joins them: the check
		/// for a cut already made looked for the weld flag the other way round from the one the cut is
		/// made with, so the beam was cut, and welded, twice.
		/// </summary>
		[Fact]
		public void BeamNotchedTwiceByTheColumnIsCutOnce()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			RolledI("HEA200", 200, 190, 6.5, 10, 18);
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			column.WriteToDb();
			beam.WriteToDb();
			for (int i = 0; i < 2; i++)
			{
				var notch = new AsModelling.BeamMultiContourNotch { DrivingPassiveConstructionObject = new Autodesk.AdvanceSteel.ConstructionTypes.UserAutoConstructionObject { Drivers = { column.ObjectId } } };
				notch.WriteToDb();
				beam.Features.Add(notch.ObjectId);
			}

			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			OpenModel model = link.GetOpenModel(CountryCode.ECEN, new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { column.ObjectId, beam.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { column, beam },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
			});

			Assert.True(model.Connections.Single().CutBeamByBeams.Single().IsWeld);
		}

		/// <summary>
		/// A member re-imported by the id the link handed out (the checkbot's catch-all group) is the
		/// same member, whatever the drawing order: the link reads the id back as the host id (ASId);
		/// the ids were numbered 1, 2 in the joint's order, so the beam's id found another object or none.
		/// </summary>
		[Fact]
		public void MemberReimportedByItsIdIsTheSameMember()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			RolledI("HEA200", 200, 190, 6.5, 10, 18);
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			column.WriteToDb();
			beam.WriteToDb();
			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			OpenModel model = link.GetOpenModel(CountryCode.ECEN, new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { beam.ObjectId, column.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { beam, column },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
			});
			int beamId = model.Element1D.Single(e => e.CrossSectionBegin.Id == model.CrossSection.Single(c => c.Name == "IPE300").Id).Id;
			// As the link's ImportSelection rebuilds the checkbot's catch-all group (its dispatcher
			// needs WPF): a member item's id becomes the host id of a beam of the new selection.
			var again = new SelectionDescriptor();
			again.SetOutcast(new SelectionDescriptorSerializable { Beams = new List<Selectionidentificator> { new Selectionidentificator { ASId = beamId } } });
			PrideZa.AdvanceSteelPlugin.AdvanceSteelToIdeaTool.GetSelectedBeams(again);

			Assert.Same(beam, again.SelectedBeams.Single());
		}

		/// <summary>
		/// A bulk pick of two joints into one model (as ImportSelection runs it): the rafter is an
		/// added beam of the far joint (taken first) and a member of the corner joint. It stays one
		/// member, the corner joint's own, as the Revit link keeps it; both copies stood under one
		/// id, and a reader took whichever joint came first.
		/// </summary>
		[Fact]
		public void BeamOfTwoJointsOfABulkPickIsOneMember()
		{
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dwg");
			RolledI("HEA200", 200, 190, 6.5, 10, 18);
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var farColumn = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(5000, 0, 0), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var rafter = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			new[] { column, farColumn, rafter }.ToList().ForEach(b => b.WriteToDb());
			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			OpenModel model = null;
			foreach (var joint in new[] { (farColumn, (AsModelling.Beam)null, 5000.0), (column, (AsModelling.Beam)rafter, 0.0) })
			{
				var members = new[] { joint.Item1, joint.Item2 }.Where(b => b != null).ToList();
				model = link.GetOpenModel(CountryCode.ECEN, new SelectionDescriptor
				{
					ConnectionPoint = new AsGeometry.Point3d(joint.Item3, 0, 3000),
					Beams = members.Select(b => b.ObjectId).ToList(),
					SelectedBeams = members,
					ConectedObjects = joint.Item2 == null ? new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { rafter.ObjectId } : new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
				}, model);
			}
			model = BimConvert.ConvertBimModel19(BimConvert.ToXml(new List<ModelBIM> { new ModelBIM { Model = model } })).Single().Model;

			Assert.Equal((3, 3, 3), (model.Member1D.Count, model.Element1D.Count, model.LineSegment3D.Count));
			// Each joint's section (HEA200 of both columns, IPE300 of the rafter) stands once under its id.
			Assert.Equal(2, model.CrossSection.Count);
		}

		/// <summary>
		/// A rectangular bolt set joining the beam at the joint (two M20 bolts, as the selection tool
		/// gathers it among the connected objects) becomes a bolt grid of the connection, in metres,
		/// with the beam as its part; the converter's switch did not know the kind, so bolts were dropped.
		/// </summary>
		[Fact]
		public void BoltSetAtTheJointBecomesABoltGrid()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			var bolts = new AsModelling.FinitRectScrewBoltPattern { ScrewDiameter = 20, HoleTolerance = 2, ScrewBoltType = "HV", Midpoints = new[] { new AsGeometry.Point3d(0, 0, 3050), new AsGeometry.Point3d(0, 0, 2950) } };
			bolts.Connected.Add((beam, bolts.AssemblyLocation));
			Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstorJointsCalculation.Instance.TensileStressAreas[("HV", 20)] = 245;
			beam.WriteToDb();
			bolts.WriteToDb();

			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			OpenModel model = link.GetOpenModel(CountryCode.ECEN, new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { beam.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { beam },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { bolts.ObjectId },
			});

			var grid = model.Connections.Single().BoltGrids.Single();
			Assert.Equal((0.02, 0.022), (grid.Diameter, grid.BoreHole));
			Assert.Equal(new[] { 3.05, 2.95 }, grid.Positions.Select(p => Math.Round(p.Z, 9)));
			Assert.Equal(new[] { beam.ASId.ToString() }, grid.ConnectedPartIds);
		}

		/// <summary>
		/// A joint the link stores (its .selection file) and reads back on the next start, as the link
		/// does, keeps its connected objects: the bolt set comes back and becomes the bolt grid again.
		/// The stored file held the joint's beams in their place, so the reread joint had no bolts.
		/// </summary>
		[Fact]
		public void StoredJointReadBackKeepsItsBoltSet()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			var bolts = new AsModelling.FinitRectScrewBoltPattern { ScrewDiameter = 20, ScrewBoltType = "HV", Midpoints = new[] { new AsGeometry.Point3d(0, 0, 3050) } };
			bolts.Connected.Add((beam, bolts.AssemblyLocation));
			Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstorJointsCalculation.Instance.TensileStressAreas[("HV", 20)] = 245;
			beam.WriteToDb();
			bolts.WriteToDb();
			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			link.StoreSelection(new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { beam.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { beam },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { bolts.ObjectId },
			});

			SelectionDescriptor stored = SelectionDescriptor.ReadSelectionFiles(link.GetProjetSelectionPath()).Values.Single();
			PrideZa.AdvanceSteelPlugin.AdvanceSteelToIdeaTool.GetSelectedBeams(stored);
			OpenModel model = link.GetOpenModel(CountryCode.ECEN, stored);

			// The first joint of the drawing's folder is joint 1, the node id the link hands on.
			Assert.Equal(1, stored.Id);
			Assert.Equal(new[] { bolts.ObjectId }, stored.ConectedObjects);
			Assert.Equal(new[] { beam.ASId.ToString() }, model.Connections.Single().BoltGrids.Single().ConnectedPartIds);
		}

		/// <summary>
		/// An anchor set at the joint whose head the model leaves unset (no head or top diameter)
		/// gets a head 1.25 times its shaft, as 138's anchors do; it came in with a zero head.
		/// </summary>
		[Fact]
		public void AnchorWithoutHeadGetsAHeadWiderThanItsShaft()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			var anchors = new AsModelling.AnchorPattern { ScrewDiameter = 20, ScrewBoltType = "HV", Midpoints = new[] { new AsGeometry.Point3d(0, 0, 3000) } };
			Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstorJointsCalculation.Instance.TensileStressAreas[("HV", 20)] = 245;
			beam.WriteToDb();
			anchors.WriteToDb();

			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			OpenModel model = link.GetOpenModel(CountryCode.ECEN, new SelectionDescriptor
			{
				ConnectionPoint = new AsGeometry.Point3d(0, 0, 3000),
				Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { beam.ObjectId },
				SelectedBeams = new List<AsModelling.Beam> { beam },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { anchors.ObjectId },
			});

			var grid = model.Connections.Single().AnchorGrids.Single();
			Assert.Equal(0.025, grid.HeadDiameter, 9);
		}

		/// <summary>
		/// The link that reads the library itself (AdvanceSteelPrideZaDirect, the one of the
		/// parameter file commands) offers the sections of the code's cross-section tables, each
		/// with its table as its group and its id; a table of another code stays out.
		/// </summary>
		[Fact]
		public void DirectLinkListsTheSectionsOfItsCode()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = System.IO.Path.Combine(folder, "Frame.dwg");
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			var storage = (SyneLin.MprlModel.StorageManager.XamlStorage)SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage();
			var ipe = new SyneLin.MprlModel.Tables.MprlElementHeader { Name = "IPE300", UniqueElementId = Guid.NewGuid() };
			var tables = new[]
			{
				new SyneLin.MprlModel.Tables.Access.Xml.MprlTable { UniqueId = Guid.NewGuid(), Name = "EN I sections", ContainerType = SyneLin.MprlModel.TableContainerType.CrossSection, CountryCode = GALVENO.CountryCode.ECEN, Headers = { ipe } },
				new SyneLin.MprlModel.Tables.Access.Xml.MprlTable { UniqueId = Guid.NewGuid(), Name = "AISC W", ContainerType = SyneLin.MprlModel.TableContainerType.CrossSection, CountryCode = GALVENO.CountryCode.AISC, Headers = { new SyneLin.MprlModel.Tables.MprlElementHeader { Name = "W12X26" } } },
			};
			storage.StorageData.Tables.AddRange(tables);
			try
			{
				var item = new AdvanceSteelPrideZaDirect(Dispatcher.CurrentDispatcher).GetCrossectionList(CountryCode.ECEN).Single();

				Assert.Equal(("IPE300", "EN I sections", ipe.UniqueElementId.ToString()), (item.Name, item.Group, item.Identifier));
			}
			finally
			{
				storage.StorageData.Tables.RemoveAll(t => tables.Contains(t));
			}
		}

		/// <summary>
		/// A compound beam of a joint (a stored selection's beams, as the link resolves them when it
		/// starts) is one of the joint's beams, as straight and poly beams are; its kind was not the
		/// one a compound straight beam reports, so it was dropped from the joint.
		/// </summary>
		[Fact]
		public void CompoundBeamOfAJointIsOneOfItsBeams()
		{
			RolledI("IPE300", 150, 300, 7.1, 10.7, 15);
			var compound = new AsModelling.CompoundStraightBeam("2IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			compound.WriteToDb();
			var selection = new SelectionDescriptor { Beams = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> { compound.ObjectId } };

			PrideZa.AdvanceSteelPlugin.AdvanceSteelToIdeaTool.GetSelectedBeams(selection);

			Assert.Same(compound, selection.SelectedBeams.Single());
		}

		/// <summary>A rolled I profile of the drawing's profile library (sizes in mm).</summary>
		private static void RolledI(string name, double width, double height, double web, double flange, double radius)
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName(name));
			profile.SectionClass = "I";
			profile.Values[ProfileType.eCommonData.kWidth] = width;
			profile.Values[ProfileType.eCommonData.kHeight] = height;
			profile.Values[ProfileType.eCommonData.kThick1] = web;
			profile.Values[ProfileType.eCommonData.kThick2] = flange;
			profile.Values[ProfileType.eCommonData.kRad1] = radius;
		}
	}
}
