/*
 * Ribbon group that adds no behaviour in code: its constructor only calls InitializeComponent, so
 * its controls, layout and any bindings all come from its XAML.
 */
namespace PrideZa.Views.Ribbon
{
    using System.Windows;
    using Prism.Events;
    using System.Windows.Controls;
    using PrideZa.ViewModels;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel;
    using OpenModelHelpers;
    using SyneLin.Controls;
    using SyneLin.IdeaProject;
    using PrideZa.BimApi;
    using PrideZa.Plugin;
    using Telerik.Windows.Controls;
    using SyneLin.OpenModel.Model;
    using CI.DataModel;

    /// <summary>
    /// Interaction logic for CurrentItemGroup.xaml
    /// </summary>
    public partial class CurrentItemGroup : Telerik.Windows.Controls.RadRibbonGroup
    {
        public CurrentItemGroup()
        {
            // The named elements declared in the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
