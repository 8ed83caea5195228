/*
 * Report chapter for the interaction check, filled by SetItemsSource. The constructor subscribes
 * to the control's own DataContextChanged event, so the chapter is filled again each time a new
 * data context is assigned.
 */
using CI.ConcCalculations;
using CI.ConcCalculationsEC2;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Results.Checks;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// result of interaction efect
    /// </summary>
    public partial class ChapterInteractionEc2 : GALVENO.UI.Common.HtmlProtocolChapter
    {
        public ChapterInteractionEc2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Static handler: sender is the chapter that raised the event, so the cast reaches that
        /// instance's SetItemsSource.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterInteractionEc2).SetItemsSource();
        }
    }
}
