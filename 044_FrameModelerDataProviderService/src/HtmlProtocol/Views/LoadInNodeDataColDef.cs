/*
 * Builds the four column definitions for a table of loads in nodes: node, load case name, load in
 * point and load in element, in that order. Headers and the tooltip are translated for the culture
 * passed in, and the capacity of 4 equals the number of Add calls.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace FrameModeler.DataProviderService.HtmlProtocol.Views
{
    internal class LoadInNodeDataColDef :  List<TableColumnDefinition>
    {
        // methods
        internal LoadInNodeDataColDef(CultureInfo requiredCulture) : base(4) {
            GLConverter converter = new GLConverter();
            ForceConverter forceConverter = new ForceConverter();
            BendMomentConverter bendMomentConverter = new BendMomentConverter();
            // The node column keeps the default alignment and has no converter. The other three
            // columns are right-aligned.
            this.Add(new TableColumnDefinition(
                        Strings.xnodeDefinition, Labels.xnodeDefinition.translate(requiredCulture), null));
            this.Add(new TableColumnDefinition(
                        Strings.xloadCaseName, Labels.xloadCase.translate(requiredCulture), forceConverter) 
                            { HorizontalAlignment = HorizontalAlignment.Right });
            this.Add(new TableColumnDefinition(
                        Strings.xloadInPoint, Labels.xloadInPoint.translate(requiredCulture), null) 
                            { HorizontalAlignment = HorizontalAlignment.Right });
            // Only this column has a tooltip.
            this.Add(new TableColumnDefinition(
                        Strings.xloadInElement, Labels.xloadInElement.translate(requiredCulture), forceConverter) 
                            { ToolTip = Labels.xaxialForce.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right });
        } 
    }
}
