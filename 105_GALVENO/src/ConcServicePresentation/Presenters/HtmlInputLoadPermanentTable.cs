using System.Collections.Generic;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// The protocol's table of a staged section's permanent load increments: one row a stage's
	/// time, with its internal forces.
	/// </summary>
	public class HtmlInputLoadPermanentTable : HtmlTable
	{
		private readonly IList<InputLoad> loads;

		public HtmlInputLoadPermanentTable(IList<InputLoad> loads)
			: base(null)
		{
			this.loads = loads;
		}

		public override SimpleTable Table()
		{
			var columnTime = new TableColumnDefinition("Load.Time", Resources.Time, new TimeConverter());
			var columnN = new TableColumnDefinition("N", "N", new ForceConverter()) { ConverterParameter = "N" };
			var columnQy = new TableColumnDefinition("Qy", ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new ForceConverter()) { ConverterParameter = "Vy" };
			var columnQz = new TableColumnDefinition("Qz", ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new ForceConverter()) { ConverterParameter = "Vz" };
			var columnMx = new TableColumnDefinition("Mx", "T", new BendMomentConverter()) { ConverterParameter = "Mx" };
			var columnMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter()) { ConverterParameter = "My" };
			var columnMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter()) { ConverterParameter = "Mz" };
			var columns = new List<TableColumnDefinition> { columnTime, columnN, columnQy, columnQz, columnMx, columnMy, columnMz };

			var rows = new List<object>();
			foreach (InputLoad load in this.loads)
			{
				if (load.LoadImpulse is InternalForce force)
				{
					rows.Add(new Row { Load = load, N = force.N, Qy = force.Qy, Qz = force.Qz, Mx = force.Mx, My = force.My, Mz = force.Mz });
				}
			}

			return rows.Count == 0 ? null : new SimpleTable(rows, columns);
		}

		private class Row
		{
			public InputLoad Load { get; set; }

			public double N { get; set; }

			public double Qy { get; set; }

			public double Qz { get; set; }

			public double Mx { get; set; }

			public double My { get; set; }

			public double Mz { get; set; }
		}
	}
}
