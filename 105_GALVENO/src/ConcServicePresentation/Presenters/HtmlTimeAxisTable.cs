/*
 * Presents the time axis of a creep and shrinkage analysis as a SimpleTable. Table() defines seven
 * columns keyed by property name and wraps each time point, sorted by ascending Time, in a private
 * view model whose properties carry those names. It returns null when there are no time points.
 * The wrapper strips control characters from Name and Description and HTML-encodes them, and
 * passes the other values through unchanged.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.Services.Concrete;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Represents an HTML table that shows the TimeAxis of the creep and shrinkage analysis.
    /// </summary>
    public class HtmlTimeAxisTable : HtmlTable
    {
        /// <summary>
        /// The time axis of the creep and shrinkage analysis.
        /// </summary>
        private readonly ITimeAxis timeAxis;

        /// <summary>
        /// Its property names must stay equal to the first arguments of the column definitions in
        /// Table(), which refer to columns by those names.
        /// </summary>
        private class HtmlTimeAxisVM
        {
            private readonly ITimePoint time;

            public HtmlTimeAxisVM(ITimePoint time)
            {
                this.time = time;
            }

            /// <summary>
            /// Control characters are removed before encoding, so the name appears as plain text in
            /// the HTML.
            /// </summary>
            public string Name => System.Web.HttpUtility.HtmlEncode(Helpers.RemoveControlChars(this.time.Name));

            public double Time => time.Time;
            
            public bool Stage => time.Stage;

            public double Age => time.Age;

            public bool Prestressing => time.Prestressing;

            public bool LastConstructionStage => time.LastConstructionStage;
            
            public string Description => System.Web.HttpUtility.HtmlEncode(Helpers.RemoveControlChars(time.Description));
        }

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlTimeAxisTable"/> class.
        /// </summary>
        /// <param name="timeAxis">Time axis of the creep and shrinkage analysis.</param>
        /// <param name="resources">Set of resources used for formatting.</param>
        public HtmlTimeAxisTable(ITimeAxis timeAxis, ResourceDictionary resources) : base(resources)
        {
            this.timeAxis = timeAxis;
        }

        #endregion
        
        #region Overrides
        
        /// <inheritdoc />
        public override SimpleTable Table()
        {
            var colName = new TableColumnDefinition("Name", Resources.Name, null);
            var colTime = new TableColumnDefinition("Time", Resources.Time, new TimeConverter());
            // The three Boolean columns pass "OnlyTrue" as the parameter to BoolNameConverter.
            var colStage = new TableColumnDefinition("Stage", Resources.Stage, new BoolNameConverter(), null)
            { ConverterParameter = "OnlyTrue" };
            var colAge = new TableColumnDefinition("Age", Resources.Age, new TimeConverter());
            var colPrestressing = new TableColumnDefinition("Prestressing", Resources.Prestressing, new BoolNameConverter(),
                null) { ConverterParameter = "OnlyTrue" };
            var colLastCs = new TableColumnDefinition("LastConstructionStage", Resources.LastConstructionStage, new BoolNameConverter(),
                null) { ConverterParameter = "OnlyTrue" };
            var colDescription = new TableColumnDefinition("Description", Resources.Description, null);

            var columns = new List<TableColumnDefinition>
            {
                colName, colTime, colStage, colAge, colPrestressing, colLastCs, colDescription
            };

            List<object> vms = new List<object>();
            // OrderBy is a stable sort, so time points with equal Time keep their original order.
            foreach (var c in this.timeAxis.Times.OrderBy(c => c.Time).ToList())
                vms.Add(new HtmlTimeAxisVM(c));
            
            // Returns null rather than an empty table when the axis has no time points.
            return vms.Count > 0 ? new SimpleTable(vms, columns) : null;
        }
        
        #endregion
    }
}
