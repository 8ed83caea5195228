/*
 * Declares the design reinforcement chapter as a partial HTML protocol chapter bound to a
 * ResultCheckViewModel. The constructor subscribes to DataContextChanged, and the static handler
 * casts the sender back and calls SetItemsSource on each change.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Check.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System.Windows;
using Result = GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Protocol chapter for the design reinforcement (EC2)
    /// </summary>
    public partial class ChapterDesignReinforcementEC2 : HtmlProtocolChapter
    {
        #region Members
        /// <summary>
        /// ResultCheckViewModel
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel result;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ChapterDesignReinforcementEC2()
        {
            // The handler casts sender to this type, so it must only be subscribed by instances of
            // this class, which the constructor ensures.
            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// OnDataContextChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnDataContextChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((ChapterDesignReinforcementEC2)sender).SetItemsSource();
        }
        #endregion
    }
}
