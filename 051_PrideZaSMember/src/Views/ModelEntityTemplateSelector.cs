namespace PrideZa.SMember.Views;

using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using PrideZa.SMember.ViewModels;

/// <summary>
/// Represents a DataTemplateSelector selecting particular DataTemplate by Type of the BIM entity in ModelEntity ListBox
/// of the <see cref="ContentView"/>.
/// It uses <see cref="ConnectionPointTemplate"/>, <see cref="DesignMemberTemplate"/>,
/// <see cref="HierarchicalItemTemplate"/>, <see cref="LoadCaseTemplate"/>, <see cref="OperationMemberGroupTemplate"/>
/// <see cref="OperationTemplate"/>, <see cref="RebarsTemplate"/>, <see cref="StirrupsTemplate"/>,
/// <see cref="TheoreticalMemberTemplate"/> and <see cref="NoneTemplate"/> DataTemplates.
/// </summary>
public class ModelEntityTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ModelEntityTemplateSelector"/> class.
    /// </summary>
    public ModelEntityTemplateSelector()
    {
    }

    /// <summary>
    /// Gets or sets the template for connection points.
    /// </summary>
    public DataTemplate ConnectionPointTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for design member.
    /// </summary>
    public DataTemplate DesignMemberTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for theoretical member.
    /// </summary>
    public DataTemplate TheoreticalMemberTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for loadcase.
    /// </summary>
    public DataTemplate LoadCaseTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for hierarchical item.
    /// </summary>
    public DataTemplate HierarchicalItemTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for operation member group.
    /// </summary>
    public DataTemplate OperationMemberGroupTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for operation.
    /// </summary>
    public DataTemplate OperationTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for stirrups.
    /// </summary>
    public DataTemplate StirrupsTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for rebars.
    /// </summary>
    public DataTemplate RebarsTemplate { get; set; }

    /// <summary>
    /// Gets or sets the template for none.
    /// </summary>
    public DataTemplate NoneTemplate { get; set; }

    /// <summary>
    /// The checks run in a fixed order, so an item that implements several of these interfaces gets
    /// the template of the first match.
    /// </summary>
    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        if (item is IDesignMemberInSubStructure member)
        {
            // Every member type other than Theoretical gets the design member template.
            return member.Type != ConnectedMemberType.Theoretical
                ? this.DesignMemberTemplate
                : this.TheoreticalMemberTemplate;
        }

        if (item is IConnectionPoint)
        {
            return this.ConnectionPointTemplate;
        }

        if (item is ILoadCase)
        {
            return this.LoadCaseTemplate;
        }

        // Command data and the view model's Operation class share the same template.
        if (item is IConnectionCmdData || item is PrideZa.SMember.ViewModels.ModelEntitiesViewModel.Operation)
        {
            return this.OperationTemplate;
        }

        if (item is IRebarStirrupGroup)
        {
            return this.StirrupsTemplate;
        }

        if (item is IRebarSingleGroup)
        {
            return this.RebarsTemplate;
        }

        if (item is HierarchicalItem hi)
        {
            // An Operations group with no items falls through to the plain hierarchical template.
            if (hi.Type == HierarchicalItem.EntityType.Operations)
            {
                if (hi.ItemsCount > 0)
                {
                    return this.OperationMemberGroupTemplate;
                }
            }

            return this.HierarchicalItemTemplate;
        }

        // When NoneTemplate is not set, the base selector decides.
        return
            this.NoneTemplate
            ?? base.SelectTemplate(item, container);
    }
}
