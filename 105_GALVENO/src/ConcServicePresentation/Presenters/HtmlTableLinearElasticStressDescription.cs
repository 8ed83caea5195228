/*
 * Produces a two-column table of stress combinations and their descriptions, with each pair listed
 * once. Compare treats two rows as equal when both Combination and Description are equal. Table
 * passes it to Distinct to drop repeats before building the SimpleTable.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class Compare : IEqualityComparer<LinearElasticStressVM>
    {

        bool IEqualityComparer<LinearElasticStressVM>.Equals(LinearElasticStressVM x, LinearElasticStressVM y)
        {
            // Both fields must match, so rows with the same combination but different descriptions
            // both stay in the table.
            if (!x.Combination.Equals(y.Combination)) return false;
            if (!x.Description.Equals(y.Description)) return false;

            return true;
        }
       
        int IEqualityComparer<LinearElasticStressVM>.GetHashCode(LinearElasticStressVM obj)
        {
            // XOR of the two hashes gives equal rows equal hash codes, which Distinct needs to
            // group them.
            return obj.Combination.GetHashCode() ^ obj.Description.GetHashCode();
        }
    }

    public class HtmlTableLinearElasticStressDescription : HtmlTable
    {
        private IEnumerable<LinearElasticStressVM> results;
        public HtmlTableLinearElasticStressDescription(ResourceDictionary resources, IEnumerable<LinearElasticStressVM> results) : base(resources)
        {
            this.results = results;
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition combinationTT = new TableColumnDefinition(nameof(LinearElasticStressVM.Combination), Resources.StressCombination);
            TableColumnDefinition descriptionTT = new TableColumnDefinition(nameof(LinearElasticStressVM.Description), Resources.StressDescription);
            List<TableColumnDefinition> tableColDef = new List<TableColumnDefinition>();
            tableColDef.Add(combinationTT);
            tableColDef.Add(descriptionTT);

            // Distinct keeps the first row of each equal group in input order. ToList fixes that
            // result, so Count and the table see the same rows.
            IEnumerable<LinearElasticStressVM> tableContentVM = results.Distinct(new Compare()).ToList() ;

            // An input with no rows gives null rather than an empty table.
            if (tableContentVM.Count() == 0) return null;

            return new SimpleTable(tableContentVM, tableColDef);


        }

    }
}
