/*
 * An ObjectPresentationControl whose content comes entirely from its XAML; the constructor only
 * runs InitializeComponent, so any element setup must be declared there or added after that call.
 */
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.ComboBoxable;

using PresConstants = GALVENO.UI.Constants;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorShapeOHollow2Cut.xaml
    /// </summary>
    public partial class ReinfCreatorShapeOHollow2Cut : ObjectPresentationControl
    {
        public ReinfCreatorShapeOHollow2Cut()
        {
            InitializeComponent();
        }
    }
}
