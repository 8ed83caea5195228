/*
 * Sets up and serves the result view for average stresses on 2D macro elements. InitService sets
 * the result type and adds 15 stress and angle properties, numbered 0 to 14 and all drawn in
 * direction Z, without choosing an active property. UpdateSettings then makes visible only one
 * block of those properties, chosen by the global TypeForces setting of this service. The
 * interface members forward to IDABaseService.
 */
using GALVENO.Results.Graph;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.MacroElement2D;
using GALVENO.UI.StructModel.HtmlProtocol;
using ResultsDocument;
using ResultsTextPresentation;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Documents;

namespace GALVENO.Results
{
    public class IDAMacro2DStress : IDABaseService, IResultsPresentationService, IResultsComparer
    {

        public override string ToString()
        {
            // This returns the same text as IDAMacro2DInternalForcesPrint, so the two services
            // share one display string.
            return "Internal forces on macro 2D";
        }



        /// <summary>
        /// Accepts every model item without inspecting it.
        /// </summary>
        public bool IsItemAvailable(CI.DataModel.IModelItem item) { return true; }

        public override void InitService()
        {

            ResultsSettings.TypeResults = TypeResults.AverageStressMacro2D;

            // Every stress property uses the stress converter; only the three alfa angles use the
            // rotation converter.
            CI.Common.UnitConverters.StressConverter stresspc = new CI.Common.UnitConverters.StressConverter();
            CI.Common.UnitConverters.RotationConverter rotationspc = new CI.Common.UnitConverters.RotationConverter();


            // Numbers 0 to 5 hold the x, y and xy stresses, first for + and then for -. This is
            // exactly the block UpdateSettings shows for TypeForces.All.
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigx+", "sigx+", 0, 0, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigy+", "sigy+", 1, 1, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigxy+", "sigxy+", 2, 2, stresspc, 1.0f, GraphDirection.Z));

            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigx-", "sigx-", 3, 3, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigy-", "sigy-", 4, 4, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigxy-", "sigxy-", 5, 5, stresspc, 1.0f, GraphDirection.Z));

            // Numbers 6 to 14 hold sig1, sig2, alfa and sigE for +, then for -, then taumaxb.
            // UpdateSettings shows this block for TypeForces.Extreme.
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sig1+", "sig1+", 6, 6, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sig2+", "sig2+", 7, 7, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("alfa+", "alfa+", 8, 8, rotationspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigE+", "sigE+", 9, 9, stresspc, 1.0f, GraphDirection.Z));

            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sig1-", "sig1-", 10, 10, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sig2-", "sig2-", 11, 11, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("alfa-", "alfa-", 12, 12, rotationspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("sigE-", "sigE-", 13, 13, stresspc, 1.0f, GraphDirection.Z));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("taumaxb", "taumaxb", 14, 14, stresspc, 1.0f, GraphDirection.Z));

        }

        /// <summary>
        /// Reads neither idaResultsSetings nor obj. It works on this service's own ResultsSettings,
        /// rewrites the Visible flag of every property and leaves ActResultsProp unchanged.
        /// </summary>
        public void UpdateSettings(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings idaResultsSetings, object obj)
        {


            // Hiding everything first stops properties shown by an earlier call from staying
            // visible after the TypeForces setting changes.
            foreach (ResultsProperty iDAResultsProp in ResultsSettings.ListResultsProp.MyList())
            {
                iDAResultsProp.Visible = false;
            }

            // Both bounds default to 0, so any TypeForces value other than All or Extreme leaves
            // only properties with ID 0 visible.
            int begin = 0, end = 0;

            TypeForces tf = base.ResultsSettings.ResultsSettingsGlobal.TypeForces;
            switch (tf)
            {
                case GALVENO.StructModel.Loading.TypeForces.All:
                    {
                        begin = 0; end = 5;
                    }
                    break;

                case GALVENO.StructModel.Loading.TypeForces.Extreme:
                    {
                        // Both ends are inclusive. The range 6 to 15 reaches past 14, the highest
                        // number given in InitService.
                        begin = 6; end = 15;
                    }
                    break;
            }

            // Only properties whose ID falls inside the inclusive range are made visible again.
            foreach (IResultsProperty IDAResultsProp in from c in ResultsSettings.ListResultsProp.MyList() where c.ID >= begin && c.ID <= end select c)
            {
                IDAResultsProp.Visible = true;
            }

        }


        public TypeResultsClass GetTypeClass(IResultClassProvider resClasspr)
        {
            // The provider is not read, so every call returns MacroElement.
            return TypeResultsClass.MacroElement;
        }

        #region PD


        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam, StringBuilder document, ProtocolModel model, IResultClass resultClassSA)
        {

        }
        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
        {
        }

        void GetInxInxN(int i, ref int inx, ref int inxN)
        {
        }

        #endregion


        public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
        {
        }

        public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
        {
        }

        #region REPORT

        public void GetHeaderTableHtml(StringBuilder sb, IServiceInputParam serviceInputParam, System.Globalization.CultureInfo cultureInfo, IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList)
        {
        }

        public IEnumerable<GALVENO.UI.Common.HtmlProtocol.TableColumnDefinition> GetBriefColumnDefinition(System.Globalization.CultureInfo cultureInfo, bool p)
        {
            return null;
        }
        #endregion

        #region IResultsPresentationService Members

        /// <summary>
        /// These explicitly implemented members add no logic: each one forwards to the
        /// IDABaseService member of the same name.
        /// </summary>
        IResultsSettings IResultsPresentationService.ResultsSettings
        {
            get
            {
                return base.ResultsSettings;
            }
            set
            {
                base.ResultsSettings = value;
            }
        }

        bool IResultsPresentationService.GetValFor3DPresenter(IResultsProperty iDAResultsProp, object sectionresult, ref float val, ref float dx)
        {
            return base.GetValFor3DPresenter(iDAResultsProp, sectionresult, ref val, ref dx);
        }

        bool IResultsPresentationService.IsChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
        {
            return base.IsChecked(structModel, resultsSettings, commandAction);
        }

        void IResultsPresentationService.SetChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
        {
            base.SetChecked(structModel, resultsSettings, commandAction);
        }

        void IResultsPresentationService.SetMultiple(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction, double multiple)
        {
            base.SetMultiple(structModel, resultsSettings, commandAction, multiple);
        }

        #endregion

        #region IResultsComparer Members

        /// <summary>
        /// Comparison of extreme values is taken unchanged from IDABaseService.
        /// </summary>
        bool IResultsComparer.IsBigger(IExtremeItem item1, object value1, IExtremeItem item2, object value2)
        {

            return base.IsBigger(item1, value1, item2, value2);

        }

        bool IResultsComparer.IsSmaller(IExtremeItem item1, object value1, IExtremeItem item2, object value2)
        {

            return base.IsSmaller(item1, value1, item2, value2);

        }

        #endregion
    }


}
