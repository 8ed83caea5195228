// Plain stand-in for the AxisVM analysis program's COM model: an application and its model, which
// keeps the nodes, members, materials and cross-sections it is given, by index from 1, and the
// selected nodes and members, the load cases, the combinations and the members' forces it is given.
// It runs no analysis.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AxisVM
{
	public class AxisVMApplication
	{
		public AxisVMModel Model { get; } = new AxisVMModel();

		/// <summary>What the host hands its plug-ins: a pointer to the application (a GC handle here).</summary>
		public IntPtr Pointer()
		{
			return GCHandle.ToIntPtr(GCHandle.Alloc(this));
		}

		/// <summary>The application that a pointer handed to a plug-in stands for.</summary>
		public static AxisVMApplication FromPointer(IntPtr pointer)
		{
			return (AxisVMApplication)GCHandle.FromIntPtr(pointer).Target;
		}
	}

	public class AxisVMModel
	{
		public List<AxisVMNode> Nodes { get; } = new List<AxisVMNode>();
		public List<AxisVMMember> Members { get; } = new List<AxisVMMember>();
		public List<AxisVMMaterialData> Materials { get; } = new List<AxisVMMaterialData>();
		public List<AxisVMCrossSectionData> CrossSections { get; } = new List<AxisVMCrossSectionData>();
		public HashSet<int> SelectedNodes { get; } = new HashSet<int>();
		public HashSet<int> SelectedMembers { get; } = new HashSet<int>();
		public List<AxisVMLoadCase> LoadCases { get; } = new List<AxisVMLoadCase>();
		public List<AxisVMCombination> Combinations { get; } = new List<AxisVMCombination>();
		public List<AxisVMMemberForce> MemberForces { get; } = new List<AxisVMMemberForce>();

		/// <summary>Adds the node and gives back its index.</summary>
		public int AddNode(double x, double y, double z)
		{
			Nodes.Add(new AxisVMNode() { X = x, Y = y, Z = z });
			return Nodes.Count;
		}

		public int AddMaterial(AxisVMMaterialData material)
		{
			Materials.Add(material);
			return Materials.Count;
		}

		public int AddCrossSection(AxisVMCrossSectionData crossSection)
		{
			CrossSections.Add(crossSection);
			return CrossSections.Count;
		}

		/// <summary>Adds a member between two nodes, of one material and cross-section (indices from 1), and gives back its index.</summary>
		public int AddMember(string name, int node1, int node2, int material, int crossSection)
		{
			if (node1 < 1 || node1 > Nodes.Count || node2 < 1 || node2 > Nodes.Count || material < 1 || material > Materials.Count || crossSection < 1 || crossSection > CrossSections.Count)
				throw new ArgumentException("A member's nodes, material and cross-section must be in the model.");
			Members.Add(new AxisVMMember() { Name = name, Node1 = node1, Node2 = node2, Material = material, CrossSection = crossSection });
			return Members.Count;
		}
	}

	public class AxisVMNode
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}

	public class AxisVMMember
	{
		public string Name { get; set; }
		public int Node1 { get; set; }
		public int Node2 { get; set; }
		public int Material { get; set; }
		public int CrossSection { get; set; }
	}

	public enum AxisVMMaterialType { Steel, Concrete, Other }

	/// <summary>A material: E and strengths in kN/m² (as AxisVM gives them), density in kg/m³.</summary>
	public class AxisVMMaterialData
	{
		public string Name { get; set; }
		public AxisVMMaterialType Type { get; set; }
		public double E { get; set; }
		public double Nu { get; set; }
		public double Density { get; set; }
		public double Fy { get; set; }
		public double Fu { get; set; }
		public double Fy40 { get; set; }
		public double Fu40 { get; set; }
		public double Fc { get; set; }
	}

	public enum AxisVMCrossSectionShape { Rectangular, Circular, Other }

	/// <summary>A cross-section: its shape and sizes in metres (Size1 the height, or the diameter of a circle; Size2 the width).</summary>
	public class AxisVMCrossSectionData
	{
		public string Name { get; set; }
		public AxisVMCrossSectionShape Shape { get; set; }
		public double Size1 { get; set; }
		public double Size2 { get; set; }
		public double Rotation { get; set; }
	}

	/// <summary>A load case: its name and whether its load is permanent.</summary>
	public class AxisVMLoadCase
	{
		public string Name { get; set; }
		public bool Permanent { get; set; }
	}

	/// <summary>A combination of load cases and other combinations (indices from 1), with factors; an envelope takes their extremes.</summary>
	public class AxisVMCombination
	{
		public string Name { get; set; }
		public bool Envelope { get; set; }
		public List<AxisVMCombinationItem> Items { get; } = new List<AxisVMCombinationItem>();
	}

	/// <summary>An item of a combination: a load case, or (where LoadCase is 0) a combination, with its factor.</summary>
	public class AxisVMCombinationItem
	{
		public int LoadCase { get; set; }
		public int Combination { get; set; }
		public double Factor { get; set; }
	}

	/// <summary>
	/// A member's forces in a load case at a position (a fraction of its length from Node1), in kN and
	/// kNm, in the member's local system (x from Node1 to Node2): Nx positive in tension.
	/// </summary>
	public class AxisVMMemberForce
	{
		public int Member { get; set; }
		public int LoadCase { get; set; }
		public double Position { get; set; }
		public double Nx { get; set; }
		public double Vy { get; set; }
		public double Vz { get; set; }
		public double Tx { get; set; }
		public double My { get; set; }
		public double Mz { get; set; }
	}
}
