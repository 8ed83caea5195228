/*
 * Produces the same eight-column layout as the detailed internal-forces table: one row per
 * InputLoad with combination type, load type and six force components. Table builds the columns,
 * wraps each load in a private row object and hands both to SimpleTable with alternating row
 * backgrounds. Force values are read from the load's LoadImpulse as CI.Common.InternalForce
 * whenever a row property is accessed.
 */
namespace GALVENO.UI.Services.Prestress
{
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Services.Prestress.Presenters;
    using GALVENO.UI.Services.Prestress.Properties;
    using System.Collections.Generic;
    using System.Windows;

    using Res = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

    public class HtmlInternalForcesPrestressTable : HtmlTable
    {
        #region Fields

        /// <summary>
        /// Kept by reference, so the list's contents at the time Table runs decide the rows.
        /// </summary>
        private readonly IList<GALVENO.Concrete.SingleCheckProject.InputLoad> actResult;
        #endregion Fields

        #region Constructors

        public HtmlInternalForcesPrestressTable(IList<GALVENO.Concrete.SingleCheckProject.InputLoad> actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        #endregion Constructors

        #region Methods
        public override SimpleTable Table()
        {
            // Combination type and load type both come from binding the Load property through
            // InputLoadConverter. The parameter strings CombiType and LoadType select which of the
            // two is shown.
            var comboNameColumn = new TableColumnDefinition("Load", Res.Combination_Type, new GALVENO.ConcServicePresentation.Presenters.InputLoadConverter());
            comboNameColumn.ConverterParameter = "CombiType";
            var loadNameColumn = new TableColumnDefinition("Load", Res.Load_Type, new GALVENO.ConcServicePresentation.Presenters.InputLoadConverter());
            loadNameColumn.ConverterParameter = "LoadType";
            // Shear components are bound as Qy and Qz on the row object, while their converter
            // parameters below are Vy and Vz.
            var nColumn = new TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter());
            var vyColumn = new TableColumnDefinition("Qy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new CI.Common.UnitConverters.ForceConverter());
            var vzColumn = new TableColumnDefinition("Qz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new CI.Common.UnitConverters.ForceConverter());
            // This column shows Mx under the header T.
            var mtColumn = new TableColumnDefinition("Mx", "T", new CI.Common.UnitConverters.BendMomentConverter());
            var myColumn = new TableColumnDefinition("My", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter());
            var mzColumn = new TableColumnDefinition("Mz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter());
            nColumn.ConverterParameter = "N";
            vyColumn.ConverterParameter = "Vy";
            vzColumn.ConverterParameter = "Vz";
            mtColumn.ConverterParameter = "Mx";
            myColumn.ConverterParameter = "My";
            mzColumn.ConverterParameter = "Mz";

            // This is the same column list as the detailed table, in the same order.
            var columnDefinitions = new List<TableColumnDefinition>{ comboNameColumn, loadNameColumn , nColumn, vyColumn, vzColumn, mtColumn, myColumn, mzColumn };
            var viewmodels = new List<object>();
            foreach (GALVENO.Concrete.SingleCheckProject.InputLoad actresult in actResult)
                viewmodels.Add(new HtmlInternalForcesPrestressVM(actresult));
            // When the list is empty the method returns null instead of a SimpleTable.
            if (viewmodels.Count == 0)
                return null;
            return new SimpleTable(viewmodels, columnDefinitions) { UseAlternatingRowBackground = true };
        }
        #endregion Methods

        /// <summary>
        /// Row wrapper that exposes the load and its force components under the property names the
        /// columns bind to.
        /// </summary>
        private class HtmlInternalForcesPrestressVM
        {
            #region Fields

            private GALVENO.Concrete.SingleCheckProject.InputLoad load;

            #endregion Fields

            #region Constructors

            public HtmlInternalForcesPrestressVM(GALVENO.Concrete.SingleCheckProject.InputLoad load)
            {
                this.load = load;
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// This is the target of both converter columns, which bind the load as a whole.
            /// </summary>
            public GALVENO.Concrete.SingleCheckProject.InputLoad Load { get { return load; } }

            /// <summary>
            /// Each component casts LoadImpulse to CI.Common.InternalForce again on every read;
            /// nothing is cached.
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
