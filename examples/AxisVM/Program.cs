using System;
using System.IO;
using System.Linq;
using AxisVM;
using AxisVM_IDEA_IOM;
using PrideZa.Plugin;

namespace Examples.AxisVM
{
	/// <summary>
	/// Does AxisVM's part and no more: a portal corner (a concrete column 400x300, a steel beam
	/// IPE300) is open in the stand-in as Frame.axs in a temporary folder, with its corner node and
	/// both members selected. The link's client is asked for with the application's pointer, as
	/// AxisVM's add-on does; it would start the checkbot through the plug-in hosting (under Mono it
	/// stops before that, where it reads .NET Framework's own assembly resolver; the checkbot is not
	/// here either). Then the checkbot's request for the selection as a connection is
	/// made of the link, as the hosting hands it on, and what the link made is printed.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			string dir = Path.Combine(Path.GetTempPath(), "AxisVMExample");
			Directory.CreateDirectory(dir);
			string project = Path.Combine(dir, "Frame.axs");
			AxisVMApplication application = new AxisVMApplication();
			AxisVMModel model = application.Model;
			model.AddNode(0, 0, 0);
			model.AddNode(0, 0, 3);
			model.AddNode(4, 0, 3);
			model.AddMaterial(new AxisVMMaterialData() { Name = "C30/37", Type = AxisVMMaterialType.Concrete, E = 3.3e7, Nu = 0.2, Density = 2500, Fc = 30000 });
			model.AddMaterial(new AxisVMMaterialData() { Name = "S355", Type = AxisVMMaterialType.Steel, E = 2.1e8, Nu = 0.3, Density = 7850, Fy = 355000, Fu = 490000, Fy40 = 335000, Fu40 = 470000 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "400x300", Shape = AxisVMCrossSectionShape.Rectangular, Size1 = 0.4, Size2 = 0.3 });
			model.AddCrossSection(new AxisVMCrossSectionData() { Name = "IPE300", Shape = AxisVMCrossSectionShape.Other });
			model.AddMember("C1", 1, 2, 1, 1);
			model.AddMember("B1", 2, 3, 2, 2);
			model.SelectedNodes.Add(2);
			model.SelectedMembers.UnionWith(new[] { 1, 2 });
			IntPtr pointer = application.Pointer();

			try
			{
				PrideZaClientIOM.GetClient(pointer, project);
			}
			catch (Exception e)
			{
				// Under Mono the start stops where it reads .NET Framework's own assembly resolver field.
				Console.WriteLine($"GetClient stopped: {e.GetType().Name}: {e.Message}");
			}

			// The checkbot's working folder beside the project, which the checkbot makes when it starts.
			Directory.CreateDirectory(Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + "Frame"));
			AxisVMPrideZaIOM link = (AxisVMPrideZaIOM)new PrideZaClientIOM.PluginFactory(pointer, project).Create();
			// The Ixvolix run: the link does not ask the checkbot for its project's materials.
			link.IxvolixRun = true;
			ModelBIM bim = BimConvert.ConvertBimModel19(link.GetActiveSelectionModelXML(SyneLin.OpenModel.CountryCode.ECEN, RequestedItemsType.Connections)).Single();
			Console.WriteLine($"{link.GetApplicationName()} model:");
			foreach (var point in bim.Model.Point3D)
				Console.WriteLine($"  node {point.Id} {point.Name} ({point.X}; {point.Y}; {point.Z})");
			foreach (var material in bim.Model.MatSteel.Cast<SyneLin.OpenModel.Material.Material>().Concat(bim.Model.MatConcrete))
				Console.WriteLine($"  material {material.Id} {material.Name} ({material.GetType().Name})");
			foreach (var css in bim.Model.CrossSection)
				Console.WriteLine($"  cross-section {css.Id} {css.Name}");
			foreach (var member in bim.Model.Member1D)
				Console.WriteLine($"  member {member.Id} {member.Name}");
			foreach (var connection in bim.Model.ConnectionPoint)
				Console.WriteLine($"  connection {connection.Id} {connection.Name}: members " + string.Join(", ", connection.ConnectedMembers.Select(m => m.Id)));
			foreach (var message in bim.Messages?.Messages ?? new System.Collections.Generic.List<SyneLin.OpenModel.Message.OpenMessage>())
				Console.WriteLine($"  message: {message.Description} {message.Text}");
			Console.WriteLine($"Written to {Path.Combine(dir, "PrideZa_Frame")}");
			return 0;
		}
	}
}
