/*
 * Builds a report table of slab input loads. Table pairs ten column definitions with one row per
 * InputLoadSlab, each wrapped in the nested HtmlInputLoadSlabBasicVM. The load type and
 * combination type columns both bind the whole Load object and use the same InputLoadConverter,
 * which tells them apart only by ConverterParameter. The other eight columns read moment, membrane
 * force and shear values that the row wrapper takes from the load's InternalForceMember2D impulse.
 * Moments use M_LConverter and forces use F_LConverter.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Analysis;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlInputLoadSlabBasicTable : HtmlTable
	{
		/// <summary>
		/// Readonly reference to the caller's list; its items are read only when Table runs.
		/// </summary>
		private readonly IList<InputLoadSlab> actResult;

		public HtmlInputLoadSlabBasicTable(IList<InputLoadSlab> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			/////////////TABLUKA
			var clmnLoadType = new TableColumnDefinition("Load", Resources.Load_Type, new InputLoadConverter());
			// LoadType and CombiType are the exact strings InputLoadConverter compares against;
			// any other parameter makes it return an empty string.
			clmnLoadType.ConverterParameter = "LoadType";
			var clmnCombiType = new TableColumnDefinition("Load", Resources.Combination_Type, new InputLoadConverter());
			clmnCombiType.ConverterParameter = "CombiType";
			// Header order is the three moments m_x, m_y, m_xy, then the membrane forces n_x, n_y,
			// n_xy, then the shears v_x, v_y, and the column list below follows the same order.
			var clmnMx = new TableColumnDefinition("Mx", ProtocolHelpersCs.WriteSubscriptValue("m", "x"), new M_LConverter());
			var clmnMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("m", "y"), new M_LConverter());
			var clmnMxy = new TableColumnDefinition("Mxy", ProtocolHelpersCs.WriteSubscriptValue("m", "xy"), new M_LConverter());
			var clmnNx = new TableColumnDefinition("Nx", ProtocolHelpersCs.WriteSubscriptValue("n", "x"), new F_LConverter());
			var clmnNy = new TableColumnDefinition("Ny", ProtocolHelpersCs.WriteSubscriptValue("n", "y"), new F_LConverter());
			var clmnNxy = new TableColumnDefinition("Nxy", ProtocolHelpersCs.WriteSubscriptValue("n", "xy"), new F_LConverter());
			var clmnQx = new TableColumnDefinition("Qx", ProtocolHelpersCs.WriteSubscriptValue("v", "x"), new F_LConverter());
			var clmnQy = new TableColumnDefinition("Qy", ProtocolHelpersCs.WriteSubscriptValue("v", "y"), new F_LConverter());


			var lstTableColumns = new List<TableColumnDefinition>();
			lstTableColumns.Add(clmnLoadType);
			lstTableColumns.Add(clmnCombiType);
			lstTableColumns.Add(clmnMx);
			lstTableColumns.Add(clmnMy);
			lstTableColumns.Add(clmnMxy);
			lstTableColumns.Add(clmnNx);
			lstTableColumns.Add(clmnNy);
			lstTableColumns.Add(clmnNxy);
			lstTableColumns.Add(clmnQx);
			lstTableColumns.Add(clmnQy);

			// Every slab load becomes a row; unlike the component initial forces table, there is
			// no filter on the impulse type.
			var lstTableRow = new List<object>();
			foreach (var pointLocation in actResult)
			{
				lstTableRow.Add(new HtmlInputLoadSlabBasicVM(pointLocation));
			}
			// An empty input list yields null instead of an empty table, so callers must check for
			// it.
			if (lstTableRow.Count == 0)
			{
				return null;
			}
			return new SimpleTable(lstTableRow, lstTableColumns);
		}


		/// <summary>
		/// Each getter casts LoadImpulse to InternalForceMember2D on every read, so every load in
		/// the list must carry that impulse type for its row values to be read.
		/// </summary>
		private class HtmlInputLoadSlabBasicVM
		{
			private readonly InputLoadSlab load;

			public HtmlInputLoadSlabBasicVM(InputLoadSlab load)
			{
				this.load = load;
			}

			public InputLoadSlab Load
			{
				get { return load; }
			}

			public double Nx
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Nx; }
			}

			public double Ny
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Ny; }
			}

			public double Nxy
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Nxy; }
			}

			public double Mx
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Mx; }
			}

			public double My
			{
				get { return (load.LoadImpulse as InternalForceMember2D).My; }
			}

			public double Mxy
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Mxy; }
			}

			public double Qx
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Qx; }
			}

			public double Qy
			{
				get { return (load.LoadImpulse as InternalForceMember2D).Qy; }
			}
		}
	}
}
