/*
 * Decides which check results and options the check task can show, and runs the check. Each
 * availability test asks the owner whether a ULS or SLS calculation exists, or whether an SLS case
 * with limits has a created combination. GetDRDCheckResults starts an asynchronous check and hands
 * non-null results to CheckResultsUpdate, which stores them, drops the cached check view and
 * raises change notifications. GetLegendViewWidth sizes the result legend from the current table
 * type, the selection's item table type and the owner's result types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CI.GraphicModel;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.Loc;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using CI.Geometry2D;
using CI.GraphicModel.Geometry;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using WpfCustomFileDialog;
using SyneLin.DRDesignPresenter;
using DRDModeler.DRDDataProvider;

namespace DRDModeler.DRDPlugIn
{
	public partial class TaskCheckVM : SyneLin.Common.PlugIn.VMControllerChild<DRDEditorVM, CheckSetupDataWr, IDRDEditorDAL>
	{

		#region Methods



		/// <summary>
		/// Gets the width of the result legend view.
		/// </summary>
		/// <returns>The legend width, or zero if no legend is shown.</returns>
		double GetLegendViewWidth()
		{
			bool showResultLegend = false;
			// The legend takes a third of the detail view's height; for a height of 600 the method
			// returns 200.
			double ratio = 1d/ 3d;
			// Table types not listed here leave showResultLegend false, so the method returns 0
			// for them.
			switch (EntitySelector.GetTypeTable(this))
			{
				case CheckSetupData.TypeTable.Summary:
					switch (SelectionHelpers.GetItemTableType(DRDEditorVM.GetSelectionHelper(this)))
					{
						case CheckSetupData.ItemTableType.List:
							// In list mode the legend appears only for the two summary result
							// types.
							showResultLegend = SummaryResultType.Summary == this.myOwner.SummaryResultType || SummaryResultType.SummaryEnum == this.myOwner.SummaryResultType;
							break;
						case CheckSetupData.ItemTableType.Comparison:
							showResultLegend = true;
							break;
						case CheckSetupData.ItemTableType.None:
							showResultLegend = false;
							break;
						default:
							// Any item table type other than List, Comparison or None throws
							// instead of falling back to no legend.
							throw new NotImplementedException("Not implemented.");
					}
					break;

				case CheckSetupData.TypeTable.ULSStrength:
				case CheckSetupData.TypeTable.Bond:
				case CheckSetupData.TypeTable.SLSStressStrain:
				case CheckSetupData.TypeTable.SLSStressLimits:
				case CheckSetupData.TypeTable.SLSCrackwidth:
					showResultLegend = true;
					break;
				case CheckSetupData.TypeTable.CalculationPresumption:
					// For calculation presumption, the legend is hidden only when a sections
					// report or a format report is being created.
					showResultLegend = AuxiliaryResultType.CreateSectionsReport != this.myOwner.AuxiliaryResultType &&
									   AuxiliaryResultType.CreateFormatReport != this.myOwner.AuxiliaryResultType;
					break;
			}
			if (!showResultLegend || myDetailView == null)
			{ 
				return 0;
			}
			return myDetailView.ActualHeight * ratio;
		}


		void GetDRDCheckResults(System.Action<bool> callback)
		{
			// The project directory is set on the selection helper before the check setup is read
			// and sent to the service.
			SelectionHelpers.SetProjectDirectory(DRDEditorVM.GetSelectionHelper(this), MPRLHelpers.GetProjectDirectory(this.myOwner.Project));

			ModelKernelService.CalcCheckAsync(this.myService, SelectionHelpers.GetCheckSetup(DRDEditorVM.GetSelectionHelper(this)), false, (CheckResultsData res) =>
			{
				// The corrupted flag is raised before the new results are applied, whenever
				// GetSelectedWr returns true.
				if (myResultsWr.GetSelectedWr())
				{
					this.IsCheckResultsCorrupted = true;
				}
				if (res != null)
				{
					CheckResultsUpdate(res);
				}
				else
				{
					// A null result sends the view back to the Summary table instead of keeping a
					// table with no data.
					EntitySelector.SetTypeTable(this, CheckSetupData.TypeTable.Summary);
				}
				if (callback != null)
				{
					// The callback gets true only when results arrived.
					callback(res != null);
				}
			});
		}

		void CheckResultsUpdate(CheckResultsData data)
		{
			// The results are stored first so that the notifications below read the new data.
			DRDEditorVM.SetCheckResultsWr(myResultsWr, data);

			if (myCheckView != null)
			{
				// The cached check view is disposed and cleared so that it is rebuilt from the new
				// results.
				if (myCheckView is IDisposable)
					Disposer.SafeDispose(myCheckView as IDisposable);
				myCheckView = null;
			}

			this.OnPropertyChanged(CheckSetupData.DescriptionSliderVisibility);
			this.OnPropertyChanged(CheckSetupData.DescriptionSectionVisibility);
			this.OnPropertyChanged(CheckSetupData.DescriptionTableVisibility);
			this.OnPropertyChanged(CheckSetupData.DescriptionResultsSummaryVisibility);

			// Syncing the owner's result options comes last, after the visibility notifications.
			this.myOwner.SyncAllResultOptions();
		}

		/// <summary>
		/// Determine whether a Bond model is available
		/// </summary>
		bool IsBondModelAvailable()
		{
			// Bond results count only when the bond anchor check is up to date and the ULS
			// decomposition to cases has been calculated.
			if (this.myOwner.IsBondAnchorCheckUpToDate)
			{
				return DRDDataHelper.IsCalculated(this.myOwner, CombinationType.ULS, CaseCaseSelectType.DecomposeToCases);
			}
			return false;
		}
		/// <summary>
		/// Determine whether the ULS strength check is available
		/// </summary>
		bool IsUlsStrengthAvailable()
		{
			return DRDDataHelper.IsCalculated(this.myOwner, CombinationType.ULS, CaseCaseSelectType.DecomposeToCases);
		}
		/// <summary>
		/// Determine whether the stress limitation check is available
		/// </summary>
		bool IsStressLimitationAvailable()
		{
			// The CN code type never offers the stress limitation check, whatever has been
			// calculated.
			if (DRDDataHelper.GetCodeType(this.myOwner.CodeBasicWr.GetData()) == SyneLin.WsLibCssService.CodeType.CN)
			{
				return false;
			}
			return DRDDataHelper.IsCalculated(this.myOwner, CombinationType.SLS, CaseCaseSelectType.DecomposeToCases);
		}

		/// <summary>
		/// Computing the crack width available for calculation.
		/// </summary>
		bool IsCrackWidthAvailable()
		{
			// True when any SLS case with limits has a combination-creation command result for the
			// crack width guid that reports a combination created under the owner's key.
			return this.myOwner.CalcCasesWr.GetCasesWithLimits().Any(c => c.IsSLS && DRDDataHelper.HasResultAnyCombinationCreated(DRDDataHelper.GetCommandResult(this.myOwner, DRDesignCmdTypes.CreateCombinationCommandGuid, c.Id, this.myOwner.CrackwidthGuid), this.myOwner.CombinationCreatedKey));
		}

		/// <summary>
		/// Computing the deflection available for calculation.
		/// </summary>
		bool IsCheckDeflectionAvailable()
		{
			return
				this.myOwner.CalcCasesWr.GetCasesWithLimits().Any(c => c.IsSLS && DRDDataHelper.HasResultAnyCombinationCreated(DRDDataHelper.GetCommandResult(this.myOwner, DRDesignCmdTypes.CreateCombinationCommandGuid, c.Id, this.myOwner.DeflectionGuid), this.myOwner.CombinationCreatedKey));
		}

		internal void GetCheckDeflectionLimit(out bool total, out bool increment)
		{
			bool checkEnabled = IsCheckDeflectionAvailable();

			// When no SLS case has a deflection combination, both flags are false and the owner's
			// menu settings are not read.
			if (!checkEnabled)
			{
				total = false;
				increment = false;

			}
			else
			{

				total = this.myOwner.MenuImagesWr.SD.DeflectionUsed;
				increment = checkEnabled ? this.myOwner.MenuImagesWr.SD.DeflectionIncrementUsed : false;
			}
		}

        public bool IsDeflectionCheckAvailable()
        {
            bool isAvailible = false;
            // isAvailible starts false and changes only if the service invokes the callback before
            // the return.
            this.myService.IsDeflectionCheckEnabled(b=> isAvailible=b);
            return isAvailible;
        }


		internal void GetCheckCractWidth(out bool ste, out bool lte)
		{
			// A missing SD object makes both crack width flags false.
			ste = this.myOwner.MenuImagesWr.SD != null ? this.myOwner.MenuImagesWr.SD.SteUsed : false;
			lte = this.myOwner.MenuImagesWr.SD != null ? this.myOwner.MenuImagesWr.SD.LteUsed : false;
		}

		/// <summary>
		/// Determine whether a additional material model is available
		/// </summary>
		bool IsAuxiliaryAvailable()
		{
			// Auxiliary results use the same ULS calculation test as the ULS strength check.
			return DRDDataHelper.IsCalculated(this.myOwner, CombinationType.ULS, CaseCaseSelectType.DecomposeToCases);
		}
		#endregion // Methods
	}
}
