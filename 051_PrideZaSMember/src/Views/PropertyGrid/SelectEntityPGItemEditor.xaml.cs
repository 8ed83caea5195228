/*
 * User control that exposes three dependency properties, SelectedItem, ItemsSource and
 * SelectedFilter, so the control's XAML and its host can bind to them. None registers a
 * property-changed or coerce callback, so the class only stores values and bindings move them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Linq.Expressions;
using ConModeler.ConnectionPlugIn;
using CI.DataModel.Filtration;
using Unity;
using GALVENO.UI.Common.Structure.Presentation;
using ConModeler.SMember.Common;
using PrideZa.SMember.ShapeTypes;
using CI.StructuralElements.Entities;
using SyneLin.OpenModel.Model;
using CI.CommonUI.Infrastructure;
using CI.SceneDrw2D.Messages;
using CI.Common.Utils;
using CI.CommonUI;
using GALVENO.StructModel.Csg;
using CI.CrossSection;
using CI.CrossSection.UI;
using CI.SceneDrw2D.GraphicObjects;
using CI.CrossSection.Dwg;
using CI.SceneDrw2D;
using CI.StructuralElements.UI.Common.Utils;
using PrideZa.SMember.ViewModels.PropertyGrid;

namespace PrideZa.SMember.Views.PropertyGrid
{
    /// <summary>
    /// Interaction logic for SelectEntityPGItemEditor.xaml
    /// </summary>
    public partial class SelectEntityPGItemEditor : UserControl
    {
        public SelectEntityPGItemEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default is null, and the metadata does not set two-way binding by default, so a host
        /// binding must state Mode=TwoWay to receive a selection made in the control.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(SelectEntityPGItemEditor), new UIPropertyMetadata(null));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Typed as the non-generic ICollection, so a bound source must implement that interface;
        /// the default is null.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(ICollection), typeof(SelectEntityPGItemEditor), new UIPropertyMetadata(null));

        public ICollection ItemsSource
        {
            get { return (ICollection)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Holds RequiredPartType.All until something sets another value.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterProperty = DependencyProperty.Register("SelectedFilter", typeof(RequiredPartType), typeof(SelectEntityPGItemEditor), new UIPropertyMetadata(RequiredPartType.All));

        public RequiredPartType SelectedFilter
        {
            // The cast matches the registered property type, which SetValue enforces.
            get { return (RequiredPartType)GetValue(SelectedFilterProperty); }
            set { SetValue(SelectedFilterProperty, value); }
        }

    }
}
