using System;
using System.Collections.Generic;
using System.Linq;
using RobotOM;
using RobotToIdeaOpenModelBase;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace Examples.Robot
{
	/// <summary>
	/// Does Robot's part and no more: a portal corner (a column and a beam of S355, sections HEB300
	/// and IPE300, a dead load case) is open in the stand-in with both bars selected. The link is
	/// created on Robot's project, as the host hands it on, and reads the selection into the open
	/// model, then the connection at the corner node and the forces of the load cases (the stand-in
	/// runs no analysis, so it has none). What the link made is printed.
	/// </summary>
	static class Program
	{
		static int Main()
		{
			RobotProject project = new RobotProject();
			RobotStructure structure = project.Structure;
			structure.Nodes.Create(1, 0, 0, 0);
			structure.Nodes.Create(2, 0, 0, 3);
			structure.Nodes.Create(3, 5, 0, 3);
			structure.Labels.Create(IRobotLabelType.I_LT_BAR_MATERIAL, "S355", new RobotMaterialData() { Type = IRobotMaterialType.I_MT_STEEL, E = 210e9, NU = 0.3, RO = 77008.5, RE = 355e6, RT = 490e6 });
			structure.Labels.Create(IRobotLabelType.I_LT_BAR_SECTION, "HEB300", null);
			structure.Labels.Create(IRobotLabelType.I_LT_BAR_SECTION, "IPE300", null);
			structure.Bars.Create(1, 1, 2);
			structure.Bars.Create(2, 2, 3);
			foreach (var bar in new[] { (1, "HEB300"), (2, "IPE300") })
			{
				RobotBar robotBar = (RobotBar)structure.Bars.Get(bar.Item1);
				robotBar.SetLabel(IRobotLabelType.I_LT_BAR_MATERIAL, "S355");
				robotBar.SetLabel(IRobotLabelType.I_LT_BAR_SECTION, bar.Item2);
			}
			structure.Cases.Create(1, "DL1");
			structure.Selections.Get(IRobotObjectType.I_OT_BAR).Numbers.AddRange(new[] { 1, 2 });

			RobotToIOM link = new RobotToIOM(project) { NonConformity = new Dictionary<string, IList<Guid>>() };
			OpenModel model = null;
			OpenMessages messages = null;
			link.CreateIDEAOpenModel(new IOMSettings() { FileName = "Portal.rtd", CountryCode = CountryCode.ECEN }, ref model, ref messages);
			link.AddConnectionToOpenModel(project, model, messages, new List<int> { 2 }, new List<int> { 1, 2 }, null);
			OpenModelResult results = new OpenModelResult();
			link.ResultsForLoadCaseContainer(project, model, results);

			Console.WriteLine($"Robot model {model.OriginSettings.ProjectName}:");
			foreach (var point in model.Point3D)
				Console.WriteLine($"  node {point.Id} ({point.X}; {point.Y}; {point.Z})");
			foreach (var material in model.MatSteel)
				Console.WriteLine($"  material {material.Id} {material.Name}");
			foreach (var css in model.CrossSection)
				Console.WriteLine($"  cross-section {css.Id} {css.Name}");
			foreach (var member in model.Member1D)
				Console.WriteLine($"  member {member.Id} {member.Name}");
			foreach (var connection in model.ConnectionPoint)
				Console.WriteLine($"  connection {connection.Id} {connection.Name}: members " + string.Join(", ", connection.ConnectedMembers.Select(m => m.Id)));
			Console.WriteLine($"  members with forces: {results.ResultOnMembers.Sum(r => r.Members.Count)} (the stand-in runs no analysis)");
			return 0;
		}
	}
}
