using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The explanation rows that a protocol chapter collects from its tables' explanation parts, and
	/// the table that GenerateExplanationTable builds of them.
	/// </summary>
	public class ExplanationTable : List<TableRow>
	{
		/// <summary>The table built by GenerateExplanationTable; null before.</summary>
		public Table Table { get; private set; }

		/// <summary>True while the built table holds no row.</summary>
		public bool IsTableEmpty
		{
			get { return this.Table == null || this.Table.RowGroups.All(g => g.Rows.Count == 0); }
		}

		/// <summary>Takes the rows of the group over (a row stands in one group only).</summary>
		public void AddRange(TableRowGroup rows)
		{
			List<TableRow> taken = rows.Rows.ToList();
			rows.Rows.Clear();
			base.AddRange(taken);
		}

		/// <summary>Takes over the rows of the tables that the block is or holds.</summary>
		public void AddRange(Block block)
		{
			Table table = block as Table;
			if (table != null)
			{
				foreach (TableRowGroup group in table.RowGroups)
				{
					this.AddRange(group);
				}
			}
			else if (block is Section)
			{
				foreach (Block inner in ((Section)block).Blocks)
				{
					this.AddRange(inner);
				}
			}
		}

		/// <summary>Builds Table of the collected rows, in the order they were added.</summary>
		public void GenerateExplanationTable()
		{
			if (this.Table != null)
			{
				foreach (TableRowGroup old in this.Table.RowGroups)
				{
					old.Rows.Clear();
				}
			}
			TableRowGroup group = new TableRowGroup();
			foreach (TableRow row in this)
			{
				group.Rows.Add(row);
			}
			this.Table = new Table();
			this.Table.RowGroups.Add(group);
		}
	}
}
