using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Profiles;
using Autodesk.AdvanceSteel.Runtime;
using PrideZa.AdvanceSteel;
using PrideZa.Plugin;
using SyneLin.OpenModel;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AsGeometry = Autodesk.AdvanceSteel.Geometry;
using AsModelling = Autodesk.AdvanceSteel.Modelling;

namespace Examples.AdvanceSteel
{
	/// <summary>
	/// Does Advance Steel's part and no more: the plug-in is created by its class name and loaded
	/// (it puts its Checkbot button, which runs CONUI, on its own ribbon tab); a portal corner (an
	/// HEA200 column and an IPE300 beam of S235) is drawn in Frame.dwg in a temporary folder, and the
	/// corner point and both beams are what the user picks. CONUI (151's command) is kept out (it waits on
	/// 153's ConnectionSrv, 143's ConProjectTools and 077's OpenModelLink), so
	/// the checkbot's requests are made of the link that the plug-in hosting creates (PellaVelFactory):
	/// the pick as a connection (under Mono it stops where the link hands the request to the drawing's
	/// dispatcher: Mono's WindowsBase has no Dispatcher.Invoke&lt;T&gt;), then what the request makes of
	/// the pick there, the joint's open model, which is printed.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			string dir = Path.Combine(Path.GetTempPath(), "AdvanceSteelExample");
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
			AcApp.DocumentManager.MdiActiveDocument.Database.Filename = Path.Combine(dir, "Frame.dwg");
			AcApp.SetSystemVariable("MENUNAME", Path.Combine(dir, "acad"));
			AcApp.SetSystemVariable("WSCURRENT", "Steel");

			var plugin = (IExtensionApplication)typeof(IdeaPlugin).Assembly.CreateInstance("PrideZa.AdvanceSteel.IdeaPlugin");
			plugin.Initialize();
			var ribbon = new Autodesk.AutoCAD.Customization.CustomizationSection(Path.Combine(dir, "acad")).MenuGroup;
			foreach (var macro in ribbon.MacroGroups.SelectMany(g => g.MenuMacros))
				Console.WriteLine($"Ribbon button runs {macro.macro.CLICommand}");

			Profile("HEA200", 200, 190, 6.5, 10, 18);
			Profile("IPE300", 150, 300, 7.1, 10.7, 15);
			Steel("S235", 235, 360);
			var column = new AsModelling.StraightBeam("HEA200", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Vector3d(1, 0, 0)) { Material = "S235" };
			var beam = new AsModelling.StraightBeam("IPE300", new AsGeometry.Point3d(0, 0, 3000), new AsGeometry.Point3d(5000, 0, 3000), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			column.WriteToDb();
			beam.WriteToDb();
			UserInteraction.PickedPoint = new AsGeometry.Point3d(0, 0, 3000);
			UserInteraction.PickedObjects.AddRange(new[] { column.ObjectId, beam.ObjectId });

			var link = (AdvanceSteelPrideZa)new PellaVelFactory(Dispatcher.CurrentDispatcher).Create();
			try
			{
				ModelBIM picked = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(CountryCode.ECEN, RequestedItemsType.SINGLESELECTION)).Single();
				Print($"{link.GetApplicationName()} pick ({picked.Project})", picked.Model);
				foreach (var message in picked.Messages?.Messages ?? Enumerable.Empty<SyneLin.OpenModel.Message.OpenMessage>())
					Console.WriteLine($"  message: {message.Text}");
			}
			catch (MissingMethodException e)
			{
				// Mono's WindowsBase has no Dispatcher.Invoke<T>, through which the link runs each request.
				Console.WriteLine($"Import stopped: {e.Message}");
			}

			// What the request makes of the pick once it is on the dispatcher: the joint's open model.
			var selection = new PrideZa.CADCommon.SelectionDescriptor
			{
				ConnectionPoint = UserInteraction.PickedPoint,
				Beams = UserInteraction.PickedObjects.ToList(),
				SelectedBeams = new List<AsModelling.Beam> { column, beam },
				ConectedObjects = new List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>(),
			};
			Print($"{link.GetApplicationName()} joint", link.GetOpenModel(CountryCode.ECEN, selection));
			return 0;
		}

		static void Print(string title, OpenModel model)
		{
			Console.WriteLine($"{title}:");
			if (model == null)
				return;
			foreach (var point in model.Point3D)
				Console.WriteLine($"  node {point.Id} {point.Name} ({point.X}; {point.Y}; {point.Z})");
			foreach (var material in model.MatSteel)
				Console.WriteLine($"  steel {material.Id} {material.Name}");
			foreach (var css in model.CrossSection)
				Console.WriteLine($"  cross-section {css.Id} {css.Name}");
			foreach (var member in model.Member1D)
				Console.WriteLine($"  member {member.Id} {member.Name}");
			foreach (var connection in model.ConnectionPoint)
				Console.WriteLine($"  connection {connection.Id} {connection.Name}: members " + string.Join(", ", connection.ConnectedMembers.Select(m => m.Id)));
		}

		/// <summary>A rolled I profile of the drawing's profile library (sizes in mm), as the host's library holds it.</summary>
		static void Profile(string name, double width, double height, double web, double flange, double radius)
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName(name));
			profile.SectionClass = "I";
			profile.Values[ProfileType.eCommonData.kWidth] = width;
			profile.Values[ProfileType.eCommonData.kHeight] = height;
			profile.Values[ProfileType.eCommonData.kThick1] = web;
			profile.Values[ProfileType.eCommonData.kThick2] = flange;
			profile.Values[ProfileType.eCommonData.kRad1] = radius;
		}

		/// <summary>A steel grade of the drawing's material table, as the host ships it (E, fy and fu in N/mm², weight in kg/mm³).</summary>
		static void Steel(string name, double fy, double fu)
		{
			ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>().Add(new ASDataObjects.AstorBase.Material() { Key = name, Name = name, RunName = name, E = 210000, Fy = fy, Fu = fu, weight = 7.85e-6 });
		}
	}
}
