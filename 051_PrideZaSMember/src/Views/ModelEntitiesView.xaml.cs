namespace PrideZa.SMember.Views;

using GALVENO.StructModel.Loading;
using GALVENO.StructModel.OpenModel.Proxy;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using PrideZa.SMember.ViewModels;
using PrideZa.SMember.Views.LoadCaseGenerator;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Represents a presentation UI of the one ModelEntity. Defines position and color of the ModelEntity with
/// its properties visibility. Used with <see cref="ModelEntityTemplateSelector"/> in ModelEntity ListBox 
/// of the <see cref="ContentView"/>.
/// </summary>
public partial class ModelEntitiesView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ModelEntitiesView"/> class.
    /// </summary>
    public ModelEntitiesView()
    {
        // The tree this view shows is declared entirely in XAML. The constructor only loads it.
        this.InitializeComponent();
    }
}
