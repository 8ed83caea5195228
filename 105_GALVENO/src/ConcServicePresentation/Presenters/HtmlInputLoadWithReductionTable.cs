/*
 * Builds a report table of input loads taken from an InputLoadWithReductionVM. Table reads its
 * Loads collection, wraps each InputLoad in the nested HtmlInputLoadWithReductionVM and pairs the
 * rows with seven columns. The first column shows the combination type through InputLoadConverter
 * with the CombiType parameter. The other six show the InternalForce components through force and
 * bending moment converters. No time or component column is included.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using CI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;


namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlInputLoadWithReductionTable : HtmlTable
	{
		/// <summary>
		/// Only its Loads collection is used, and only when Table is called.
		/// </summary>
		private InputLoadWithReductionVM actResult;

		public HtmlInputLoadWithReductionTable(InputLoadWithReductionVM actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}


		public override SimpleTable Table()
		{
			/////////////TABLUKA
			var clmnCombiType = new TableColumnDefinition("Load", Resources.Combination_Type, new InputLoadConverter());
			clmnCombiType.ConverterParameter = "CombiType";
			var clmnN = new TableColumnDefinition("N", "N", new ForceConverter());
			var clmnQy = new TableColumnDefinition("Qy", ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new ForceConverter());
			var clmnQz = new TableColumnDefinition("Qz", ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new ForceConverter());
			// The Mx column is headed T rather than with a subscripted M as My and Mz are.
			var clmnMx = new TableColumnDefinition("Mx", "T", new BendMomentConverter());
			var clmnMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter());
			var clmnMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter());

		    // Vy and Vz are the parameters for the columns bound to Qy and Qz, while the other
		    // four parameters equal their property names.
		    clmnN.ConverterParameter = "N";
		    clmnQy.ConverterParameter = "Vy";
		    clmnQz.ConverterParameter = "Vz";
		    clmnMx.ConverterParameter = "Mx";
		    clmnMy.ConverterParameter = "My";
		    clmnMz.ConverterParameter = "Mz";

			var lstTableColumns = new List<TableColumnDefinition>();
		    lstTableColumns.Add(clmnCombiType);
		    lstTableColumns.Add(clmnN);
		    lstTableColumns.Add(clmnQy);
		    lstTableColumns.Add(clmnQz);
		    lstTableColumns.Add(clmnMx);
		    lstTableColumns.Add(clmnMy);
		    lstTableColumns.Add(clmnMz);

			var lstTableRow = new List<object>();
			// The impulse type is not filtered, so each load must carry an InternalForce for the
			// getters below to read it.
			foreach (var load in actResult.Loads)
			{
				lstTableRow.Add(new HtmlInputLoadWithReductionVM(load));
			}
			// Null tells the caller that the Loads collection was empty.
			if (lstTableRow.Count == 0)
			{
				return null;
			}

			return new SimpleTable(lstTableRow, lstTableColumns);

		}

		private class HtmlInputLoadWithReductionVM
		{
			private InputLoad load;
			
			public HtmlInputLoadWithReductionVM(InputLoad load)
			{
				this.load = load;
			}

			public InputLoad Load
			{
				get { return load; }
			}

			public double N
			{
				get { return (load.LoadImpulse as InternalForce).N; }
			}

			public double Qy
			{
				get { return (load.LoadImpulse as InternalForce).Qy; }
			}

			public double Qz
			{
				get { return (load.LoadImpulse as InternalForce).Qz; }
			}

			public double Mx
			{
				get { return (load.LoadImpulse as InternalForce).Mx; }
			}

			public double My
			{
				get { return (load.LoadImpulse as InternalForce).My; }
			}

			public double Mz
			{
				get { return (load.LoadImpulse as InternalForce).Mz; }
			}
		}
	}
}
