/*
 * Sets up and serves the result view for node deformations of 2D macro elements. InitService adds
 * three displacements and three rotations, each drawn along its own axis, and makes list index 2
 * the default. UpdateSettings picks the active property from a command string and always switches
 * the location to node. GetTypeClass chooses between macro element and limit state results from
 * the provider's condition type, FillDangerousCombiSetupReport asks for the extremes of the three
 * displacements, and document output goes to Member2DDeformationPrint.
 */
using GALVENO.Results.Graph;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.MacroElement2D;
using GALVENO.UI.StructModel.HtmlProtocol;
using ResultsDocument;
using ResultsTextPresentation;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;

namespace GALVENO.Results
{
    public class IDANodeDeformationPrint : IDABaseService, IResultsPresentationService, IResultsComparer
    {
        public override string ToString()
        {
            return "Deformations in nodes";
        }

        /// <summary>
        /// Accepts every model item without inspecting it.
        /// </summary>
        public bool IsItemAvailable(CI.DataModel.IModelItem item) { return true; }

        public override void InitService()
        {
            ResultsSettings.TypeResults = TypeResults.DeformationMacro2D;

            // Displacements Ux, Uy and Uz use the deflection converter and rotations Fix, Fiy and
            // Fiz use the rotation converter. Each property's graph direction matches the axis in
            // its name. Unlike the macro 2D services, this constructor takes a single integer,
            // numbered 0 to 5 here.
            CI.Common.UnitConverters.DeflectConverter deflectpc = new CI.Common.UnitConverters.DeflectConverter();
            CI.Common.UnitConverters.RotationConverter rotaccpc = new CI.Common.UnitConverters.RotationConverter();

            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty(
                "Ux", "Ux", 0, deflectpc, 1.0f, GraphDirection.X));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty(
                "Uy", "Uy", 1, deflectpc, 1.0f, GraphDirection.Y));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty(
                "Uz", "Uz", 2, deflectpc, 1.0f, GraphDirection.Z));

            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty(
                "Fix", "Fix", 3, rotaccpc, 1.0f, GraphDirection.X));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty(
                "Fiy", "Fiy", 4, rotaccpc, 1.0f, GraphDirection.Y));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty(
                "Fiz", "Fiz", 5, rotaccpc, 1.0f, GraphDirection.Z));

            // Index 2, counted from zero, is Uz when the list keeps the order added, so vertical
            // displacement is shown first.
            ResultsSettings.ActResultsProp = ResultsSettings.ListResultsProp.MyList()[2];

        }

        /// <summary>
        /// Unlike IDAMacro2DInternalForcesPrint, this does a substring search rather than comparing
        /// one split part.
        /// </summary>
        public void UpdateSettings(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings idaResultsSettings, object obj)
        {
            string ss = obj.ToString();

            foreach (ResultsProperty iDAResultsProp in idaResultsSettings.ListResultsProp.MyList())
            {

                // Any occurrence of a dot followed by the IdentString matches, with any text
                // before or after it. For example, "Deform.Uz.Max" selects Uz. The first property
                // in list order that matches wins because of the break.
                if (ss.IndexOf("." + iDAResultsProp.IdentString) >= 0)
                {
                    idaResultsSettings.ActResultsProp = iDAResultsProp;
                    break;
                }
            }
            // Runs whether or not a property matched, so every call leaves the global location at
            // node.
            idaResultsSettings.ResultsSettingsGlobal.Location = GALVENO.StructModel.Loading.Results2DLocation.node;
        }

        public TypeResultsClass GetTypeClass(IResultClassProvider resClasspr)
        {


            // A provider of condition type Condition gets MacroElement results. Every other
            // condition type falls through to LimitState.
            if (resClasspr.TypeConditionRC == TypeConditionRC.Condition)
                return TypeResultsClass.MacroElement;


            return TypeResultsClass.LimitState;
        }


        #region PD


        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam, StringBuilder document, ProtocolModel model,IResultClass resultClassSA)
        {
        }

        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
        {
            // Uses this service's own ResultsSettings and the ListExt items, and leaves the
            // formatting to Member2DDeformationPrint.
            Member2DDeformationPrint.PreparePrintObjectForDocumentPD(extremeSelectionList.ListExt, serviceInputParam, document, ResultsSettings, resultClassSA);
        }
        #endregion


        public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
        {
        }
        public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
        {
            // Ignores resultsSettings and always adds the same six items, max and min of Ux, Uy
            // and Uz. No rotation extremes are requested.
            setup.Add(DangerousItem.MaxUx);
            setup.Add(DangerousItem.MinUx);
            setup.Add(DangerousItem.MaxUy);
            setup.Add(DangerousItem.MinUy);
            setup.Add(DangerousItem.MaxUz);
            setup.Add(DangerousItem.MinUz);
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
        /// Extreme-value comparison is taken unchanged from IDABaseService.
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
