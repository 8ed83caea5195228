/*
 * Holds the members, plates, welds and fastener grids given to the sorter as plain settable
 * sequences, each null until assigned, with no checks on what is stored.
 */
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	public sealed class SorterData
	{
		public SorterData()
		{
		}

		public IEnumerable<Member> Members { get; set; }
		public IEnumerable<Plate> Plates { get; set; }
		public IEnumerable<Weld> Welds { get; set; }
		public IEnumerable<FastenerGrid> Fasteners { get; set; }

		/// <summary>
		/// The sorter's name for Fasteners.
		/// </summary>
		public IEnumerable<FastenerGrid> FastenerGrid
		{
			get => Fasteners;
			set => Fasteners = value;
		}
	}
}
