/*
 * Presenter that takes the same detail level, extreme results and resources as the full
 * reinforcement bar table. Its Table returns null without building any columns or rows, so this
 * class never yields a table.
 */
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.Results.Ec2;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.Math.Materials.Concrete.Ec2;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using Prism.Mvvm;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTablePresentationOfAllReinforcementBarsNoLimits : HtmlTable
    {
        private DetailedResultInPoint detailedResultInPoint;
        private IExtremeResultsOnCSS extremeResultsOnCSS;

        /// <summary>
        /// Keeps the detail level and extreme results in fields, and hands the resource dictionary
        /// to the HtmlTable base.
        /// </summary>
        public HtmlTablePresentationOfAllReinforcementBarsNoLimits(DetailedResultInPoint detailedResultInPoint, IExtremeResultsOnCSS extremeResultsOnCSS, ResourceDictionary resources) : base(resources)
        {
            this.detailedResultInPoint = detailedResultInPoint;
            this.extremeResultsOnCSS = extremeResultsOnCSS;
        }

        public override SimpleTable Table()
        {
            return null;
        }
    }
}
