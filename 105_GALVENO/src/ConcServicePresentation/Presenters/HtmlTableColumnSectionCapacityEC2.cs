/*
 * Builds an EC2 section-capacity table for the HTML protocol from ULS diagram capacity results.
 * Table assembles nine column definitions and asks PrepareSectionCapacityList for the rows, then
 * wraps both in a SimpleTable. Each two-line heading pairs one subscripted label for each of the
 * two rows a combination produces. PrepareSectionCapacityList sorts the combinations by descending
 * check value and turns each one into two view-model rows, so a diagram with three combinations
 * yields six rows. The diagram passed to the constructor is the only state, and it is read again
 * each time Table runs.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{

    public class HtmlTableColumnSectionCapacityEC2 : HtmlTable
    {
        /// <summary>
        /// Results read on every call to Table; the constructor stores the reference as given, with
        /// no null check.
        /// </summary>
        private ResULSDiagramCapacityEC2 resULSDiagramCapacityEC2;
        #region Constructors
        public HtmlTableColumnSectionCapacityEC2(ResourceDictionary resources, ResULSDiagramCapacityEC2 resULSDiagramCapacityEC2) : base(resources)
        {
            this.resULSDiagramCapacityEC2 = resULSDiagramCapacityEC2;
        }
        #endregion Constructors

        public override SimpleTable Table()
        {
            #region Definition Table Headings
            // Each heading is two subscripted labels joined by a line break, one for each of the
            // two rows every combination contributes; both labels of the N heading are identical.
            var N_Med1 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed");
            var N_Med2 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed");
            var N_Head = N_Med1 + ProtocolHelpersCs.NewLine + N_Med2;

            var MyEd = ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y");
            var MyRd = ProtocolHelpersCs.WriteSubscriptValue("M", "0,y");
            var My_Head = MyEd + ProtocolHelpersCs.NewLine + MyRd;

            var MzEd = ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z");
            var MzRd = ProtocolHelpersCs.WriteSubscriptValue("M", "0,z");
            var Mz_Head = MzEd + ProtocolHelpersCs.NewLine + MzRd;

            var N_Fu1 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed2");
            var N_Fu2 = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed1");
            var N_FuRd = N_Fu1 + ProtocolHelpersCs.NewLine + N_Fu2;

            var MyRd_Fu1 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y2");
            var MyRd_Fu2 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y1");
            var MyRd_FuRd = MyRd_Fu1 + ProtocolHelpersCs.NewLine + MyRd_Fu2;

            var MzRd_Fu1 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z2");
            var MzRd_Fu2 = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z1");
            var MzRd_FuRd = MzRd_Fu1 + ProtocolHelpersCs.NewLine + MzRd_Fu2;
            #endregion Definition Table Headings

            #region Table Headers
            // Columns bind to ColumnSectionCapacityVM properties through nameof, so renaming a
            // property keeps the binding in step; the Extreme column takes no converter and shows
            // the strings set in PrepareSectionCapacityList.
            var headerGlobalId = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Extreme), Resources.DictionaryConcreteResultsString_ExtremeName, null, "", true);
            var headerN_Values = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.N), N_Head, new ForceConverter(), "", true);
            var headerMy_Values = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.My), My_Head, new BendMomentConverter(), "", true);
            var headerMz_Values = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Mz), Mz_Head, new BendMomentConverter(), "", true);
            var headerN_FuValues = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.NRd), N_FuRd, new ForceConverter(), "", true);
            var headerMyRd_FuValues = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.MRy), MyRd_FuRd, new BendMomentConverter(), "", true);
            var headerMzRd_FuValues = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.MRz), MzRd_FuRd, new BendMomentConverter(), "", true);
            var headerCheckValue = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.CheckValue), Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), "", true);
            var headerResult = new TableColumnDefinition(nameof(ColumnSectionCapacityVM.Result), Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, "");

            // The same force and moment converter types serve several columns, so the parameter
            // hands each converter its component name (N, My or Mz); the check and result columns
            // get no parameter.
            headerN_Values.ConverterParameter = "N";
            headerMy_Values.ConverterParameter = "My";
            headerMz_Values.ConverterParameter = "Mz";
            headerN_FuValues.ConverterParameter = "N";
            headerMyRd_FuValues.ConverterParameter = "My";
            headerMzRd_FuValues.ConverterParameter = "Mz";
            #endregion Table Headers
            #region Table Structure Definition
            var headers = new List<TableColumnDefinition>();
            headers.Add(headerGlobalId);
            headers.Add(headerN_Values);
            headers.Add(headerMy_Values);
            headers.Add(headerMz_Values);
            headers.Add(headerN_FuValues);
            headers.Add(headerMyRd_FuValues);
            headers.Add(headerMzRd_FuValues);
            headers.Add(headerCheckValue);
            headers.Add(headerResult);

            // A diagram with no combinations produces no rows, and Table then returns null instead
            // of an empty table, so callers must handle null.
            List<object> sectionCapacities = new List<object>();
            List<ColumnSectionCapacityVM> column = PrepareSectionCapacityList(resULSDiagramCapacityEC2);
            sectionCapacities.AddRange(column);
            if (sectionCapacities.Count == 0)
                return null;


            return new SimpleTable(sectionCapacities, headers);
            #endregion Table Structure Definition
        }

        /// <summary>
        /// Emits two rows per combination. The first carries the ordinal, result, check value, Fu1
        /// capacities and the forces from the second-order effect results. The second leaves
        /// ordinal, result and check value empty and carries the Fu2 capacities with the Fd forces.
        /// </summary>
        private List<ColumnSectionCapacityVM> PrepareSectionCapacityList(ResULSDiagramCapacity resultDiagramCapacity)
        {
            List<ColumnSectionCapacityVM> viewModels = new List<ColumnSectionCapacityVM>();

            // Sorted descending, so the combination with the highest check value comes first and
            // becomes bestResult; with check values 0.4, 0.9 and 0.7 the rows are numbered 1 for
            // 0.9, 2 for 0.7 and 3 for 0.4.
            var orderd = resultDiagramCapacity.CombiResults.OrderByDescending(c => c.CheckValue);
            var bestResult = orderd.FirstOrDefault();
            // The loop bound is the count of the unsorted list, while ElementAt(i) walks the
            // sorted sequence by position, so pass i handles the i-th largest check value.
            for (int i = 0; i < resultDiagramCapacity.CombiResults.Count; i++)
            {
                var result = orderd.ElementAt(i) as ResULSDiagramCapacityOneCombiEC2;

                var viewModel = new ColumnSectionCapacityVM();
                viewModel.Extreme = (i + 1).ToString();
                viewModel.Result = result.Result;
                viewModel.CheckValue = result.CheckValue;
                // Both rows of the top-ranked combination get the bold class; the test compares
                // references to objects drawn from the same sorted sequence.
                viewModel.Class = (result == bestResult) ? "bold" : string.Empty;

                // A missing Fu1 capacity is shown as 0 rather than left empty.
                viewModel.NRd = result.Fu1 == null ? 0 : result.Fu1.N;
                viewModel.MRy = result.Fu1 == null ? 0 : result.Fu1.My;
                viewModel.MRz = result.Fu1 == null ? 0 : result.Fu1.Mz;
                var sof = result.ResSecondOrderEffectEc2;
                // Without second-order effect results, the first row's N, My and Mz stay null,
                // unlike the capacity columns, which fall back to 0.
                if (sof == null)
                {
                    viewModel.N = null;
                    viewModel.My = null;
                    viewModel.Mz = null;
                }
                else
                {
                    viewModel.N = sof.LinearForce.N;
                    viewModel.My = sof.LinearForce.My;
                    viewModel.Mz = sof.LinearForce.Mz;
                }

                viewModels.Add(viewModel);

                var viewModel2 = new ColumnSectionCapacityVM();
                // An empty ordinal together with a null result and check value marks this as the
                // second row of the same combination.
                viewModel2.Extreme = "";
                viewModel2.Result = null;
                viewModel2.CheckValue = null;
                viewModel2.Class = (result == bestResult) ? "bold" : string.Empty;

                viewModel2.NRd = result.Fu2 == null ? 0 : result.Fu2.N;
                viewModel2.MRy = result.Fu2 == null ? 0 : result.Fu2.My;
                viewModel2.MRz = result.Fu2 == null ? 0 : result.Fu2.Mz;

                viewModel2.N = result.Fd.N;
                viewModel2.My = result.Fd.My;
                viewModel2.Mz = result.Fd.Mz;

                viewModels.Add(viewModel2);
            }
            return viewModels;
        }
    }
}
