namespace GALVENO.ConcServicePresentation.Presenters
{
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Concrete.ServicePoint.Properties;
    using GALVENO.UI.Infrastructure;
    using GALVENO.UI.Services.Common;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Class produces HTML table with values an loads.
    /// </summary>
    public class HtmlInputLoadBasicTable : HtmlTable
    {
        /// <summary>
        /// The list is kept by reference and read each time Table is called.
        /// </summary>
        private IList<InputLoad> actResult;
        /// <summary>
        ///Initializes a new instance of the HtmlInputLoadBasicTable class.
        /// </summary>
        /// <param name="actResult">Describes combination.</param>
        /// <param name="resources">Define the resource dictionary of HtmlTable.</param>
        public HtmlInputLoadBasicTable(IList<InputLoad> actResult, ResourceDictionary resources)
            : base(resources)
        {
            this.actResult = actResult;
        }

        /// <summary>
        /// Returns SimpleTable that caontains load data.
        /// </summary>
        /// <returns>simple table</returns>
        public override SimpleTable Table()
        {
            // Both of the first two columns bind to the whole Load object; the converter parameter
            // decides whether the load type or the combination type is shown.
            var typeColumn = new TableColumnDefinition("Load", Resources.Load_Type, new InputLoadConverter());
            typeColumn.ConverterParameter = "LoadType";

            var comboColumn = new TableColumnDefinition("Load", Resources.Combination_Type, new InputLoadConverter());
            comboColumn.ConverterParameter = "CombiType";

            // FX column
            var nColumn = new TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter());

            // Qy column
            var vyColumn = new TableColumnDefinition("Qy", ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new CI.Common.UnitConverters.ForceConverter());

            // FZ column
            var vzColumn = new TableColumnDefinition("Qz", ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new CI.Common.UnitConverters.ForceConverter());

            // MX column
            var mtColumn = new TableColumnDefinition("Mx", "T", new CI.Common.UnitConverters.BendMomentConverter());

            // MY column
            var myColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter());

            // MZ column
            var mzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter());


            // Each force column passes its own component name as the converter parameter to the
            // unit converter; "Qy" and "Qz" are passed on as "Vy" and "Vz" to match the headers.
            nColumn.ConverterParameter = "N";
            vyColumn.ConverterParameter = "Vy";
            vzColumn.ConverterParameter = "Vz";
            mtColumn.ConverterParameter = "Mx";
            myColumn.ConverterParameter = "My";
            mzColumn.ConverterParameter = "Mz";

            // The order added here is the column order in the report.
            var columns = new List<TableColumnDefinition>();
            columns.Add(typeColumn);
            columns.Add(comboColumn);
            columns.Add(nColumn);
            columns.Add(vyColumn);
            columns.Add(vzColumn);
            columns.Add(mtColumn);
            columns.Add(myColumn);
            columns.Add(mzColumn);

            List<object> actResultStrings = new List<object>();

            foreach (var item in actResult){
                actResultStrings.Add(new HtmlInputLoadBasicVM(item));
            }

            // Returns null instead of an empty table when the list is empty, so callers must check
            // for null.
            if (actResultStrings.Count == 0)
            {
                return null;
            }

            return new SimpleTable(actResultStrings, columns);
        }

         /// <summary>
         /// Defines load in combination
         /// </summary>
        private class HtmlInputLoadBasicVM
        {
            private InputLoad load;

            /// <summary>
            /// Initializes a new instance of the HtmlInputLoadBasicVM class.
            /// </summary>
            /// <param name="load">Descibes load.</param>
            public HtmlInputLoadBasicVM(InputLoad load)
            {
                this.load = load;
            }

            /// <summary>
            /// Defines the load
            /// </summary>
            public InputLoad Load
            {
                get
                {
                    return load;
                }
            }

            /// <summary>
            /// gets N force value in the load
            /// </summary>
            public double N
            {
                get
                {
                    // LoadImpulse must be an InternalForce; any other type makes the cast give
                    // null and reading the component throws NullReferenceException. The same
                    // applies to every force and moment property below.
                    return (load.LoadImpulse as CI.Common.InternalForce).N;
                }
            }

            /// <summary>
            /// Gets Qy force value in the load.
            /// </summary>
            public double Qy
            {
                get
                {
                    return (load.LoadImpulse as CI.Common.InternalForce).Qy;
                }
            }

            /// <summary>
            /// Gets Qz force value in the load.
            /// </summary>
            public double Qz
            {
                get
                {
                    return (load.LoadImpulse as CI.Common.InternalForce).Qz;
                }
            }

            /// <summary>
            /// Gets Mx bend moment value in the load.
            /// </summary>
            public double Mx
            {
                get
                {
                    return (load.LoadImpulse as CI.Common.InternalForce).Mx;
                }
            }

            /// <summary>
            /// Gets My bend moment value in the load.
            /// </summary>
            public double My
            {
                get
                {
                    return (load.LoadImpulse as CI.Common.InternalForce).My;
                }
            }

            /// <summary>
            /// Gets Mz bend moment value in the load.
            /// </summary>
            public double Mz
            {
                get
                {
                    return (load.LoadImpulse as CI.Common.InternalForce).Mz;
                }
            }
        }
    }
}
