using System;
using System.IO;
using System.Linq;
using PrideZa.Plugin;
using StaadPublicNS;

namespace Examples.STAADPro
{
	/// <summary>
	/// Does STAAD.Pro's part and no more: a portal corner (Z up) is open in the stand-in as
	/// Frame.std in a temporary folder, its corner node and both members selected. The link's
	/// plug-in factory gives the application as the hosting asks it, the checkbot's request for the
	/// selection as a connection is made of it, and what the link made is printed. Then the link's
	/// file test imports the whole model into Frame.std.xml.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			// The material library's PERST storage is not in the tree: the link searches the XAML one.
			SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.XAML;
			string dir = Path.Combine(Path.GetTempPath(), "STAADProExample");
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "Frame.std");
			File.WriteAllLines(file, new[] { "STAAD SPACE", "SET Z UP", "UNIT METER KN", "FINISH" });
			var staad = new StandInOpenSTAAD(file);
			staad.AddNode(1, 0, 0, 0);
			staad.AddNode(2, 0, 0, 3);
			staad.AddNode(3, 4, 0, 3);
			staad.AddMaterial("STEEL", 2.05e8, 76.8195, 0.3, 1.2e-5);
			staad.AddSection("R300X200", 0.2, 0.3, 0.06);
			staad.AddSection("IPE300", 0.15, 0.3, 0.00538);
			staad.AddMember(1, 1, 2, "R300X200", "STEEL");
			staad.AddMember(2, 2, 3, "IPE300", "STEEL", 90);
			staad.AddLoadCase(1, "DEAD", 0);
			staad.AddLoadCase(2, "LIVE", 1);
			staad.AddCombination(3, "ULS", (1, 1.35), (2, 1.5));
			staad.Geometry.SelectNode(2);
			staad.Geometry.SelectBeam(1);
			staad.Geometry.SelectBeam(2);

			var link = (EvlaNex.StaadPro_PrideZa)new EvlaNex.PluginFactory(staad).Create();
			// The Ixvolix run: the link does not ask the checkbot for its project's materials.
			link.IxvolixRun = true;
			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Connections)).Single();
			Console.WriteLine($"{link.GetApplicationName()} model {bim.Project}:");
			foreach (var point in bim.Model.Point3D)
				Console.WriteLine($"  node {point.Id} {point.Name} ({point.X}; {point.Y}; {point.Z})");
			foreach (var member in bim.Model.Member1D)
				Console.WriteLine($"  member {member.Id} {member.Name}");
			foreach (var css in bim.Model.CrossSection)
				Console.WriteLine($"  cross-section {css.Id} {css.Name}");
			foreach (var mat in bim.Model.MatSteel)
				Console.WriteLine($"  material {mat.Id} {mat.Name} E={mat.E}");
			foreach (var connection in bim.Model.ConnectionPoint)
				Console.WriteLine($"  connection {connection.Id} {connection.Name}: members " + string.Join(", ", connection.ConnectedMembers.Select(m => m.Id)));

			new EvlaNex.PrideZaClient(staad).TestFile(staad, new FileInfo(file));
			Console.WriteLine($"Written to {file}.xml");
			return 0;
		}
	}
}
