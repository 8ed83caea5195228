/*
 * Builds the column definitions for a table of internal forces on beams. Three identifying columns
 * (cross-section/material, beam, load case) come first, then force and moment columns whose set
 * depends on the frame's load plane type: six for a 3D load plane, three otherwise. Each column
 * pairs a key from Strings with a header and, for numeric columns, a unit converter, and the
 * columns appear in the order they are added. Headers and tooltips are translated for the culture
 * passed in.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using FrameModeler.DataProviderService.ModelReaders.Beam;
using FrameModeler.DataProviderService.Data;

namespace FrameModeler.DataProviderService.HtmlProtocol.Views
{
    internal class IntForcesOnBeamColDef : List<TableColumnDefinition>
    {
        // methods
        internal IntForcesOnBeamColDef(CultureInfo requiredCulture, FrameData data) : base(6)
        {
            // One instance of each converter is created here and shared by every column that
            // formats that kind of value.
            GLConverter converter = new GLConverter();
            ForceConverter forceConverter = new ForceConverter();
            BendMomentConverter bendMomentConverter = new BendMomentConverter();
            // All three widths are Auto-typed and differ only in their number: 40 for narrow
            // identifying columns, 80 for every force or moment column, and 100 for the beam
            // column only.
            GridLength columnWidth1 = new GridLength(40.0, GridUnitType.Auto);
            GridLength columnWidth2 = new GridLength(80.0, GridUnitType.Auto);
            GridLength columnWidth3 = new GridLength(100.0, GridUnitType.Auto);

            // No converter is passed for the two descriptive columns.
            this.Add(new TableColumnDefinition(Strings.xsectionMaterialDefinition, Labels.xsectionMaterialDefinition.translate(requiredCulture), null)
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                Width = columnWidth1
            });
            this.Add(new TableColumnDefinition(Strings.xbeamDefinition, Labels.xbeamDefinition.translate(requiredCulture), null)
            {
                Width = columnWidth3
            });
            // The load case column's header is the "number and name" label, and it uses the
            // general converter rather than a force or moment one.
            this.Add(new TableColumnDefinition(
                Strings.xloadCase, Labels.xNoAndName.translate(requiredCulture), converter)
            { HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth1 });
            // For a 3D load plane the result columns are N, Vy, Vz, Mx, My and Mz, six in all. Any
            // other load plane type falls through to the shorter set below.
            if (data.LoadPlaneType == LoadPlaneType.LoadPlane3D)
            {
                // Axial force uses the plain symbol string as its header, while the other result
                // headers are MarkupText built from a base symbol plus the index marker and an
                // axis letter.
                this.Add(new TableColumnDefinition(
                    Strings.xaxialForce, Strings.xN, forceConverter)
                { ToolTip = Labels.xaxialForce.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
                this.Add(new TableColumnDefinition(
                    Strings.xy, new MarkupText(Strings.xforce, MarkupChars.Indx + Strings.xy), forceConverter)
                { ToolTip = Labels.xshearForceY.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
                this.Add(new TableColumnDefinition(
                    Strings.xz, new MarkupText(Strings.xforce, MarkupChars.Indx + Strings.xz), forceConverter)
                { ToolTip = Labels.xshearForceZ.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
                // Torsion is formatted with the bending-moment converter, the same as the two
                // bending moments.
                this.Add(new TableColumnDefinition(
                        Strings.xtorsionalMoment, new MarkupText(
                        Strings.xmoment, MarkupChars.Indx + Strings.xx), bendMomentConverter)
                { ToolTip = Labels.xtorsion.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
                this.Add(new TableColumnDefinition(
                    Strings.xyMoment, new MarkupText(
                        Strings.xmoment, MarkupChars.Indx + Strings.xy), bendMomentConverter)
                { ToolTip = Labels.xbendingMomentY.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
                this.Add(new TableColumnDefinition(
                    Strings.xzMoment, new MarkupText(
                        Strings.xmoment, MarkupChars.Indx + Strings.xz), bendMomentConverter)
                { ToolTip = Labels.xbendingMomentZ.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
                // Returning here keeps the non-3D columns from being appended after the 3D set.
                return;
            }
            // For any other load plane only axial force, shear along z and bending about y are
            // listed, so a table gets 3 + 3 = 6 columns instead of 3 + 6 = 9.
            this.Add(new TableColumnDefinition(
                    Strings.xaxialForce, Strings.xN, forceConverter)
            { ToolTip = Labels.xaxialForce.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
            this.Add(new TableColumnDefinition(
                    Strings.xz, new MarkupText(Strings.xforce, MarkupChars.Indx + Strings.xz), forceConverter)
            { ToolTip = Labels.xshearForceZ.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
            this.Add(new TableColumnDefinition(
                    Strings.xyMoment, new MarkupText(Strings.xmoment, MarkupChars.Indx + Strings.xy), bendMomentConverter)
            { ToolTip = Labels.xbendingMomentY.translate(requiredCulture), HorizontalAlignment = HorizontalAlignment.Right, Width = columnWidth2 });
        }
    }
}
