/*
 * Tabulates the points of an MNKappa diagram for one calculated direction. The constructor stores
 * the diagram points and the direction. Table chooses the moment, curvature, fibre label and
 * stiffness columns for that direction, then wraps each point in an MNKappaDiagramResultVM row.
 * The row class turns missing force, plane, fibre or stiffness data into NaN, so a partly filled
 * point still yields a row instead of throwing.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableMNKappaDiagramResult : HtmlTable
    {
        /// <summary>
        /// Diagram points paired with their types; Table adds one row per entry in list order, so
        /// the list must not be null.
        /// </summary>
        private readonly List<Tuple<MNKappaPoint, TypeMNKappaPoint>> mNKappaPoints;
        /// <summary>
        /// Chooses the direction-dependent columns: My selects the y set, and any other value
        /// selects the z set.
        /// </summary>
        private readonly CalculatedDirection direction;

        public HtmlTableMNKappaDiagramResult(ResourceDictionary resources, List<Tuple<MNKappaPoint, TypeMNKappaPoint>> mNKappaPoints, CalculatedDirection direction)
            : base(resources)
        {
            this.mNKappaPoints = mNKappaPoints;
            this.direction = direction;
        }

        /// <summary>
        /// Returns null when the point list is empty.
        /// </summary>
        public override SimpleTable Table()
        {
            TableColumnDefinition typeOfMNKappaPointTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.TypeOfMNKappaPoint), Resources.DictionaryConcreteResultsString_MNKappaDiagramType, new MNKappaTypeConvertor(), null, Resources.DictionaryConcreteResultsString_MNKappaDiagramTypeExplanation);
            TableColumnDefinition nTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.N), "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramNExplanation, true);
            // For CalculatedDirection.My the moment column shows My, otherwise Mz; in both cases
            // the column object is held in MyTT.
            TableColumnDefinition MyTT = direction == CalculatedDirection.My ? new TableColumnDefinition(nameof(MNKappaDiagramResultVM.My), ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramMyExplanation, true) :
                                                                                new TableColumnDefinition(nameof(MNKappaDiagramResultVM.Mz), ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramMzExplanation, true);
            // Curvature comes from the plane's EpsZ when the direction is My and from EpsY
            // otherwise, both under the header κ.
            TableColumnDefinition kappaTT = direction == CalculatedDirection.My ? new TableColumnDefinition(nameof(MNKappaDiagramResultVM.EpsZ), "κ", new CurvatureConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramKappaExplanation, true) :
                                                                                  new TableColumnDefinition(nameof(MNKappaDiagramResultVM.EpsY), "κ", new CurvatureConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramKappaExplanation, true);
            // The X column does not depend on the direction and is shown in both cases.
            TableColumnDefinition XTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.X), ProtocolHelpersCs.WriteSubscriptValue("x", "u"), new PLConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramXuExplanation, true);
            // For My the two fibre columns are labelled top and bottom, otherwise left and right.
            // The row properties stay TopPoint* and BottomPoint* in both cases; only headers and
            // explanations change.
            TableColumnDefinition topPointStraintTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.TopPointStrain), ProtocolHelpersCs.WriteSubscriptValue("ε", direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramTop : Resources.DictionaryConcreteResultsString_MNKappaDiagramLeft), new StrainConverter(), direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramEpsTopExplanation : Resources.DictionaryConcreteResultsString_MNKappaDiagramEpsLeftExplanation, true);
            TableColumnDefinition topPointStressTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.TopPointStress), ProtocolHelpersCs.WriteSubscriptValue("σ", direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramTop : Resources.DictionaryConcreteResultsString_MNKappaDiagramLeft), new StressConverter(), direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramSigmaTopExplanation : Resources.DictionaryConcreteResultsString_MNKappaDiagramSigmaLeftExplanation, true);
            TableColumnDefinition bottomPointStrainTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.BottomPointStrain), ProtocolHelpersCs.WriteSubscriptValue("ε", direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramBottom : Resources.DictionaryConcreteResultsString_MNKappaDiagramRight), new StrainConverter(), direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramEpsBottomExplanation : Resources.DictionaryConcreteResultsString_MNKappaDiagramEpsRightExplanation, true);
            TableColumnDefinition bottomPointStressTT = new TableColumnDefinition(nameof(MNKappaDiagramResultVM.BottomPointStress), ProtocolHelpersCs.WriteSubscriptValue("σ", direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramBottom : Resources.DictionaryConcreteResultsString_MNKappaDiagramRight), new StressConverter(), direction == CalculatedDirection.My ? Resources.DictionaryConcreteResultsString_MNKappaDiagramSigmaBottomExplanation : Resources.DictionaryConcreteResultsString_MNKappaDiagramSigmaRightExplanation, true);
            // Stiffness follows the direction: EIy for My and EIz otherwise.
            TableColumnDefinition EITT = direction == CalculatedDirection.My ? new TableColumnDefinition(nameof(MNKappaDiagramResultVM.EIy), ProtocolHelpersCs.WriteSubscriptValue("EI", "y"), new BendingStiffnessConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramEIyExplanation, true) :
                                              new TableColumnDefinition(nameof(MNKappaDiagramResultVM.EIz), ProtocolHelpersCs.WriteSubscriptValue("EI", "z"), new BendingStiffnessConverter(), Resources.DictionaryConcreteResultsString_MNKappaDiagramEIzExplanation, true);
            // Only N and the moment column get a ConverterParameter; MyTT is tagged "My" even when
            // it holds the Mz column.
            nTT.ConverterParameter = "N";
            MyTT.ConverterParameter = "My";


            // The table always has ten columns, because each direction-dependent column is chosen
            // by a single conditional rather than added or left out.
            List<TableColumnDefinition> tableColDef = new List<TableColumnDefinition>()
            {
                typeOfMNKappaPointTT,
                nTT,
                MyTT,
                kappaTT,
                XTT,
                topPointStraintTT,
                topPointStressTT,
                bottomPointStrainTT,
                bottomPointStressTT,
                EITT
            };
            List<object> tableContentVM = new List<object>();
            // One row per list entry in list order, so a list of three points gives three rows.
            foreach (var item in mNKappaPoints)
            {
                tableContentVM.Add(new MNKappaDiagramResultVM(item.Item1));
            }

            if (tableContentVM.Count == 0) return null;

            return new SimpleTable(tableContentVM, tableColDef);
        }
    }

    /// <summary>
    /// Read-only row view over one MNKappaPoint; each cell is computed when read, so it reflects
    /// the point's values at that moment.
    /// </summary>
    public class MNKappaDiagramResultVM
    {
        public TypeMNKappaPoint TypeOfMNKappaPoint => mNKappaPoint.TypeOfMNKappaPoint;
        /// <summary>
        /// A missing Fd gives NaN for N, My and Mz alike, instead of a NullReferenceException.
        /// </summary>
        public double N => mNKappaPoint.Fd == null ? double.NaN : mNKappaPoint.Fd.N;
        public double My => mNKappaPoint.Fd == null ? double.NaN : mNKappaPoint.Fd.My;
        public double Mz => mNKappaPoint.Fd == null ? double.NaN : mNKappaPoint.Fd.Mz;
        public double EpsZ => mNKappaPoint.Plane == null ? double.NaN : mNKappaPoint.Plane.EpsZ;
        public double EpsY => mNKappaPoint.Plane == null ? double.NaN : mNKappaPoint.Plane.EpsY;
        /// <summary>
        /// X is returned directly, without the NaN fallback the other cells use.
        /// </summary>
        public double X => mNKappaPoint.X;
        /// <summary>
        /// TopPoint and BottomPoint are checked separately, so if one fibre is missing the other's
        /// strain and stress still show.
        /// </summary>
        public double TopPointStrain => mNKappaPoint.TopPoint == null ? double.NaN : mNKappaPoint.TopPoint.Strain;
        public double TopPointStress => mNKappaPoint.TopPoint == null ? double.NaN : mNKappaPoint.TopPoint.Stress;
        public double BottomPointStrain => mNKappaPoint.BottomPoint == null ? double.NaN : mNKappaPoint.BottomPoint.Strain;
        public double BottomPointStress => mNKappaPoint.BottomPoint == null ? double.NaN : mNKappaPoint.BottomPoint.Stress;
        /// <summary>
        /// Both EIy and EIz have the NaN fallback; the table uses only the one that matches the
        /// direction.
        /// </summary>
        public double EIy => mNKappaPoint.Stiffnesses == null ? double.NaN : mNKappaPoint.Stiffnesses.EIy;
        public double EIz => mNKappaPoint.Stiffnesses == null ? double.NaN : mNKappaPoint.Stiffnesses.EIz;

        /// <summary>
        /// The wrapped point must be non-null, since every property dereferences it.
        /// </summary>
        private readonly MNKappaPoint mNKappaPoint;
        public MNKappaDiagramResultVM(MNKappaPoint mNKappaPoint)
        {
            this.mNKappaPoint = mNKappaPoint;
        }
    }
}
