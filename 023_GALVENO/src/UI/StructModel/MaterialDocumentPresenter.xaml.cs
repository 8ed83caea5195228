using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Elements.Materials;
using GALVENO.StructModel.Elements.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel;
using GALVENO.UI.StructModel.DataModel.Materials;
using GALVENO.UI.StructModel.DataModel.CrossSection;
using IdeaUnits.Units;

namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for MaterialDocumentPresenter.xaml
    /// </summary>

    public partial class MaterialDocumentPresenter : ProtocolChapter
    {
        public MaterialDocumentPresenter()
        {
            // Items are not set here; they follow the DataContext through the handler below.
            InitializeComponent();
            // Registration of event on change of data. ... Watching of DataContext is important.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        // Set source for flowDocument
        // Note: sectionListControl is declared in MaterialDocumentPresenter.xaml 
        void SetItemsSource()
        {
            // A DataContext that is not IEnumerable, including null, leaves the previous
            // ItemsSource in place.
            if (this.DataContext is IEnumerable)
                {
                sectionListControl.ItemsSource = this.DataContext as IEnumerable;

                }
        }
        // on change data workspace the fuction is fired
        static void OnDataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as MaterialDocumentPresenter).SetItemsSource();
        }
    }
}
