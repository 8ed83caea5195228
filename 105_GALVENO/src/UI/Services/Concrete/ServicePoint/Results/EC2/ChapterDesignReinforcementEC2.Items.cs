using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public partial class ChapterDesignReinforcementEC2
    {
        /// <summary>
        /// Builds the chapter of the reinforcement the section needs from the result in the data
        /// context: the design forces with the areas of the tension and compression reinforcement
        /// (<see cref="HtmlTableDesignReinforcement"/>) of the decisive combination, and the
        /// nonconformities.
        /// </summary>
        private void SetItemsSource()
        {
            result = DataContext as ResultCheckViewModel;
            if (result == null)
            {
                return;
            }

            // The design of one combination, or the decisive one of a list of combinations.
            var design = result.Result as ResDesignReinforcementOneCombi ?? (result.Result as IResListChecks)?.ExtremeCombi as ResDesignReinforcementOneCombi;
            if (design == null)
            {
                return;
            }

            var table = new HtmlTableDesignReinforcement(design, Resources).Table();
            if (table != null)
            {
                string caption = string.Empty;
                string combiName = result.ActualResutlCombinationName(design.CombiType);
                if (!string.IsNullOrEmpty(combiName))
                {
                    caption = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + combiName;
                }

                AddTable(table, caption, false);
            }

            if (result.AddNonConformities)
            {
                AddText(ProtocolHelpersCs.WriteNonconformityTable(design.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false);
            }
        }
    }
}
