using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The collection of result tables.
	/// </summary>
	internal class ResultTables
	{
		/// <summary>
		/// Tables keep the order they were added in, and none are ever removed, so an index stays
		/// valid once issued.
		/// </summary>
		private List<ResultTable> tables = new List<ResultTable>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ResultTables"/> class.
		/// </summary>
		public ResultTables()
		{
		}

		/// <summary>
		/// Gets a number of tables.
		/// </summary>
		public int Count
		{
			get { return tables.Count; }
		}

		/// <summary>
		/// Gets the table by its index.
		/// </summary>
		/// <param name="tableIndex">Index of the table.</param>
		/// <returns>The <see cref="ResultTable"/>.</returns>
		public ResultTable GetTable(int tableIndex)
		{
			// The index must be in 0..Count-1; the List indexer throws ArgumentOutOfRangeException
			// otherwise.
			return tables[tableIndex];
		}

		/// <summary>
		/// Adds the result table to collection.
		/// </summary>
		/// <param name="table">The <see cref="ResultTable"/>.</param>
		public void AddTable(ResultTable table)
		{
			// There is no null or duplicate check, so the same table can be added more than once.
			tables.Add(table);
		}
	}

	/// <summary>
	/// The table with results for checked points for given material.
	/// </summary>
	internal class ResultTable
	{
		/// <summary>
		/// Rows keep the order they were added in; Row(index) depends on that order.
		/// </summary>
		private List<ResultTableRow> rows = new List<ResultTableRow>();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ResultTable"/> class.
		/// </summary>
		public ResultTable()
		{
		}

		/// <summary>
		/// Gets or sets the header of table.
		/// </summary>
		public string Header { get; set; }

		/// <summary>
		/// Gets or sets the results to be presented in table.
		/// </summary>
		/// <example>Amax;Mz; Nx; (Eps1, Eps2)</example>
		public string Forces { get; set; }

		/// <summary>
		/// Gets a number of rows.
		/// </summary>
		public int Count
		{
		  get { return rows.Count; }
		}

		/// <summary>
		/// Adds row to collection of rows.
		/// </summary>
		/// <param name="tableRow">The <see cref="ResultTableRow"/>.</param>
		public void AddRow(ResultTableRow tableRow)
		{
			rows.Add(tableRow);
		}

		/// <summary>
		/// Gets the row by its index.
		/// </summary>
		/// <param name="index">Index of the row.</param>
		/// <returns>The <see cref="ResultTableRow"/>.</returns>
		public ResultTableRow Row(int index)
		{
			// The index must be in 0..Count-1, or the List indexer throws
			// ArgumentOutOfRangeException.
			return rows[index];
		}
	}

	/// <summary>
	/// The row in table.
	/// </summary>
	internal class ResultTableRow
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="ResultTableRow"/> class.
		/// </summary>
		/// <param name="resultCheckPoint">The <see cref="IResultCheckPoint"/>.</param>
		 public ResultTableRow(IResultCheckPoint resultCheckPoint, CssCompModelAttribute material)
		{
		  // Both values are stored as given, with no null check.
		  ResultCheckPoint = resultCheckPoint;
		  Material = material;
		}

		/// <summary>
		/// Gets or sets the material.
		/// </summary>
		public CssCompModelAttribute Material { get; set; }

		/// <summary>
		/// Gets or sets the check point for which results are presented in given moment.
		/// </summary>
		public IResultCheckPoint ResultCheckPoint { get; set; }
	}  
}
