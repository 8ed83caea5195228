/*
 * Builds a report table with one row per load from the supplied list, showing its time and the six
 * internal-force components. Table defines seven columns that bind by property name to a private
 * row wrapper. The wrapper reads each value from the load's LoadImpulse as a
 * CI.Common.InternalForce. The list is only stored at construction and is enumerated each time
 * Table is called, so its contents at that moment decide the rows.
 */
namespace GALVENO.UI.Services.Prestress
{
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Services.Prestress.Properties;
    using System.Collections.Generic;
    using System.Windows;


    public class HtmlActionStagesTable : HtmlTable
    {
        #region Fields

        /// <summary>
        /// Loads to show, in display order, held by reference, so later changes to the list appear
        /// in the next Table call.
        /// </summary>
        private readonly IList<GALVENO.Concrete.SingleCheckProject.InputLoad> actResult;
        #endregion Fields

        #region Constructors

        public HtmlActionStagesTable(IList<GALVENO.Concrete.SingleCheckProject.InputLoad> actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        #endregion Constructors

        #region Methods

        public override SimpleTable Table()
        {
            // The time column binds the path Load.Time, which reaches through the wrapper's Load
            // property into the load itself rather than naming a property of the wrapper.
            var timeColumn = new TableColumnDefinition("Load.Time", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Age, new CI.Common.UnitConverters.TimeConverter());
            var nColumn = new TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter());
            var vyColumn = new TableColumnDefinition("Qy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new CI.Common.UnitConverters.ForceConverter());
            var vzColumn = new TableColumnDefinition("Qz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new CI.Common.UnitConverters.ForceConverter());
            // This column is bound to Mx but headed "T"; the header text and the bound property
            // name are independent.
            var mtColumn = new TableColumnDefinition("Mx", "T", new CI.Common.UnitConverters.BendMomentConverter());
            var myColumn = new TableColumnDefinition("My", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter());
            var mzColumn = new TableColumnDefinition("Mz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter());
            nColumn.ConverterParameter = "N";
            // The shear columns bind Qy and Qz, but their converters receive Vy and Vz, so
            // renaming one side does not rename the other.
            vyColumn.ConverterParameter = "Vy";
            vzColumn.ConverterParameter = "Vz";
            mtColumn.ConverterParameter = "Mx";
            myColumn.ConverterParameter = "My";
            mzColumn.ConverterParameter = "Mz";
            var columnDefinitions = new List<TableColumnDefinition>{timeColumn, nColumn, vyColumn, vzColumn, mtColumn, myColumn, mzColumn };
            var viewmodels = new List<object>();
            foreach (GALVENO.Concrete.SingleCheckProject.InputLoad actresult in actResult)
                viewmodels.Add(new HtmlActionStagesVM(actresult));
            // An empty load list yields null rather than an empty table, so callers must check for
            // null before adding it.
            if (viewmodels.Count == 0)
                return null;
            return new SimpleTable(viewmodels, columnDefinitions) { UseAlternatingRowBackground = true };
        }
        #endregion Methods

        private class HtmlActionStagesVM
        {
            #region Fields

            private GALVENO.Concrete.SingleCheckProject.InputLoad load;

            #endregion Fields

            #region Constructors

            public HtmlActionStagesVM(GALVENO.Concrete.SingleCheckProject.InputLoad load)
            {
                this.load = load;
            }

            #endregion Constructors

            #region Properties

            public GALVENO.Concrete.SingleCheckProject.InputLoad Load { get { return load; } }

            /// <summary>
            /// Each getter casts LoadImpulse afresh at read time, so values come from the load's
            /// current state, not from a copy taken at construction.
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
