/*
 * Plain records for an element with its node keys, and for a bar given by a 2D centre and a
 * diameter.
 */
using System.Collections.Generic;

namespace PrideZa.Structure.Results
{
	public class CssFemElement
	{
		public int Id
		{
			get;
			set;
		}

		public int Inx
		{
			get;
			set;
		}

		public int MatId
		{
			get;
			set;
		}

		public IReadOnlyDictionary<int, CssNodeKey> Nodes { get; } = new Dictionary<int, CssNodeKey>();

		/// <summary>
		/// The key stores the current Inx, so Inx must be set before nodes are added. Adding the
		/// same node id twice throws.
		/// </summary>
		public void AddNode(int idNode)
		{
			(Nodes as IDictionary<int, CssNodeKey>).Add(idNode, new CssNodeKey(Inx, idNode));
		}
	}

	public class Bar
	{
		public int Id
		{
			get;
			set;
		}

		public int Inx
		{
			get;
			set;
		}

		public int MatId
		{
			get;
			set;
		}

		public System.Windows.Point Centre { get; set; }
		public double Diameter { get; set; }
	}
}
