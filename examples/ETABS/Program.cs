using System;
using System.IO;
using System.Linq;
using PrideZa.Plugin;
using ETABSv1;

namespace Examples.ETABS
{
	/// <summary>
	/// Does ETABS's part and no more: a frame corner is open in the stand-in, saved as Frame.edb in
	/// a temporary folder, with its corner point and both frames selected. The plug-in is created
	/// by its class name, as ETABS creates a registered plug-in, and its Main is called: it starts
	/// the checkbot through the plug-in hosting over gRPC (the checkbot is not here, so that start
	/// fails and is logged). Then the checkbot's request for the selection is made of the link, as
	/// the hosting hands it on, and what the link made is printed.
	/// </summary>
	static class Program
	{
		class Callback : cPluginCallback
		{
			public void Finish(int iVal) => Console.WriteLine($"Finish({iVal})");
		}

		static int Main()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ETABSExample");
			Directory.CreateDirectory(dir);
			var model = new StandInModel(Path.Combine(dir, "Frame.edb"));
			model.AddPoint("N1", 0, 0, 0);
			model.AddPoint("N2", 0, 0, 3);
			model.AddPoint("N3", 4, 0, 3);
			model.AddSteel("S355", 210e9, 0.3, 1.2e-5, 355e6, 490e6, 7850);
			model.AddSection("R300x200", "S355", 0.3, 0.2);
			model.AddSection("IPE300", "S355");
			model.AddFrame("C1", "N1", "N2", "R300x200");
			model.AddFrame("B1", "N2", "N3", "IPE300");
			model.AddLoadPattern("DEAD", eLoadPatternType.Dead);
			model.AddLoadPattern("LIVE", eLoadPatternType.Live);
			model.AddCombo("ULS1", (eCNameType.LoadCase, "DEAD", 1.35), (eCNameType.LoadCase, "LIVE", 1.5));
			model.PointObj.SetSelected("N2", true);
			model.FrameObj.SetSelected("C1", true);
			model.FrameObj.SetSelected("B1", true);

			var plugin = (PrileNor.cPlugin)typeof(PrileNor.cPlugin).Assembly.CreateInstance("PrileNor.cPlugin");
			string text = null;
			plugin.Info(ref text);
			Console.WriteLine($"Plug-in: {text}");
			cSapModel sapModel = model;
			cPluginCallback callback = new Callback();
			try
			{
				plugin.Main(ref sapModel, ref callback);
			}
			catch (Exception e)
			{
				Console.WriteLine($"Main stopped: {e.GetType().Name}: {e.Message}");
			}

			var link = (PrileNor.ETABS_PrideZa)new PrileNor.PrideZaClient.PluginFactory(model, callback).Create();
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
			foreach (var connection in bim.Model.ConnectionPoint)
				Console.WriteLine($"  connection {connection.Id} {connection.Name}: members " + string.Join(", ", connection.ConnectedMembers.Select(m => m.Id)));
			foreach (var combi in bim.Model.CombiInput)
				Console.WriteLine($"  combination {combi.Name}: " + string.Join(" + ", combi.Items.Select(i => $"{i.Coeff}*{i.LoadCase?.Id}")));
			Console.WriteLine($"Written to {Path.Combine(dir, "PrideZa_Frame")}");
			return 0;
		}
	}
}
