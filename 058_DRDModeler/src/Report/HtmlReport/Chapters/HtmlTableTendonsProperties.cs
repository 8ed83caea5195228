/*
 * Turns a list of 2D tendons into a six-column report table. Table first maps each tendon into a
 * flat TendonBaseVM row and returns null when there are no rows. Otherwise it pairs the rows with
 * column definitions whose first argument matches a TendonBaseVM property name. The Length column
 * is given a PLConverter and both stress columns a StressConverter, and the other columns get no
 * converter.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using DRDModeler.Report.HtmlReport.Chapters;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
 
namespace DRDModeler.Report.HtmlReport.Chapters
{
    public class HtmlTableTendonsProperties : HtmlTable
    {
        #region Fields

        /// <summary>
        /// Holds the list reference passed to the constructor, so changes made to that list later
        /// show up in later calls to Table.
        /// </summary>
        private IList<Tendon2D> tendons;

        #endregion

        #region Consts & Readonly

        #endregion

        #region Constructors

        public HtmlTableTendonsProperties(ResourceDictionary resources, IList<Tendon2D> tendons)
            : base(resources)
        {
            this.tendons = tendons;
        }

        #endregion

        #region Properties

        #endregion

        #region Events

        #endregion

        #region Commands

        #endregion

        #region Methods

        #region Public

        public override SimpleTable Table()
        {
            List<Object> data = new List<Object>();
            // Rows are built before the columns so that an empty tendon list can return early.
            this.FillLoadData(data);
            // Create Columns
            if (data.Count == 0)
            {
                // Returns null rather than an empty table, so callers must handle a null result.
                return null;
            }

            // The first argument matches a TendonBaseVM property name, and the second is the
            // header text from resources.
            TableColumnDefinition name = new TableColumnDefinition("Name", Properties.Resources.Name, null, string.Empty, true);
            TableColumnDefinition materialName = new TableColumnDefinition("MaterialName", Properties.Resources.Material, null, string.Empty, true);
            TableColumnDefinition numberOfStrands = new TableColumnDefinition("NumberOfStrands", Properties.Resources.NumberOfStrandsInTendon, null, string.Empty, true);
            TableColumnDefinition length = new TableColumnDefinition("Length", Properties.Resources.Length, new PLConverter(), string.Empty, true);
            // The header joins the two resource strings with " - ", for example "Stress -
            // Beginning".
            TableColumnDefinition stressBeg = new TableColumnDefinition("StressBeg", string.Format("{0} - {1}", Properties.Resources.Stress, Properties.Resources.Beginning), new StressConverter(), string.Empty, true);
            TableColumnDefinition stressEnd = new TableColumnDefinition("StressEnd", string.Format("{0} - {1}", Properties.Resources.Stress, Properties.Resources.End), new StressConverter(), string.Empty, true);

            List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>();
            // The order of these Add calls sets the order of the columns.
            columnDefinitions.Add(name);
            columnDefinitions.Add(materialName);
            columnDefinitions.Add(numberOfStrands);
            columnDefinitions.Add(length);
            columnDefinitions.Add(stressBeg);
            columnDefinitions.Add(stressEnd);

            return new SimpleTable(data, columnDefinitions);
        }

        #endregion

        #region private

        #region Data from Model for VM

        #endregion

        #region FillData From Model
        #endregion

        #region FillData From VM

        private void FillLoadData(List<Object> data)
        {
            // The tendon list must not be null, because the foreach would then throw. An empty
            // list yields no rows.
            foreach (Tendon2D tendon in tendons)
            {
                TendonBaseVM tendonGenerated = new TendonBaseVM();
                tendonGenerated.Name = tendon.Name;
                // Every tendon needs a non-null Material, or this line throws.
                tendonGenerated.MaterialName = tendon.Material.Name;
                tendonGenerated.NumberOfStrands = tendon.Number;
                tendonGenerated.Length = tendon.Geometry.Length;
                // Only the first and last stress entries are kept. With three entries, for
                // example, indices 0 and 2 are read, and with one entry both columns show the same
                // value. An empty Stresses collection makes ElementAt throw
                // ArgumentOutOfRangeException.
                tendonGenerated.StressBeg = tendon.Stresses.ElementAt(0).Value;
                tendonGenerated.StressEnd = tendon.Stresses.ElementAt(tendon.Stresses.Count - 1).Value;
                data.Add(tendonGenerated);
            }
        }
        #endregion       

        #endregion

        #endregion
    }

    /// <summary>
    /// A flat row object for one tendon, holding only plain settable properties.
    /// </summary>
    public class TendonBaseVM
    {
        #region Fields
        #endregion

        #region Consts & Readonly
        #endregion

        #region Constructors
        public TendonBaseVM() { }

        public TendonBaseVM(string name, string materialName, double numberOfStrands, double length, double stressBeg, double stressEnd)
        {
            this.Name = name;
            this.MaterialName = materialName;
            this.NumberOfStrands = numberOfStrands;
            this.Length = length;
            this.StressBeg = stressBeg;
            this.StressEnd = stressEnd;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        public string MaterialName { get; set; }

        public double NumberOfStrands { get; set; }

        public double Length { get; set; }

        public double StressBeg { get; set; }

        public double StressEnd { get; set; }

        #endregion

        #region Events
        #endregion

        #region Commands
        #endregion

        #region Methods

        #region Public
        #endregion

        #region private
        #endregion

        #endregion
    }
}
