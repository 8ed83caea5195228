/*
 * Builds a report table with one row per InputLoad showing only its combination type and the six
 * internal-force components. Unlike the detailed and prestress tables, it has no load-type column.
 * Table sets up seven columns, wraps each load in a private row object and returns a SimpleTable
 * with alternating row backgrounds, or null when there are no loads. Row properties read their
 * values from LoadImpulse as CI.Common.InternalForce at access time.
 */
namespace GALVENO.UI.Services.Prestress
{
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Services.Prestress.Presenters;
    using GALVENO.UI.Services.Prestress.Properties;
    using System.Collections.Generic;
    using System.Windows;

    using Res = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

    public class HtmlInternalForcesTotalTable : HtmlTable
    {
        #region Fields

        /// <summary>
        /// Stored as given and enumerated anew each time Table is called.
        /// </summary>
        private readonly IList<GALVENO.Concrete.SingleCheckProject.InputLoad> actResult;
        #endregion Fields

        #region Constructors

        public HtmlInternalForcesTotalTable(IList<GALVENO.Concrete.SingleCheckProject.InputLoad> actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        #endregion Constructors

        #region Methods

        public override SimpleTable Table()
        {
            // The only descriptive column: it binds the whole Load and asks InputLoadConverter for
            // the combination type through the CombiType parameter.
            var comboNameColumn = new TableColumnDefinition("Load", Res.Combination_Type, new GALVENO.ConcServicePresentation.Presenters.InputLoadConverter());
            comboNameColumn.ConverterParameter = "CombiType";
            var nColumn = new TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter());
            var vyColumn = new TableColumnDefinition("Qy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new CI.Common.UnitConverters.ForceConverter());
            var vzColumn = new TableColumnDefinition("Qz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new CI.Common.UnitConverters.ForceConverter());
            // Headed T while bound to the Mx property.
            var mtColumn = new TableColumnDefinition("Mx", "T", new CI.Common.UnitConverters.BendMomentConverter());
            var myColumn = new TableColumnDefinition("My", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter());
            var mzColumn = new TableColumnDefinition("Mz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter());
            nColumn.ConverterParameter = "N";
            vyColumn.ConverterParameter = "Vy";
            // Converter parameters for the shear columns are Vy and Vz, although the bound
            // properties are Qy and Qz.
            vzColumn.ConverterParameter = "Vz";
            mtColumn.ConverterParameter = "Mx";
            myColumn.ConverterParameter = "My";
            mzColumn.ConverterParameter = "Mz";
            // Seven columns, one fewer than the detailed table, because the load-type column is
            // left out.
            var columnDefinitions = new List<TableColumnDefinition>{ comboNameColumn, nColumn, vyColumn, vzColumn, mtColumn, myColumn, mzColumn };
            var viewmodels = new List<object>();
            foreach (GALVENO.Concrete.SingleCheckProject.InputLoad actresult in actResult)
                viewmodels.Add(new HtmlInternalForcesTotalVM(actresult));
            // An empty list gives null, and the caller decides whether to skip the table.
            if (viewmodels.Count == 0)
                return null;
            return new SimpleTable(viewmodels, columnDefinitions) { UseAlternatingRowBackground = true };
        }

        #endregion Methods

        private class HtmlInternalForcesTotalVM
        {
            #region Fields

            private GALVENO.Concrete.SingleCheckProject.InputLoad load;

            #endregion Fields

            #region Constructors

            public HtmlInternalForcesTotalVM(GALVENO.Concrete.SingleCheckProject.InputLoad load)
            {
                this.load = load;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Bound by the combination-type column through InputLoadConverter.
            /// </summary>
            public GALVENO.Concrete.SingleCheckProject.InputLoad Load { get { return load; } }

            /// <summary>
            /// Evaluated on each read by casting LoadImpulse, so the row holds no copy of the force
            /// values.
            /// </summary>
            public double N { get { return (load.LoadImpulse as CI.Common.InternalForce).N; } }

            public double Qy { get { return (load.LoadImpulse as CI.Common.InternalForce).Qy; } }

            public double Qz { get { return (load.LoadImpulse as CI.Common.InternalForce).Qz; } }

            public double Mx { get { return (load.LoadImpulse as CI.Common.InternalForce).Mx; } }

            public double My { get { return (load.LoadImpulse as CI.Common.InternalForce).My; } }

            public double Mz { get { return (load.LoadImpulse as CI.Common.InternalForce).Mz; } }
            #endregion Properties
        }
    }
}
