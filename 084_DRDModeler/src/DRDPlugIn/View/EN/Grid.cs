/*
 * Declares eleven empty, non-generic subclasses of DiGridView, each closing it over one
 * check-result row view model so that XAML can name a concrete grid type for every result table.
 */
using DRDModeler.ViewModelCommon;
using Prism.Commands;
using Prism.Mvvm;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using SyneLin.WsBase.Controls;
using SyneLin.OM;

namespace DRDModeler.DRDPlugIn.View.EN
{
    /// <summary>
    /// These grids add no members: all behaviour comes from DiGridView and the type argument alone
    /// sets the row type, so another result table needs only one more subclass like these.
    /// </summary>
    public class SummaryGridEditor :
        DiGridView<SummaryCheckResDataVM>
    {
    }

    public class SummaryGroupGridEditor :
        DiGridView<SummaryCheckGroupResDataVM>
    {
    }

    public class UlsStrengthGridEditor :
        DiGridView<UlsStrengthCheckResDataVM>
    {
    }

    public class BondModelGridEditor :
        DiGridView<BondModelCheckResDataVM>
    {
    }
    public class DeflectionGridEditor :
        DiGridView<DeflectionResDataVM>
    {
    }
    public class ReactionGridEditor :
        DiGridView<ReactionResDataVM>
    {
    }
    public class TensileStrainGridEditor :
        DiGridView<TensileStrainResDataVM>
    {
    }
    public class ReinforcementRatioGridEditor :
        DiGridView<ReinforcementRatioResDataVM>
    {
    }
    public class StressCheckEditor :
        DiGridView<StressCheckResDataVM>
    {
    }
    public class CrackWidthCheckEditor :
        DiGridView<CrackWidthCheckResDataVM>
    {
    }

    public class DeflectionCheckEditor :
        DiGridView<DeflectionCheckResDataVM>
    {
    }
}
