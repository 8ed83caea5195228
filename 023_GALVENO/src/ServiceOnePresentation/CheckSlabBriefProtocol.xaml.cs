/*
 * Code-behind for a protocol chapter that shows its data context as a list: whenever the
 * DataContext changes to an enumerable, that enumerable becomes the ItemsSource of
 * setupListControl.
 */
using System.Collections.Generic;
using System.Collections;

using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.UI.Common.Base;
using CI.Common;
using GALVENO.StructModel;
using GALVENO.UI.StructModel;
using GALVENO.UI.StructModel.Base;
using GALVENO.StructModel.Structure;
using GALVENO.Results;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry3D;
using static GALVENO.Results.HardCode;
using GALVENO.Plugs.TFD2022.ULS;
using StructuralModelTools;
using GALVENO.UI.StructModel.Properties;
//using AnalyticalModel;

namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaction logic for CheckSlabBriefProtocol.xaml
    /// </summary>
    public partial class CheckSlabBriefProtocol : ProtocolChapter
    {
        public CheckSlabBriefProtocol() 
            : base()
        {
            // InitializeComponent creates setupListControl from the markup, so it has to run
            // before the handler below can use the control.
            this.InitializeComponent();

            this.DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // A non-enumerable data context, including null, is ignored and leaves the previous
            // ItemsSource in place.
            if (this.DataContext is IEnumerable)
            {
                this.setupListControl.ItemsSource = (IEnumerable)this.DataContext;
            }
        }

        /// <summary>
        /// The handler is static, so it reaches the instance through the sender cast.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CheckSlabBriefProtocol).SetItemsSource();
        }
    }
}
