// Stand-in for the STAAD.Pro program as its OpenSTAAD object answers the link (a host program, not
// served here; the link reaches it late-bound): a small model kept in memory, with only the calls the
// link makes. It runs no analysis, so it writes no results file and has no member end forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StaadPublicNS
{
	/// <summary>The program with one model open: its file, units, geometry, properties and loads.</summary>
	public class StandInOpenSTAAD
	{
		internal readonly Dictionary<int, double[]> Nodes = new Dictionary<int, double[]>();
		internal readonly SortedDictionary<int, StandInMember> Members = new SortedDictionary<int, StandInMember>();
		internal readonly Dictionary<string, double[]> Sections = new Dictionary<string, double[]>();
		internal readonly Dictionary<string, double[]> Materials = new Dictionary<string, double[]>();
		internal readonly SortedDictionary<int, (string Title, int Type)> LoadCases = new SortedDictionary<int, (string, int)>();
		internal readonly SortedDictionary<int, (string Title, (int Case, double Factor)[] Items)> Combinations = new SortedDictionary<int, (string, (int, double)[])>();
		string fileName;

		/// <summary>A model of the file in metric units (kN, m): base unit 2, 1 is English (kip, in).</summary>
		public StandInOpenSTAAD(string fileName, int baseUnit = 2)
		{
			this.fileName = fileName;
			BaseUnit = baseUnit;
			Geometry = new StandInGeometry(this);
			Property = new StandInProperty(this);
			Load = new StandInLoad(this);
		}

		public int BaseUnit { get; }
		public StandInView View { get; } = new StandInView();
		public StandInGeometry Geometry { get; }
		public StandInProperty Property { get; }
		public StandInLoad Load { get; }

		public void AddNode(int id, double x, double y, double z) => Nodes.Add(id, new[] { x, y, z });

		/// <summary>A material: E, weight density, Poisson, expansion, concrete strength fcu (0 for steel).</summary>
		public void AddMaterial(string name, double e, double density, double poisson, double expansion, double fcu = 0)
			=> Materials.Add(name, new[] { e, density, poisson, expansion, fcu });

		/// <summary>A section with its width, depth and area (a table section keeps its table's values).</summary>
		public void AddSection(string name, double width, double depth, double area) => Sections.Add(name, new[] { width, depth, area });

		public void AddMember(int id, int nodeA, int nodeB, string section, string material, double beta = 0, int countryTable = 0)
			=> Members.Add(id, new StandInMember { NodeA = nodeA, NodeB = nodeB, Section = section, Material = material, Beta = beta, CountryTable = countryTable });

		/// <summary>A primary load case; type 0 dead, 1 live, ...</summary>
		public void AddLoadCase(int number, string title, int type) => LoadCases.Add(number, (title, type));

		public void AddCombination(int number, string title, params (int Case, double Factor)[] items) => Combinations.Add(number, (title, items));

		public void OpenSTAADFile(string file) => fileName = file;

		public void CloseSTAADFile() { }

		public void Quit() { }

		public void GetSTAADFile(ref object file, bool fullPath) => file = fullPath ? fileName : System.IO.Path.GetFileName(fileName);

		public void GetSTAADFile(ref string file, bool fullPath) => file = fullPath ? fileName : System.IO.Path.GetFileName(fileName);

		public int GetBaseUnit() => BaseUnit;

		public int GetInputUnitForForce(object unit) => BaseUnit == 1 ? 1 : 5;

		public int GetInputUnitForLength(object unit) => BaseUnit == 1 ? 0 : 3;
	}

	public class StandInMember
	{
		public int NodeA, NodeB, CountryTable;
		public string Section, Material;
		public double Beta;
	}

	/// <summary>Nodes, members and the selection.</summary>
	public class StandInGeometry
	{
		readonly StandInOpenSTAAD model;
		readonly SortedSet<int> selectedNodes = new SortedSet<int>(), selectedBeams = new SortedSet<int>();

		internal StandInGeometry(StandInOpenSTAAD model) { this.model = model; }

		public int GetMemberCount() => model.Members.Count;

		public void GetBeamList(ref int[] beams) => model.Members.Keys.ToArray().CopyTo(beams, 0);

		public void GetMemberIncidence(int beam, ref int nodeA, ref int nodeB)
		{
			nodeA = model.Members[beam].NodeA;
			nodeB = model.Members[beam].NodeB;
		}

		public void GetNodeCoordinates(int node, ref double x, ref double y, ref double z)
		{
			double[] c = model.Nodes[node];
			x = c[0]; y = c[1]; z = c[2];
		}

		public void ClearNodeSelection() => selectedNodes.Clear();

		public void ClearMemberSelection() => selectedBeams.Clear();

		public void SelectNode(int node) { if (model.Nodes.ContainsKey(node)) selectedNodes.Add(node); }

		public void SelectBeam(int beam) { if (model.Members.ContainsKey(beam)) selectedBeams.Add(beam); }

		/// <summary>Selects these beams in place of the beams selected before (the project manager shows a connection's members so).</summary>
		public void SelectMultipleBeams(int[] beams)
		{
			selectedBeams.Clear();
			foreach (int beam in beams) SelectBeam(beam);
		}

		/// <summary>Selects these nodes in place of the nodes selected before.</summary>
		public void SelectMultipleNodes(int[] nodes)
		{
			selectedNodes.Clear();
			foreach (int node in nodes) SelectNode(node);
		}

		public int GetNoOfSelectedNodes() => selectedNodes.Count;

		public int GetNoOfSelectedBeams() => selectedBeams.Count;

		public void GetSelectedNodes(ref int[] nodes, int sorted) => selectedNodes.ToArray().CopyTo(nodes, 0);

		public void GetSelectedBeams(ref int[] beams, int sorted) => selectedBeams.ToArray().CopyTo(beams, 0);
	}

	/// <summary>The program's drawing of the model: the stand-in draws nothing, so showing, hiding and refreshing change nothing.</summary>
	public class StandInView
	{
		public void HideAllMembers() { }

		public void ShowAllMembers() { }

		public void RefreshView() { }
	}

	/// <summary>The members' sections, materials and beta angles.</summary>
	public class StandInProperty
	{
		readonly StandInOpenSTAAD model;

		internal StandInProperty(StandInOpenSTAAD model) { this.model = model; }

		public string GetBeamSectionName(long beam) => model.Members[(int)beam].Section;

		public int GetCountryTableNo(long beam) => model.Members[(int)beam].CountryTable;

		public double GetBetaAngle(long beam) => model.Members[(int)beam].Beta;

		public string GetBeamMaterialName(long beam) => model.Members[(int)beam].Material;

		/// <summary>Width, depth and area of the member's section; the shear areas and inertias are not kept (0).</summary>
		public void GetBeamProperty(long beam, ref double width, ref double depth, ref double ax, ref double ay, ref double az, ref double ix, ref double iy, ref double iz)
		{
			if (!model.Sections.TryGetValue(model.Members[(int)beam].Section ?? string.Empty, out double[] s))
				return;
			width = s[0]; depth = s[1]; ax = s[2];
		}

		/// <summary>A material's values; an unknown name leaves them 0.</summary>
		public void GetMaterialProperty(string name, ref double e, ref double density, ref double poisson, ref double expansion, ref double fcu)
		{
			if (!model.Materials.TryGetValue(name ?? string.Empty, out double[] m))
				return;
			e = m[0]; density = m[1]; poisson = m[2]; expansion = m[3]; fcu = m[4];
		}
	}

	/// <summary>The primary load cases and the combinations.</summary>
	public class StandInLoad
	{
		readonly StandInOpenSTAAD model;

		internal StandInLoad(StandInOpenSTAAD model) { this.model = model; }

		public int GetPrimaryLoadCaseCount() => model.LoadCases.Count;

		public void GetPrimaryLoadCaseNumbers(ref int[] numbers) => model.LoadCases.Keys.ToArray().CopyTo(numbers, 0);

		public string GetLoadCaseTitle(int number)
			=> model.LoadCases.TryGetValue(number, out var lc) ? lc.Title : model.Combinations[number].Title;

		public int GetLoadType(int number) => model.LoadCases[number].Type;

		public int GetLoadCombinationCaseCount() => model.Combinations.Count;

		public void GetLoadCombinationCaseNumbers(ref int[] numbers) => model.Combinations.Keys.ToArray().CopyTo(numbers, 0);

		/// <summary>The combination's cases and factors, in the arrays' first places.</summary>
		public void GetLoadAndFactorForCombination(int number, ref int[] cases, ref double[] factors)
		{
			var items = model.Combinations[number].Items;
			for (int i = 0; i < items.Length; i++)
			{
				cases[i] = items[i].Case;
				factors[i] = items[i].Factor;
			}
		}
	}
}
