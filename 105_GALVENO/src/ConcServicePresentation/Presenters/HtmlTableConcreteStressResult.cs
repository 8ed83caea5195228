/*
 * Builds an HTML protocol table of concrete stresses at the extreme fibres of each load
 * combination in a linear stress result. HtmlTableConcreteStressResult defines eight columns. It
 * then walks the combination results, asks each one for its extreme fibres, and wraps every fibre
 * together with its combination in a ConcreteStressExtremePointResultVM row. The row class keeps
 * only references and computes each cell when it is read. Because of that, the combination's N, My
 * and Mz repeat on every row of that combination.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableConcreteStressResult : HtmlTable
    {
        /// <summary>
        /// The result set given at construction; Table reads its CombiResults on every call, so
        /// each call builds a fresh list of rows.
        /// </summary>
        ResLinearStress resLinearStress;
        public HtmlTableConcreteStressResult(ResourceDictionary resources, ResLinearStress resLinearStress) : base(resources)
        {
            this.resLinearStress = resLinearStress;
        }

        /// <summary>
        /// Returns null instead of an empty table when no row is produced, for example when
        /// CombiResults is empty or every GetExtremeFibers call returns null.
        /// </summary>
        public override SimpleTable Table()
        {
            // Headers and explanations come from the translation resources. The row property names
            // are taken with nameof, so renaming a row property keeps the column in step at
            // compile time.
            TableColumnDefinition combiTypeTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.CombiType), Resources.DictionaryConcreteResultsString_CrackWidthCombination, new CombinationTypeCrackWidthConvertor(), null, Resources.DictionaryConcreteResultsString_CrackWidthCombinationExplanation);
            TableColumnDefinition pointIndexTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.PointIndex), Resources.DictionaryConcreteResultsString_ConcreteFiber, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteFiber, true) ;
            TableColumnDefinition yTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.Y), ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
            TableColumnDefinition zTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.Z), ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
            TableColumnDefinition nTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.N), "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSNForce, true);
            TableColumnDefinition MyTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.My), ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment, true);
            TableColumnDefinition MzTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.Mz), ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment, true);
            TableColumnDefinition StressTT = new TableColumnDefinition(nameof(ConcreteStressExtremePointResultVM.Stress), "σ", new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStress, true);

            // Each force and moment column is tagged with the name of the component it shows,
            // passed to its converter as ConverterParameter.
            nTT.ConverterParameter = "N";
            MyTT.ConverterParameter = "My";
            MzTT.ConverterParameter = "Mz";

            List<TableColumnDefinition> tableColDef = new List<TableColumnDefinition>();
            tableColDef.Add(combiTypeTT);
            tableColDef.Add(pointIndexTT);
            tableColDef.Add(yTT);
            tableColDef.Add(zTT);
            tableColDef.Add(nTT);
            tableColDef.Add(MyTT);
            tableColDef.Add(MzTT);
            tableColDef.Add(StressTT);
           
            List<object> tableContentVM = new List<object>();

            // Each combination adds one row per extreme fibre, so two combinations with four
            // fibres each give eight rows.
            foreach (IResOneCombiBase item in resLinearStress.CombiResults)
            {
                ResLinearStressOneCombi resCombiLinearStress = item as ResLinearStressOneCombi;
                IEnumerable<IResultCheckPoint> points = resCombiLinearStress.GetExtremeFibers();
                // A combination that reports no extreme fibres adds no rows and does not stop the
                // loop.
                if (points != null)
                {
                    foreach (IResultCheckPoint resultCheckPoint in points)
                    {
                        // The phase is fixed at 0 here, the same value as the constructor default.
                        tableContentVM.Add(new ConcreteStressExtremePointResultVM(resultCheckPoint, resCombiLinearStress, 0));
                    }
                }
            }



            if (tableContentVM.Count == 0) return null;

            return new SimpleTable(tableContentVM, tableColDef);
        }

    }

    /// <summary>
    /// Row model for one extreme fibre of one combination; it stores the fibre, the combination and
    /// a phase number, and derives every cell from them on read.
    /// </summary>
    public  class ConcreteStressExtremePointResultVM
    {
        private IResultCheckPoint resultCheckPoint;
        private ResLinearStressOneCombi resLinearStressOneCombi;
        private int phase;

        public ConcreteStressExtremePointResultVM(IResultCheckPoint resultCheckPoint, ResLinearStressOneCombi resLinearStressOneCombi, int phase = 0)
        {
            this.resLinearStressOneCombi = resLinearStressOneCombi;
            this.resultCheckPoint = resultCheckPoint;
            this.phase = phase;
        }

        public GALVENO.Analysis.CombinationType CombiType => resLinearStressOneCombi.CombiType;
        public int Phase => phase;
        public int PointIndex => resultCheckPoint.PointIndex;
        /// <summary>
        /// The section point stores the y coordinate in X and z in Y, so a fibre at (0.12, -0.30)
        /// shows Y = 0.12 and Z = -0.30.
        /// </summary>
        public double Y => resultCheckPoint.Point2D.X;
        public double Z => resultCheckPoint.Point2D.Y;
        /// <summary>
        /// Forces are read from the combination, not the fibre, so all rows of one combination show
        /// the same N, My and Mz.
        /// </summary>
        public double N => resLinearStressOneCombi.Fd.N;
        public double My => resLinearStressOneCombi.Fd.My;
        public double Mz => resLinearStressOneCombi.Fd.Mz;
        public double Stress => resultCheckPoint.Stress;

    }
}
