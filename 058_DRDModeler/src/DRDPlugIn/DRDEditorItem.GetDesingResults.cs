/*
 * Supplies check and design data for the editor. GetDesingResultsData fills a CheckResultsData
 * with the design results of the active calculation cases through a CheckDispatcher.
 * SetOptimizationResultNonconformities copies the nonconformity issues of the area optimization
 * result into a CheckResultsData as numbered entries that list the affected item names. Both
 * methods get their model provider from CalcController.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Presentation2D;
using GALVENO.Services;
using GALVENO.Services.NonConformity;
using DRDModeler.Data;
using SyneLin.Controls.Error;
using SyneLin.Controls.LogControl;
using SyneLin.Controls.Widgets;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Controlers;
using SyneLin.DRDesignCalculator.Messages;
using SyneLin.DRDesignCalculator.Result;
using System.Linq;
using CI.CalcTaskObjCompositor;
using CI.CalcTaskTypes;
using CI.Common;
using CI.Common.Drawing2D;
using CI.CrossSection;
using CI.DXFReader;
using CI.Geometry2D;
using CI.GraphicModel;
using CI.GraphicModel.CalcTask;
using CI.GraphicModel.DiagramResults;
using CI.LibrariesPresentationWpf;
using CI.Presentation2D.Widgets;
using CI.Presentation2D.Widgets.ViewOptions;
using CI.Presentation2D.Widgets.ViewOptions.Diagrams;
using CI.PresentationCommon;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using DRDModeler.Data.AppContents;
using DRDModeler.Data.SelectionIsolines;
using SyneLin.Contract;
using SyneLin.Contract.UndoStorage;
using DRDModeler.DRDControls.Commands;
using DRDModeler.DRDControls.ViewModels;
using DRDModeler.DRDPlugIn.Analysis;
using DRDModeler.DRDPlugIn.Analysis.Check;
using DRDModeler.DRDPlugIn.Commands;
using DRDModeler.DRDPlugIn.Commands.Design;
using DRDModeler.DRDPlugin.ErrorMessage;
using DRDModeler.ErrorLog;
using SyneLin.DRDesignCalculator.Model;
using SyneLin.DRDesignPresenter.Commands;
using CI.ControlLibraryWpf.Dialogs;
using CI.ControlLibraryWpf.Controllers.Base;
using CI.ControlLibraryWpf.Dialogs.FileBased;
using CI.ControlLibraryWpf.Dialogs.FileBased.Widgets;
using SyneLin.DataAnalysis;
using SyneLin.DRDesign.Endpoints.Support.Spring;
using SyneLin.DRDesignCalculator.Check.Concrete;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Settings;
using IdeaVisualisationForVS.UIIntegration;
using SyneLinDataBase.Materials;
using PrideZa.Diagnostics;
using SyneLin.DRDesignCalculator.Result.Concrete;
using SyneLin.DRDesignCalculator.Result.Concrete.Evaluations;
using SyneLin.DRDesignCalculator.Result.Reinforcement;
using SyneLin.DRDesignCalculator.Result.Tendon;
using EvalThreadParam = DRDModeler.Data.SelectionIsolines.EvalThreadParam;


namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem
    {
        /// <summary>
        /// Returns null when there is no model provider or when none of the setup's calculation
        /// cases is active. Otherwise it returns CheckResultsData.Default after the dispatcher has
        /// set the design results of the active cases into it for the given optimization type.
        /// </summary>
        public CheckResultsData GetDesingResultsData(CheckSetupData setup, eDRDesignOptimization resultType)
        {
            if (ModelProvider != null)
            {
                CheckResultsData cd = CheckResultsData.Default;
                var calcCases = GetCalcCases(setup).Where(cc => cc.Value.IsActive).ToDictionary(cc => cc.Key, cc => cc.Value);
                if (calcCases != null && calcCases.Count > 0)
                {
                    // The dispatcher receives a delegate that fetches the provider for the current
                    // 2D model from CalcController, not a provider fetched here.
                    CheckDispatcher disp = new CheckDispatcher(() => CalcController.GetModelProvider(ModelProvider.ModelDR2D, true), DataWs, DRDesignSetup);
                    disp.SetDesignResult(cd, calcCases, resultType);
                    return cd;
                }
            }

            return null;
        }

        internal void SetOptimizationResultNonconformities(CheckResultsData checkData)
        {
            Dictionary<INonConformityIssue, IList<Model2DBase>> nonconf = new Dictionary<INonConformityIssue, IList<Model2DBase>>();
            // Issues come from the area optimization result of the design model's provider, and a
            // null Nonconformities collection leaves no issues to copy.
            DRDResultAreaOptimization designRes = CalcController.GetModelProvider(DRDesignModel2D, true).ResultProvider.GetResultAreaOptimization();
            IEnumerable<INonConformityIssue> conf = designRes.Nonconformities?.GetAllIssues();
            if (conf != null && conf.Any())
            {
                foreach (INonConformityIssue issue in conf)
                {
                    IEnumerable<Model2DBase> nonconfItems = designRes.Nonconformities.GetData(issue);
                    IList<Model2DBase> items;
                    // A repeated issue merges its items into the existing list without duplicates.
                    // A repeat with no items leaves the existing list as it is.
                    if (nonconf.TryGetValue(issue, out items))
                    {
                        foreach (Model2DBase item in nonconfItems ?? Enumerable.Empty<Model2DBase>())
                        {
                            if (!items.Any(i => i == item))
                            {
                                items.Add(item);
                            }
                        }
                    }
                    else
                    {
                        nonconf.Add(issue, nonconfItems == null ? new List<Model2DBase>() : nonconfItems.ToList());
                    }
                }
            }

            // When no issue is found, checkData is left as it was and keeps any earlier
            // OptimizationNonconformity; otherwise that dictionary is replaced.
            if (nonconf.Count > 0)
            {
                checkData.OptimizationNonconformity = new Dictionary<int, NonconformityResData>();
                // Ids start at 1 and follow the dictionary's enumeration order, and each id is
                // also the entry's key, so three issues give keys 1, 2 and 3.
                int i = 0;
                foreach (KeyValuePair<INonConformityIssue, IList<Model2DBase>> issue in nonconf)
                {
                    NonconformityResData res = new NonconformityResData();
                    res.Description = issue.Key.Description;
                    res.Severity = (int)issue.Key.Severity;
                    List<string> nams = new List<string>();
                    // Items with a null or empty name are left out of the names list, so an entry
                    // can end up with no names.
                    foreach (Model2DBase item in issue.Value.Where(n => !string.IsNullOrEmpty(n.Name)))
                        nams.Add(item.Name);
                    res.ItemNames = nams;
                    res.Id = ++i;
                    checkData.OptimizationNonconformity.Add(i, res);
                }
            }
        }
    }
}
