/*
 * Holds a XAML-backed Section and two classes used for a two-row force table.
 * InternalForcePosition copies the six force components of an InternalForce and adds a Position
 * label. HtmlTableForceRelatedToCss turns an entire and a current force into two such rows, in
 * that order, under seven columns. The column keys Position, N, Qy, Qz, Mx, My and Mz are the
 * property names of InternalForcePosition. Table() returns null unless both forces are given.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System;
using System.Windows;
using System.Windows.Documents;
using CI.Common;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public partial class ResColumnInputsBlock : Section
    {
        public ResColumnInputsBlock()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// An InternalForce with a text label, so each table row can show its label next to the six
    /// force values.
    /// </summary>
    public class InternalForcePosition : InternalForce
    {
        /// <summary>
        /// force must not be null. Its six components are assigned once here, so later assignments
        /// to force's properties do not reach this row.
        /// </summary>
        public InternalForcePosition(string position, InternalForce force)
        {
            this.Position = position;
            this.N = force.N;
            this.Qy = force.Qy;
            this.Qz = force.Qz;
            this.Mx = force.Mx;
            this.My = force.My;
            this.Mz = force.Mz;
        }
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public string Position { get; private set; }
    }

    public class HtmlTableForceRelatedToCss : HtmlTable
    {
        /// <summary>
        /// Both forces are required. If either one is null, Table() returns null rather than
        /// building a table with one row.
        /// </summary>
        private InternalForce entire;
        private InternalForce current;

        public HtmlTableForceRelatedToCss(InternalForce entire, InternalForce current, ResourceDictionary resources) : base(resources)
        {
            this.entire = entire;
            this.current = current;
        }

        public override SimpleTable Table()
        {
            // The two-argument overload gives no converter, so the label text is shown as it is.
            TableColumnDefinition positionColumn = new TableColumnDefinition("Position", Resources.DictionaryConcreteResultsString_HeaderRecalculatedInternalForcesTo);
            TableColumnDefinition NColumn = new TableColumnDefinition("N", "N", new ForceConverter());
            // The Qy and Qz properties appear under the headers V_y and V_z. Their converter
            // parameters below are "Vy" and "Vz", not the property names.
            TableColumnDefinition QyColumn = new TableColumnDefinition("Qy", ProtocolHelpersCs.WriteSubscriptValue("V", "y"), new ForceConverter());
            TableColumnDefinition QzColumn = new TableColumnDefinition("Qz", ProtocolHelpersCs.WriteSubscriptValue("V", "z"), new ForceConverter());
            TableColumnDefinition MxColumn = new TableColumnDefinition("Mx", ProtocolHelpersCs.WriteSubscriptValue("M", "x"), new BendMomentConverter());
            TableColumnDefinition MyColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter());
            TableColumnDefinition MzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter());

            // Each converter gets the name of the component it formats. The moments pass their own
            // names, Mx, My and Mz.
            NColumn.ConverterParameter = "N";
            QyColumn.ConverterParameter = "Vy";
            QzColumn.ConverterParameter = "Vz";
            MxColumn.ConverterParameter = "Mx";
            MyColumn.ConverterParameter = "My";
            MzColumn.ConverterParameter = "Mz";

            var columnDefs = new System.Collections.Generic.List<TableColumnDefinition>();
            columnDefs.Add(positionColumn);
            columnDefs.Add(NColumn);
            columnDefs.Add(QyColumn);
            columnDefs.Add(QzColumn);
            columnDefs.Add(MxColumn);
            columnDefs.Add(MyColumn);
            columnDefs.Add(MzColumn);

            var items = new System.Collections.Generic.List<object>();
            // The null check comes after the column set-up but before any row is built, so a
            // missing force never reaches the InternalForcePosition constructor.
            if ((entire == null) || (current == null))
                return null;
            // The entire row comes first and the current row second. Each row's label is its
            // Position value.
            items.Add(new InternalForcePosition(Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesToEntire, entire));
            items.Add(new InternalForcePosition(Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesToCurrent, current));
            if (items.Count <= 0)
                return null;
            return new SimpleTable(items, columnDefs);
        }
    }
}
