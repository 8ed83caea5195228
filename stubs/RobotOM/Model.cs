// Plain stand-in for the RobotOM COM interop of the Robot analysis program: a project whose
// structure keeps the nodes, bars, labels and cases that it is given, by number, and the numbers
// of the objects selected in it. It runs no analysis: it holds only the bar forces it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RobotOM
{
	public class RobotProject
	{
		public RobotStructure Structure { get; } = new RobotStructure();
	}

	public class RobotStructure
	{
		int lastUniqueId;

		public RobotStructure()
		{
			Nodes = new RobotNodeServer(this);
			Bars = new RobotBarServer(this);
			Labels = new RobotLabelServer(this);
		}

		public RobotNodeServer Nodes { get; }
		public RobotBarServer Bars { get; }
		public RobotLabelServer Labels { get; }
		public RobotSelectionFactory Selections { get; } = new RobotSelectionFactory();
		public RobotCaseServer Cases { get; } = new RobotCaseServer();
		public RobotResultServer Results { get; } = new RobotResultServer();

		internal int NextUniqueId() { return ++lastUniqueId; }
	}

	public class RobotNode : IRobotNode
	{
		public int Number { get; set; }
		public int UniqueId { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }

		/// <summary>A bar's end node stands for its number where the link wants a number.</summary>
		public static implicit operator int(RobotNode node) { return node.Number; }
	}

	public class RobotBar : IRobotBar
	{
		public int Number { get; set; }
		public string Name { get; set; } = string.Empty;
		public int UniqueId { get; set; }
		public RobotNode StartNode { get; set; }
		public RobotNode EndNode { get; set; }
		int IRobotBar.StartNode { get { return StartNode; } }
		int IRobotBar.EndNode { get { return EndNode; } }
		internal RobotLabelServer LabelServer { get; set; }
		public Dictionary<IRobotLabelType, IRobotLabel> Labels { get; } = new Dictionary<IRobotLabelType, IRobotLabel>();

		public double Length
		{
			get { return Math.Sqrt(Sq(EndNode.X - StartNode.X) + Sq(EndNode.Y - StartNode.Y) + Sq(EndNode.Z - StartNode.Z)); }
		}

		static double Sq(double value) { return value * value; }

		public int HasLabel(IRobotLabelType type) { return Labels.ContainsKey(type) ? 1 : 0; }

		public IRobotLabel GetLabel(IRobotLabelType type)
		{
			IRobotLabel label;
			return Labels.TryGetValue(type, out label) ? label : null;
		}

		/// <summary>Gives the bar the structure's label of that type and name.</summary>
		public void SetLabel(IRobotLabelType type, string name)
		{
			IRobotLabel label = LabelServer.Get(type, name);
			if (label == null)
				throw new ArgumentException("The structure has no label " + name + ".", nameof(name));
			Labels[type] = label;
		}

		/// <summary>The local axes: x along the bar, y horizontal (global Y for a vertical bar), z = x × y.</summary>
		public void GetLocalMtx(out double x1, out double x2, out double x3, out double y1, out double y2, out double y3, out double z1, out double z2, out double z3)
		{
			double length = Length;
			x1 = (EndNode.X - StartNode.X) / length; x2 = (EndNode.Y - StartNode.Y) / length; x3 = (EndNode.Z - StartNode.Z) / length;
			double horizontal = Math.Sqrt(x1 * x1 + x2 * x2);
			if (horizontal < 1e-9) { y1 = 0; y2 = 1; y3 = 0; }
			else { y1 = -x2 / horizontal; y2 = x1 / horizontal; y3 = 0; }
			z1 = x2 * y3 - x3 * y2; z2 = x3 * y1 - x1 * y3; z3 = x1 * y2 - x2 * y1;
		}
	}

	public class RobotLabel : IRobotLabel
	{
		public string Name { get; set; }
		public int UniqueId { get; set; }
		public object Data { get; set; }
	}

	public class RobotMaterialData : IRobotMaterialData
	{
		public IRobotMaterialType Type { get; set; }
		public double E { get; set; }
		public double NU { get; set; }
		public double RO { get; set; }
		public double RE { get; set; }
		public double RT { get; set; }
	}

	/// <summary>A list read from 1 to Count, as the link reads it.</summary>
	public class RobotCollection : IRobotCollection
	{
		private readonly List<object> items;

		public RobotCollection(IEnumerable<object> items) { this.items = items.ToList(); }

		public int Count { get { return items.Count; } }

		public object Get(int index) { return items[index - 1]; }
	}

	/// <summary>Names read from 1 to Count, as the link reads them.</summary>
	public class RobotNamesArray
	{
		private readonly List<string> names;

		public RobotNamesArray(IEnumerable<string> names) { this.names = names.ToList(); }

		public int Count { get { return names.Count; } }

		public string Get(int index) { return names[index - 1]; }
	}

	/// <summary>The numbers of the objects of one type that the user selected.</summary>
	public class RobotSelection
	{
		public List<int> Numbers { get; } = new List<int>();
	}

	public class RobotSelectionFactory
	{
		private readonly Dictionary<IRobotObjectType, RobotSelection> selections = new Dictionary<IRobotObjectType, RobotSelection>();

		public RobotSelection Get(IRobotObjectType type)
		{
			RobotSelection selection;
			if (!selections.TryGetValue(type, out selection))
				selections[type] = selection = new RobotSelection();
			return selection;
		}
	}

	/// <summary>The structure's nodes, by number.</summary>
	public class RobotNodeServer
	{
		private readonly RobotStructure structure;
		private readonly Dictionary<int, RobotNode> nodes = new Dictionary<int, RobotNode>();

		internal RobotNodeServer(RobotStructure structure) { this.structure = structure; }

		public void Create(int number, double x, double y, double z)
		{
			nodes.Add(number, new RobotNode() { Number = number, UniqueId = structure.NextUniqueId(), X = x, Y = y, Z = z });
		}

		public object Get(int number)
		{
			RobotNode node;
			return nodes.TryGetValue(number, out node) ? node : null;
		}
	}

	/// <summary>The structure's bars, by number.</summary>
	public class RobotBarServer
	{
		private readonly RobotStructure structure;
		private readonly Dictionary<int, RobotBar> bars = new Dictionary<int, RobotBar>();

		internal RobotBarServer(RobotStructure structure) { this.structure = structure; }

		public void Create(int number, int startNode, int endNode)
		{
			RobotNode start = (RobotNode)structure.Nodes.Get(startNode), end = (RobotNode)structure.Nodes.Get(endNode);
			if (start == null || end == null)
				throw new ArgumentException("A bar's nodes must be created first.");
			bars.Add(number, new RobotBar() { Number = number, UniqueId = structure.NextUniqueId(), StartNode = start, EndNode = end, LabelServer = structure.Labels });
		}

		public object Get(int number)
		{
			RobotBar bar;
			return bars.TryGetValue(number, out bar) ? bar : null;
		}

		/// <summary>The selected bars that the structure holds, in the order of the selection.</summary>
		public IRobotCollection GetMany(RobotSelection selection)
		{
			return new RobotCollection(selection.Numbers.Where(bars.ContainsKey).Select(n => (object)bars[n]));
		}
	}

	/// <summary>The structure's labels, by type and name.</summary>
	public class RobotLabelServer
	{
		private readonly RobotStructure structure;
		private readonly List<RobotLabel> materials = new List<RobotLabel>(), sections = new List<RobotLabel>();

		internal RobotLabelServer(RobotStructure structure) { this.structure = structure; }

		List<RobotLabel> Of(IRobotLabelType type) { return type == IRobotLabelType.I_LT_BAR_MATERIAL ? materials : sections; }

		public IRobotLabel Create(IRobotLabelType type, string name, object data)
		{
			RobotLabel label = new RobotLabel() { Name = name, UniqueId = structure.NextUniqueId(), Data = data };
			Of(type).Add(label);
			return label;
		}

		public IRobotLabel Get(IRobotLabelType type, string name) { return Of(type).FirstOrDefault(l => l.Name == name); }

		public RobotNamesArray GetAvailableNames(IRobotLabelType type) { return new RobotNamesArray(Of(type).Select(l => l.Name)); }
	}

	public class RobotCase
	{
		public int Number { get; set; }
		public string Name { get; set; }
	}

	/// <summary>The structure's load cases, by number.</summary>
	public class RobotCaseServer
	{
		public List<RobotCase> Cases { get; } = new List<RobotCase>();

		public void Create(int number, string name) { Cases.Add(new RobotCase() { Number = number, Name = name }); }
	}

	/// <summary>The structure's results: the stand-in runs no analysis, so a bar has only the forces it is given.</summary>
	public class RobotResultServer
	{
		private readonly Dictionary<(int, int, double), IRobotBarForceData> forces = new Dictionary<(int, int, double), IRobotBarForceData>();

		/// <summary>Keeps the forces that a run of Robot gave the bar in the case at the position.</summary>
		public void Store(int bar, int loadCase, double relativePosition, IRobotBarForceData data) { forces[(bar, loadCase, relativePosition)] = data; }

		public IRobotBarForceData BarForces(int bar, int loadCase, double relativePosition)
		{
			IRobotBarForceData data;
			return forces.TryGetValue((bar, loadCase, relativePosition), out data) ? data : null;
		}
	}
}
