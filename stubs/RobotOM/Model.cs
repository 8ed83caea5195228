// Plain stand-in for the RobotOM COM interop of the Robot analysis program: a project whose structure
// holds no nodes, bars or labels, and keeps the numbers of the objects selected in it.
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
		public RobotNodeServer Nodes { get; } = new RobotNodeServer();
		public RobotBarServer Bars { get; } = new RobotBarServer();
		public RobotLabelServer Labels { get; } = new RobotLabelServer();
		public RobotSelectionFactory Selections { get; } = new RobotSelectionFactory();
	}

	public class RobotNode : IRobotNode
	{
		public int Number { get; set; }
		public int UniqueId { get; set; }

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
		public double Length { get; set; }
		public double[] LocalMtx { get; set; } = new double[9];
		public Dictionary<IRobotLabelType, IRobotLabel> Labels { get; } = new Dictionary<IRobotLabelType, IRobotLabel>();

		public int HasLabel(IRobotLabelType type) { return Labels.ContainsKey(type) ? 1 : 0; }

		public IRobotLabel GetLabel(IRobotLabelType type)
		{
			IRobotLabel label;
			return Labels.TryGetValue(type, out label) ? label : null;
		}

		public void GetLocalMtx(out double x1, out double x2, out double x3, out double y1, out double y2, out double y3, out double z1, out double z2, out double z3)
		{
			x1 = LocalMtx[0]; x2 = LocalMtx[1]; x3 = LocalMtx[2];
			y1 = LocalMtx[3]; y2 = LocalMtx[4]; y3 = LocalMtx[5];
			z1 = LocalMtx[6]; z2 = LocalMtx[7]; z3 = LocalMtx[8];
		}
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

	/// <summary>The structure's nodes: the stand-in's structure holds none.</summary>
	public class RobotNodeServer
	{
		public object Get(int number) { return null; }
	}

	/// <summary>The structure's bars: the stand-in's structure holds none.</summary>
	public class RobotBarServer
	{
		public object Get(int number) { return null; }

		public IRobotCollection GetMany(RobotSelection selection) { return new RobotCollection(new object[0]); }
	}

	/// <summary>The structure's labels: the stand-in's structure holds none.</summary>
	public class RobotLabelServer
	{
		public IRobotLabel Get(IRobotLabelType type, string name) { return null; }

		public RobotNamesArray GetAvailableNames(IRobotLabelType type) { return new RobotNamesArray(new string[0]); }
	}
}
