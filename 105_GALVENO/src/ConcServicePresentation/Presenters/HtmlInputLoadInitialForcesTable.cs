/*
 * Builds a report table of the initial internal forces acting on components. Table walks the input
 * loads and keeps only those whose LoadImpulse is an InternalForce. It wraps each kept load in the
 * nested HtmlInputLoadVM and pairs the rows with eight column definitions. The column names match
 * properties of that row wrapper: time and component id are reached through its Load property, and
 * the six force values through its own getters. The list is given at construction and is read only
 * when Table is called.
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
	public class HtmlInputLoadInitialForcesTable : HtmlTable
	{
		/// <summary>
		/// The constructor keeps the caller's list reference, so changes made to the list before
		/// Table runs appear in the table.
		/// </summary>
		private IList<InputLoadInComponent> actResult;

		public HtmlInputLoadInitialForcesTable(IList<InputLoadInComponent> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}


		/// <summary>
		/// Returns null rather than an empty table when no load carries an InternalForce, so
		/// callers must check for null.
		/// </summary>
		public override SimpleTable Table()
		{
			// table
			var columnTime = new TableColumnDefinition("Load.Time", Resources.Time, new TimeConverter());
			// The component id column has no converter, unlike every other column here.
			var columnComponentId = new TableColumnDefinition("Load.ComponentsId", Resources.Component, null);
			var columnN = new TableColumnDefinition("N", "N", new ForceConverter());
			var columnQy = new TableColumnDefinition("Qy", ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new ForceConverter());
			var columnQz = new TableColumnDefinition("Qz", ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new ForceConverter());
			var columnMx = new TableColumnDefinition("Mx", "T", new BendMomentConverter());
			var columnMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter());
			var columnMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter());

			// The shear columns take Vy and Vz as parameters while their bound properties are Qy
			// and Qz, so parameter strings and property names are not interchangeable here.
			columnN.ConverterParameter = "N";
			columnQy.ConverterParameter = "Vy";
			columnQz.ConverterParameter = "Vz";
			columnMx.ConverterParameter = "Mx";
			columnMy.ConverterParameter = "My";
			columnMz.ConverterParameter = "Mz";

			// Columns appear in the order they are added: time, component, then N, Vy, Vz, T, My,
			// Mz.
			var lstTableColumns = new List<TableColumnDefinition>();
			lstTableColumns.Add(columnTime);
			lstTableColumns.Add(columnComponentId);

			lstTableColumns.Add(columnN);
			lstTableColumns.Add(columnQy);
			lstTableColumns.Add(columnQz);
			lstTableColumns.Add(columnMx);
			lstTableColumns.Add(columnMy);
			lstTableColumns.Add(columnMz);

			var lstTableRow = new List<object>();
			foreach (var inputLoad in actResult)
			{
                // Loads with any other impulse type are skipped, which lets the row getters below
                // cast without a null check.
                if (inputLoad.LoadImpulse is InternalForce)
				    lstTableRow.Add(new HtmlInputLoadVM(inputLoad));
			}

            if (lstTableRow.Count == 0)
            {
                return null;
            }
			return new SimpleTable(lstTableRow, lstTableColumns);
		}


		/// <summary>
		/// Row wrapper whose getters cast LoadImpulse again on every read and rely on the type
		/// filter in Table.
		/// </summary>
		private class HtmlInputLoadVM
		{
			private InputLoadInComponent load;

			public HtmlInputLoadVM(InputLoadInComponent load)
			{
				this.load = load;
			}

			public InputLoadInComponent Load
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
