/*
 * Provides the "reaction in node" result kind for the results framework. InitService sets the
 * result type to Reaction and registers six components: three forces and three moments, each with
 * a unit converter, an index and a graph direction. The presentation and comparer interface
 * members are implemented explicitly and forward to the inherited IDABaseService implementations.
 * As a result, extreme searches and 3D value lookups follow the base service's rules. The result
 * class reported to callers is always Static.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CI.DataModel;
using GALVENO.Results.Properties;
using GALVENO.StructModel;
using GALVENO.StructModel.Tools;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using CI.Common.Tools;
using GALVENO.UI.StructModel.HtmlProtocol;
using CI.BasicTypes;
using System.Windows.Documents;
using System.Windows;
using GALVENO.Results.Presenter;
using CI.Common.UnitConverters;
using System.Globalization;
using System.Resources;
using System.Collections;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services;
using GALVENO.Services.Common;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace GALVENO.Results
{
    /// <summary>
    /// Because the interface members are explicit, the forwarding bodies are reached only through
    /// an IResultsPresentationService or IResultsComparer reference, as ResultsService2D uses them.
    /// </summary>
    public class IDAReactionInNodes : IDABaseService, IResultsPresentationService, IResultsComparer
    {
        public override string ToString()
        {
            return "Reaction in node";
        }
        /// <summary>
        /// Ignores its arguments and sets the inherited settings back to reaction results each time
        /// it is called.
        /// </summary>
        public void UpdateSettings(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings idaResultsSetings, Object obj)
        {
            ResultsSettings.TypeResults = TypeResults.Reaction;
        }
        /// <summary>
        /// Accepts every item without inspecting it, null included.
        /// </summary>
        public bool IsItemAvailable(CI.DataModel.IModelItem item)
        {
            return true;
        }
        /// <summary>
        /// The third argument runs 0 to 5 in the order the components are added. Rx, Ry and Rz use
        /// the force converter, and Mx, My and Mz use the bending moment converter. Each force and
        /// the moment with the same axis letter share a graph direction, for example Rx and Mx on
        /// Direction1. InitService adds to ListResultsProp without clearing it, so calling it twice
        /// registers the six components again.
        /// </summary>
        public override void InitService()
        {
            ResultsSettings.TypeResults = TypeResults.Reaction;
            // One converter instance is shared by the three force components and another by the
            // three moments.
            ForceConverter fc = new ForceConverter();
            BendMomentConverter bm = new BendMomentConverter();
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rx", "Rx", 0, fc, 1.0f, GraphDirection.Direction1));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Ry", "Ry", 1, fc, 1.0f, GraphDirection.Direction2));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Rz", "Rz", 2, fc, 1.0f, GraphDirection.Direction3));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Mx", "Mx", 3, bm, 1.0f, GraphDirection.Direction1));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("My", "My", 4, bm, 1.0f, GraphDirection.Direction2));
            ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Mz", "Mz", 5, bm, 1.0f, GraphDirection.Direction3));
        }

        /// <summary>
        /// Returns Static whatever provider is passed. ResultsService2D uses this value to pick the
        /// result class and the load evaluation type.
        /// </summary>
        public TypeResultsClass GetTypeClass(IResultClassProvider resClasspr)
        {
            return TypeResultsClass.Static;
        }
        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList,
                                                            IServiceInputParam serviceInputParam, StringBuilder document, ProtocolModel model, IResultClass resultClassSA)
        {
        }
        public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList,
                                                    IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
        {
        }
        public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
        {
           
        }
        public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
        {
         
        }
        public void GetHeaderTableHtml(StringBuilder sb, IServiceInputParam serviceInputParam, CultureInfo cultureInfo,
                        IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList)
        {
            
            
        }
        /// <summary>
        /// Returns null rather than an empty sequence, so a caller that enumerates the result must
        /// test for null first.
        /// </summary>
        public IEnumerable<TableColumnDefinition> GetBriefColumnDefinition(CultureInfo cultureInfo, bool p)
        {
            return null;
        }
        #region IResultsPresentationService Members

        /// <summary>
        /// Both the getter and the setter reach the inherited ResultsSettings, which is the same
        /// object InitService and UpdateSettings modify.
        /// </summary>
        IResultsSettings IResultsPresentationService.ResultsSettings
        {
            get
            {
                return base.ResultsSettings;
            }
            set
            {
                ResultsSettings = value;
            }
        }


        /// <summary>
        /// val and dx are passed by ref so that the base implementation can write the value and the
        /// position back to the caller.
        /// </summary>
        bool IResultsPresentationService.GetValFor3DPresenter(IResultsProperty iDAResultsProp, object sectionresult, ref float val, ref float dx)
        {

            return base.GetValFor3DPresenter(iDAResultsProp, sectionresult, ref val, ref dx);

        }

        bool IResultsPresentationService.IsChecked(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
        {
            return base.IsChecked(structModel, resultsSettings, commandAction);
        }

        void IResultsPresentationService.SetChecked(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction)
        {
            base.SetChecked(structModel, resultsSettings, commandAction);
        }

        void IResultsPresentationService.SetMultiple(GALVENO.StructModel.IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction, double multiple)
        {
            base.SetMultiple(structModel, resultsSettings, commandAction, multiple);
        }

        #endregion

        #region IResultsComparer Members

        /// <summary>
        /// ResultsService2D casts the presentation service to IResultsComparer and hands it to the
        /// extreme selection list, so these two methods decide which results count as governing.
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
