/*
 * Part of the service-point check view model that reloads the project from a registered builder,
 * keeps ribbon state, commands and bound properties in step with it, and forwards the code-setting
 * properties to viewModelOperations, where each accepted change clears results and redraws. Two
 * static methods frame an HTML report: StartGenerateHtmlDocument opens it, and
 * EndGenerateHtmlDocument closes it, rebuilds it with a table of contents, header, footer and
 * watermark, writes it to disk and shows it. Other members set default bar values in the selected
 * reinforced section, copy a material from the MprlManager dialog into the project, and run
 * reinforcement design for the selected section. Most members read Project,
 * SelectedSingleCheckSection and viewModelOperations, so they expect a loaded project and a
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.IO;
using Prism.Commands;
using Unity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation;
using Window = System.Windows.Window;
using GALVENO.ConcServicePresentation.Protocol;
using GALVENO.Results;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using CI.DataModel;
using CI.ControlLibraryWpf;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.WebBrowser.Html;
using PrideZa.Diagnostics;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
	{
		/// <summary>
		/// Setting both flags to false always applies, which hides the rebuild group and button;
		/// turning either on applies only when NecessaryRebuildProject() is true. For example,
		/// group = true and button = false with no rebuild needed changes nothing, and no change
		/// notifications are raised.
		/// </summary>
		internal void SetRebuildProject(bool group, bool button)
        {
			if (!(group || button) || NecessaryRebuildProject())
			{
				canRebuildProjectGroup = group;
				OnPropertyChanged("RebuildRibbonGroupVisibility");
				canRebuildProject = button;
				OnPropertyChanged("RebuildRibbonButtonBackground");
				OnPropertyChanged("RebuildRibbonButtonBorder");
				OnPropertyChanged("RebuildRibbonButtonEnabled");
				// The three commands are told to re-query CanExecute so that bound controls
				// refresh their enabled state after the flags change.
				NavigateChecksCommand.RaiseCanExecuteChanged();
				CalculationCommand.RaiseCanExecuteChanged();
				NavigateCommand.RaiseCanExecuteChanged();
				NotifyVisibilityChanged();
			}
		}

		/// <summary>
		/// Returns at once when no entry point is registered under that name. The first try builds
		/// a new project with the view detached, and any failure there reattaches the view,
		/// restores the cursor, shows the message and stops. The second try installs the new
		/// project, rebinds the sections, clears all results and resets navigation.
		/// </summary>
		private void RefreshModelFromPlugin()
		{
			if (!container.IsRegistered<IServiceEntryPoint>("RefreshICModelFromPlugin"))
				return;

			var oldCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;

			GALVENO.Concrete.SingleCheckProject.SingleCheckProject updatedProject = null;
			bool detached = false;
			try
			{
				var inputParams = container.Resolve<IServiceInputParam>();
				if (inputParams.StructuralModel == null)
					throw new ArgumentException("Missing a structural model in the container");

				// The null-conditional call skips invalidation when no validation service is set.
				// A null selected section throws here, inside the try, so it ends in the message
				// box.
				inputParams.ResultValidationService?.InvalidateResCheckMember(SelectedSingleCheckSection.CheckMember, ResultType.Check, true);

				var projectBuilder = container.Resolve<IServiceEntryPoint>("RefreshICModelFromPlugin");
				// The position map type is looked up by its assembly-qualified name at run time,
				// so this code has no compile-time reference to that assembly.
				var positionMapType = Type.GetType($"CI.Concrete.SingleCheckProject.Builder.CheckPositionMap,SyneLin.ConcreteBuilder");
				var positionMap = container.Resolve(positionMapType, "ICPositionMap");
				
				// The view is detached before the builder runs, so a failing build reattaches it
				// in the catch.
				DetachModelFromView(true);
				detached = true;

				var model = projectBuilder.GetModel(container, null, null, positionMap);
				// The as cast gives null when the built model is of another type.
				updatedProject = model as GALVENO.Concrete.SingleCheckProject.SingleCheckProject;
			}
			catch (Exception exc)
			{
				if (detached)
					AttachModelToView();
				Mouse.OverrideCursor = oldCursor;
				System.Windows.MessageBox.Show($"{exc.Message}", "Refresh project", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			try
			{
			((System.Windows.Controls.Control)RegionManager.Regions["PropertyRegion"].Views.First()).DataContext = null;
			var modelFactory = container.Resolve<IModelFactory>();
			 

			Project = updatedProject;
			AttachModelToView();

			// Selects the first section of the new project; an empty sections collection selects
			// nothing.
			if (Project.Sections != null)
			{
				var enm = Project.Sections.GetEnumerator();
				bool hasFirst = enm.MoveNext();
				// SetSectionBinding runs whether or not there are sections. Selection happens only
				// when MoveNext found a first item.
				SetSectionBinding();
				if (hasFirst)
					SectionsViewModel.SelectSection((enm.Current as ISingleCheckSection).Id);
			}
			// Sections built without document settings get new ones from the project's factory,
			// labelled with the section description.
			foreach (var section in Project.Sections)
			{
				if (section.ReportSetting.SectionDocumentSettings == null)
				{
					section.ReportSetting.SectionDocumentSettings = Project.SingleCheckFactory.CreateSectionDocumentSettings() as SectionDocumentSetting;
					section.ReportSetting.SectionDocumentSettings.SectDocSettingDescription = section.Description;
				}
			}
			(container.Resolve<System.Windows.Window>("MainView") as IModelControl).ContainerStorage = Project.ContainerStorage;

			// Calculators are reinitialised and all section results are deleted for the new
			// project. The cached section data property view model is dropped so that it is built
			// again.
			viewModelOperations.InitializeCalculators();
			Project.DeleteResultAllSections();
			sectDataPropVM = null;

			// The selected section's member and reinforced section are stored as the last ones
			// used, and the dependent commands re-query their enabled state.
			if (SelectedSingleCheckSection != null)
            {
				LastCheckMember = SelectedSingleCheckSection.CheckMember;
				LastReinforcedSection = SelectedSingleCheckSection.ReinfSection;

				NavigateCssCommand.RaiseCanExecuteChanged();
				NavigateChecksCommand.RaiseCanExecuteChanged();
				CalculationCommand.RaiseCanExecuteChanged();
				InternalForcesCommand.RaiseCanExecuteChanged();
				NavigateCommand.RaiseCanExecuteChanged();
			}

			NavigatorSetting navSetting = new NavigatorSetting(1, 0, 0);
			// Publishing the reset event tells subscribers to reset their controls using this
			// navigator setting.
			eventAggregator.GetEvent<ResetControlEvent>().Publish(navSetting);
			RegionManager.Regions["StatusBarRegion"].GetView("MainStatusBar");
			OnPropertyChanged("Project");
			OnPropertyChanged("SelectedSingleCheckSection");
			NavigateCommand.RaiseCanExecuteChanged();
			}
			finally
			{
				// The cursor is restored on the error path, the success path and when an
				// exception is thrown after the first try block.
				Mouse.OverrideCursor = oldCursor;
			}
		}

		/// <summary>
		/// Resets the drawing and the ribbon and button visibility to their defaults, then notifies
		/// the bindings that depend on them.
		/// </summary>
		public void UpdateRibbonAndButtons()
		{
            base.OnPropertyChanged("TendonPropertiesVisibility");
            base.OnPropertyChanged("ConcreteAndReinforcementPropertiesVisibility");
            SetDefaultDrawing();
			VisibilityViewButton = DefaultVisibilityViewButton;
			VisibilityGroupRibbon = DefaultVisibilityRibbon;
			VisibilityRibbonButton = DefaultVisibilityRibbonButton;
			OnPropertyChanged("VisibilityGroupRibbon");
            OnPropertyChanged("CombinationList");

        }

		/// <summary>
		/// The getter returns 0 when no project is loaded. The setter needs both Project and
		/// SelectedSingleCheckSection, and it redraws the concrete result only when the value
		/// actually changes.
		/// </summary>
		public int IdResultCombinaton
		{
			get
			{
				if (Project == null)
				{
					return 0;
				}

				return Project.ResultPresentationSetting.IdResultCombinaton;
			}
			set
			{
				if (Project.ResultPresentationSetting.IdResultCombinaton != value)
				{
					Project.ResultPresentationSetting.IdResultCombinaton = value;
					
					UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
				}
			}
		}

		/// <summary>
		/// Same pattern as IdResultCombinaton, but for the long-term losses time interval.
		/// </summary>
		public int IdLongTermLossesTimeInterval
		{
			get
			{
				if (Project == null)
				{
					return 0;
				}

				return Project.ResultPresentationSetting.IdLongTermLossesTimeInterval;
			}
			set
			{
				if (Project.ResultPresentationSetting.IdLongTermLossesTimeInterval != value)
				{
					Project.ResultPresentationSetting.IdLongTermLossesTimeInterval = value;
					
					UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
				}
			}
		}
		/// <summary>
		/// Gives a list only when the selected section is a StagedSectionExtreme; any other
		/// section, or a missing viewModelOperations, gives null. The results are fetched for
		/// SelectedCheckSection and then passed with SelectedSingleCheckSection.
		/// </summary>
		public List<ValueDescriptionPair> LongTermLossesTimeInterval
        {
			get 
			{
                if (viewModelOperations == null)
                {
                    return null;
                }

				if (SelectedSingleCheckSection is StagedSectionExtreme stagedExtSect)
				{
					IResultInSectionProvider resultInSection = Project.ProjectResults.GetResultsInSection(SelectedCheckSection, false);
					return viewModelOperations.LongTermLossesTimeInterval(SelectedSingleCheckSection, resultInSection);
				}
				return null;
			}
		}
		/// <summary>
		/// The list depends on the result presentation state. Linear stress uses
		/// GetResultsInCurrectSection(), state of cross-section reads the project results directly,
		/// and every other state gives null.
		/// </summary>
		public List<ValueDescriptionPair> CombinationList
		{
			get
			{
                if (viewModelOperations == null)
                {
                    return null;
                }

				switch (ResultsControlerState)
				{
					case ConcServicePresentStateEnum.LinearStress:

						IResultCheckBase linearStressResult = viewModelOperations.GetLinearStressResult(SelectedSingleCheckSection,
							GetResultsInCurrectSection());
						return viewModelOperations.CombinationList(SelectedSingleCheckSection, linearStressResult);

					case ConcServicePresentStateEnum.StateOfCrossSection:
						IResultInSectionProvider resultInSection = Project.ProjectResults.GetResultsInSection(SelectedCheckSection, false);
						IResultCheckBase result = viewModelOperations.GetStateOfCrossSectionResults(SelectedSingleCheckSection, resultInSection);
						return viewModelOperations.CombinationList(SelectedSingleCheckSection, result);

					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Removes the 30 keys 1001 to 1030 inclusive from the shared DE data dictionary; missing
		/// keys are ignored by Remove.
		/// </summary>
		private void Clean()
		{
			for (int i = 1001; i <= 1030; i++)
				(CI.Common.DE.Instance.Data as IDictionary<int, object>).Remove(i);
		}

		/// <summary>
		/// Key 1001 + k receives bit k of modules, masked but not shifted. For example, modules = 5
		/// stores 1 under 1001, 0 under 1002 and 4 under 1003. Bits 30 and 31 are never written,
		/// because the loop covers only 30 keys. Clean runs first, so no stale key survives.
		/// </summary>
		private void WriteModules(UInt32 modules)
		{
			Clean();
			uint mask = 1;
			for(int i = 1001; i <= 1030; i++)
			{
				(CI.Common.DE.Instance.Data as IDictionary<int, object>)[i] = (modules & mask);
				mask = mask * 2;
			}
		}

		/// <summary>
		/// Does nothing for a null builder. With input parameters, it writes an empty
		/// table-of-contents placeholder and adds a page break only when the table of contents is
		/// enabled. The body is left open for EndGenerateHtmlDocument.
		/// </summary>
		public static void StartGenerateHtmlDocument(StringBuilder stringBuilder, CalcProtocolBuilder.InputParam inputParameters)
		{
			if (stringBuilder == null)
				return;

			stringBuilder.Append(ProtocolHelpersCs.WriteBeginHtml());
			stringBuilder.Append(ProtocolHelpersCs.WriteHead("NorriVio", System.Threading.Thread.CurrentThread.CurrentUICulture));

			stringBuilder.AppendLine("<body>");

			if (inputParameters != null)
			{
				CalcProtocolBuilder.CreateEmptyTableOfContent(stringBuilder);

				if (CalcProtocolBuilder.AddTableOfContents(inputParameters))
				{
					stringBuilder.Append("<div style=\"page-break-after: always;\"/>");
				}
			}
		}

		/// <summary>
		/// Without input parameters, the builder is saved as it stands. With them, the finished
		/// document is turned into body text with a table of contents, the builder is cleared, and
		/// the document is written again inside the header, footer and watermark.
		/// </summary>
		public static void EndGenerateHtmlDocument(StringBuilder stringBuilder, HtmlControl requiredView, string outputDir, CalcProtocolBuilder.InputParam inputParameters = null)
		{
			if (stringBuilder == null)
				return;

			stringBuilder.AppendLine("</body>");
			stringBuilder.Append(ProtocolHelpersCs.WriteEndHtml());

			if (inputParameters != null)
			{
				// The table of contents is built from the whole document closed just above, so the
				// builder must not be cleared before this call.
				string bodyText = SyneLin.Common.WsReportAssembler.CreateTableOfContent(stringBuilder, 4, 2, CalcProtocolBuilder.AddTableOfContents(inputParameters));

				stringBuilder.Clear();

				stringBuilder.Append(ProtocolHelpersCs.WriteBeginHtml());
				stringBuilder.Append(ProtocolHelpersCs.WriteHead("NorriVio", System.Threading.Thread.CurrentThread.CurrentUICulture));


				stringBuilder.AppendLine("<body>");

				CalcProtocolBuilder.CreateHeaderFooter(stringBuilder, inputParameters.Project.ProjectData);
				AddWatermark(stringBuilder, inputParameters);

				stringBuilder.Append(HtmlHelpers.GetHtmlBodyFromText(bodyText));

                // Closes the watermark div that AddWatermark opens when the project's student data
                // disables export.
                if (inputParameters.Project.StudentVersionData != null && !inputParameters.Project.StudentVersionData.IsEnabledExport)
                {
                    stringBuilder.AppendLine("</div>");
                }
				CalcProtocolBuilder.FinishHeaderFooter(stringBuilder);

				stringBuilder.AppendLine("</body>");
				stringBuilder.Append(ProtocolHelpersCs.WriteEndHtml());
			}

			// Supporting files are copied into outputDir before the HTML is written. Any exception
			// in copying, writing or navigating is caught and dropped, so the caller gets no
			// signal, and the builder is cleared only after a successful write.
			try
			{
				string htmlFileName = outputDir + "\\Rcs.html";
                ProtocolHelpersCs.CopyFiles(outputDir, true);

				File.WriteAllText(htmlFileName, stringBuilder.ToString());
				stringBuilder.Clear();

				if (requiredView != null)
					requiredView.Navigate(htmlFileName);
			}
			catch
			{

			}
		}

		/// <summary>
		/// The beta environment is checked first. Otherwise, only student data with export disabled
		/// adds a watermark, whose title is chosen by DisabledExportbyStudent. Each branch turns
		/// off text selection with CSS and opens a div that it does not close itself.
		/// </summary>
		private static void AddWatermark(StringBuilder stringBuilder, CalcProtocolBuilder.InputParam inputParameters)
        {
            if (IdeaDiagnostics.RunningInBetaEnvironment())
            {
                stringBuilder.Append("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                stringBuilder.Append("<div class='watermarked' title=\"     ").
                    Append(StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.BetaVersion)).Append(" \" >");
            }
            else if (inputParameters.Project.StudentVersionData != null && !inputParameters.Project.StudentVersionData.IsEnabledExport)
            {
                if (inputParameters.Project.StudentVersionData.DisabledExportbyStudent)
                {
                    stringBuilder.Append("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                    stringBuilder.Append("<div class='watermarked' title=\"     ").
                        Append(StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.StudentVersion)).Append(" \" >");
                }
                else
                {
                    stringBuilder.Append("<style type='text/css'> html, body {-webkit-user-select: none;}</style>");
                    stringBuilder.Append("<div class='watermarked' title=\"     ").
                        Append(StringHelper.RemoveDiacritism(SyneLin.WsBase.Properties.Resources.TrialVersion)).Append(" \" >");
                }
            }
        }

		/// <summary>
		/// Changes only the first bar found with that id and then returns. When
		/// GetDefaultBentUpDistance gives NaN, the bar is left unchanged and the search goes on
		/// through the remaining groups. SelectedSingleCheckSection must not be null.
		/// </summary>
		public void SetDefaultBentUpDistance(int barId)
		{
			if (SelectedSingleCheckSection.ReinfSection != null)
			{
				foreach (var group in SelectedSingleCheckSection.ReinfSection.LongReinf.Groups)
				{
					if (group.Bars.Any(b => b.Id == barId))
					{
						var bar = group.Bars.FirstOrDefault(b => b.Id == barId);
						var bentUpDistance = GetDefaultBentUpDistance();

						if (bar != null && !double.IsNaN(bentUpDistance))
						{
							bar.BentUpDistance = bentUpDistance;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same search as SetDefaultBentUpDistance, with a double id compared to each bar's Id.
		/// </summary>
		public void SetDefaultMandrelDiameter(double barId)
		{
			if (SelectedSingleCheckSection.ReinfSection != null)
			{
				foreach (var group in SelectedSingleCheckSection.ReinfSection.LongReinf.Groups)
				{
					if (group.Bars.Any(b => b.Id == barId))
					{
						var bar = group.Bars.FirstOrDefault(b => b.Id == barId);

						// 4 is the default the long layers' grid gives a bar without a mandrel diameter.
						if (bar != null)
						{
							bar.MandrelDiameter = 4;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// NaN means that there is no default: it is returned when viewModelOperations is missing,
		/// the section is a ReinfSection2D, or there is no cross-section. The caller has already
		/// checked that ReinfSection is not null.
		/// </summary>
		private double GetDefaultBentUpDistance()
		{
			if (viewModelOperations != null && !(SelectedSingleCheckSection.ReinfSection is ReinfSection2D) && SelectedSingleCheckSection.ReinfSection.CrossSection != null)
			{
				return viewModelOperations.GetDefaultBentUpDistance(SelectedSingleCheckSection.ReinfSection);
			}

			return double.NaN;
		}
		/// <summary>
		/// Each code-setting property below follows one pattern. The getter falls back to a fixed
		/// value when viewModelOperations is null, and the setter notifies and calls
		/// ChangeCodeSetting only when the Set call returns true.
		/// </summary>
		public bool CodeStrutAngleOptimalization
		{
			get
			{
				if (viewModelOperations == null)
				{
					return false;
				}

				return viewModelOperations.GetCodeStrutAngleOptimalization();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeStrutAngleOptimalization(value))
				{
					OnPropertyChanged("CodeStrutAngleOptimalization");
					ChangeCodeSetting();
				}
			}
		}
		/// <summary>
		/// The fallback value is 0.
		/// </summary>
		public double CodeShearTheta
		{
			get
			{
				if (viewModelOperations == null)
				{
					return 0;
				}

				return viewModelOperations.GetCodeTheta();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeTheta(value))
				{
					OnPropertyChanged("CodeShearTheta");
					ChangeCodeSetting();
				}
			}
		}
		/// <summary>
		/// The fallback value is IntDiagCheckMethod.Similar.
		/// </summary>
		public IntDiagCheckMethod CodeEvaluationOfInteractionDiagram
		{
			get
			{
				if (viewModelOperations == null)
				{
					return IntDiagCheckMethod.Similar;
				}

				return viewModelOperations.GetCodeEvaluationOfInteractionDiagram();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeEvaluationOfInteractionDiagram(value))
				{
					OnPropertyChanged("CodeEvaluationOfInteractionDiagram");
					ChangeCodeSetting();
				}
			}
		}
		/// <summary>
		/// The current long-term flag is passed with the new short-term value, so the operations
		/// object always receives both flags together.
		/// </summary>
		public bool CodeOnOffShortTermCalculation
		{
			get
			{
				if (viewModelOperations == null)
				{
					return false;
				}

				return viewModelOperations.GetCodeShortTermCalculation();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeShortTermCalculation(value, CodeOnOffLongTermCalculation))
				{
					OnPropertyChanged("CodeOnOffShortTermCalculation");
					ChangeCodeSetting();
				}
			}
		}
		/// <summary>
		/// Mirror of CodeOnOffShortTermCalculation: the current short-term flag is passed first,
		/// followed by the new long-term value.
		/// </summary>
		public bool CodeOnOffLongTermCalculation
		{
			get
			{
				if (viewModelOperations == null)
				{
					return false;
				}

				return viewModelOperations.GetCodeLongTermCalculation();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeLongTermCalculation(CodeOnOffShortTermCalculation, value))
				{
					OnPropertyChanged("CodeOnOffLongTermCalculation");
					ChangeCodeSetting();
				}
			}
		}
		public bool CodeOnOffVestigialResistanceCalculation
		{
			get
			{
				if (viewModelOperations == null)
				{
					return false;
				}

				return viewModelOperations.GetCodeOnOffVestigialResistanceCalculation();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeOnOffVestigialResistanceCalculation(value))
				{
					OnPropertyChanged("CodeOnOffVestigialResistanceCalculation");
					ChangeCodeSetting();
				}
			}
		}
		/// <summary>
		/// The fallback value is VestigialResistance.
		/// </summary>
		public TypeOfNoResistanceOfConcreteInTension1D CodeNoResistanceOfConcreteInTension1D
		{
			get
			{
				if (viewModelOperations == null)
				{
					return TypeOfNoResistanceOfConcreteInTension1D.VestigialResistance;
				}

				return viewModelOperations.GetCodeNoResistanceOfConcreteInTension1D();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeNoResistanceOfConcreteInTension1D(value))
				{
					OnPropertyChanged("CodeNoResistanceOfConcreteInTension1D");
					ChangeCodeSetting();
				}
			}
		}
		/// <summary>
		/// The 2D setting uses the same 1D enum type and the same fallback value.
		/// </summary>
		public TypeOfNoResistanceOfConcreteInTension1D CodeNoResistanceOfConcreteInTension2D
		{
			get
			{
				if (viewModelOperations == null)
				{
					return TypeOfNoResistanceOfConcreteInTension1D.VestigialResistance;
				}

				return viewModelOperations.GetCodeNoResistanceOfConcreteInTension2D();
			}
			set
			{
				if (viewModelOperations != null && viewModelOperations.SetCodeNoResistanceOfConcreteInTension2D(value))
				{
					OnPropertyChanged("CodeNoResistanceOfConcreteInTension2D");
					ChangeCodeSetting();
				}
			}
		}

		/// <summary>
		/// Results are deleted before the second-order effect is recalculated, so the refreshed
		/// view shows no results from the old settings.
		/// </summary>
		private void ChangeCodeSetting()
		{
            DeleteResultAllSection();
			RecalcSecondOrderEffectAfterChange(true);

			UpdateView();
		}

		/// <summary>
		/// Raises change notifications for all eight code-setting properties so that bindings
		/// re-read them from viewModelOperations.
		/// </summary>
		private void UpdataCodeSetting()
		{
			OnPropertyChanged("CodeStrutAngleOptimalization");
			OnPropertyChanged("CodeShearTheta");
			OnPropertyChanged("CodeOnOffLongTermCalculation");
			OnPropertyChanged("CodeOnOffShortTermCalculation");
			OnPropertyChanged("CodeEvaluationOfInteractionDiagram");
			OnPropertyChanged("CodeOnOffVestigialResistanceCalculation");
			OnPropertyChanged("CodeNoResistanceOfConcreteInTension1D");
			OnPropertyChanged("CodeNoResistanceOfConcreteInTension2D");
		}
        /// <summary>
        /// Opens the library dialog filtered to the material type, preselecting the current
        /// material by name, or by an empty name when there is none. After the dialog closes, the
        /// selected element is looked up again by name, and a project material is created only when
        /// that lookup yields an IMprlElement; otherwise null is returned.
        /// </summary>
        internal IMaterial CopyMaterialFromMprlToProject(Window parentWnd, IMaterial selectedMaterial, SyneLin.WsLibCssService.MaterialType materialType)
        {
            SyneLin.MprlModel.MprlFilter filter = new SyneLin.MprlModel.MprlFilter() { ContainerType = SyneLin.MprlModel.TableContainerType.Material, MaterialFilter = materialType };
            string selMaterialName = selectedMaterial != null ? selectedMaterial.Name : string.Empty;

            var mprlElementHeader = Project.MprlManager.GetMprlElementHeader(selMaterialName, Guid.Empty, filter);
            
            Project.MprlManager.ShowMprl(filter, mprlElementHeader, false, parentWnd);
            // Select new material
            SyneLin.MprlModel.IMprlElementHeader selectedItem = Project.MprlManager.SelectedItem;
            var mprlElement = Project.MprlManager.GetMprlElement(selectedItem);
            if (mprlElement != null)
            {
                string elementName = mprlElement.Name;
                object materialSel = ((SyneLin.MPRL.IGetMprlElement)Project.MprlManager).GetMprlElement(elementName, Guid.Empty, filter);
                if (materialSel != null && materialSel is SyneLin.MprlModel.IMprlElement)
                {
                    return Project.ProjectOperations.CreateMaterial(mprlElement);
                }
            }
            return null;
        }
        
        /// <summary>
        /// Any non-null value stored under the protected-mode key disables printing, whatever that
        /// value is. Otherwise printing is allowed with no project, with no student data, or for a
        /// non-student.
        /// </summary>
        public bool PrintEnabled
		{
			get
			{
				object isInProtectedMode;
                (CI.Common.DE.Instance.Data as System.Collections.Generic.IDictionary<int, object>).TryGetValue((int)VariousSettings.IsInProtectedMode, out isInProtectedMode);
                if(isInProtectedMode != null)
                    return false;
                return Project == null || Project.StudentVersionData == null ||
				       !Project.StudentVersionData.IsStudent;
			}
		}
		/// <summary>
		/// PrintEnabled is not recomputed on its own, so callers must call this after the protected
		/// mode or the student data changes.
		/// </summary>
		public void NotifyPrintEnabled()
		{
			OnPropertyChanged("PrintEnabled");
		}

        #region Designing
        public DelegateCommand<ConcServicePresentStateEnum?> NavigateDesignCommand { get; set; }

        /// <summary>
        /// Must run before the command is bound; its enabled state comes from CanNavigateDesign.
        /// </summary>
        private void InitializeDesignCommands()
        {
            NavigateDesignCommand = new DelegateCommand<ConcServicePresentStateEnum?>(NavigateDesign, CanNavigateDesign);
        }

        private void NavigateDesign(ConcServicePresentStateEnum? param)
        {
            // A null parameter becomes ConcServicePresentStateEnum.None.
            ConcServicePresentStateEnum concStatePres = param == null ? ConcServicePresentStateEnum.None : (ConcServicePresentStateEnum)param;

            if (Properties.Settings.Default.AutohideWindows)
            {
                (RegionManager.Regions["DataRegion"] as AvalonDockRegion).Show();
                (RegionManager.Regions["PropertyRegion"] as AvalonDockRegion).Show();
            }
            if (SelectedCheckSection == null)
            {
                 return;
            }

            SceneControl2D concreteResultView = RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            IReinforcedSection reinforcedSection = SelectedCheckSection.ReinfSection;
            if (reinforcedSection.CrossSection == null && !(reinforcedSection is IReinforcedSection2D))
            {
                // scene strains and stress must be cleared when changing section
                SceneStrain = new Scene2D();
                concreteResultView.PresenterScene.RewriteScene(SceneStrain, true);
                // necessary update section dataProperty
                UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false, false);
                return;
            }

            // Only the currently selected check section is designed.
            SectionSelection selectionForCalc = new SectionSelection();
            selectionForCalc.SelectedSections.Add(SelectedCheckSection);

            DoSectionDesign(concStatePres, selectionForCalc);

            if (SelectedSingleCheckSection != null)
            { 
                UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false, false);
            }
            SetDefaultResultCombi();
            RegionManager.Regions["MainRegion"].Activate(concreteResultView);
            // The controller state is set last, after the result view has been activated.
            ControlerState = concStatePres;
        }

        /// <summary>
        /// Design is enabled under the same conditions as calculation.
        /// </summary>
        private bool CanNavigateDesign(ConcServicePresentStateEnum? param)
        {
            return CanCalculation(param);
        }


        /// <summary>
        /// Needs a non-null viewModelOperations.
        /// </summary>
        private IConcSectionCalcService GetDesignController()
        {
            return viewModelOperations.GetDesignController();
        }

        /// <summary>
        /// The design callback is installed only when design is enabled and available for the
        /// selected section; otherwise the creator is left unchanged.
        /// </summary>
        private void SetDesignReinforcementProperties(ReinfCreatorSectBase creator)
        {
            if (viewModelOperations.GetDesignReinforcement())
            {
                if (viewModelOperations.IsDesignAvailable(SelectedSingleCheckSection))
                {
                    creator.SetDesignReinforcementFunc(DesignReinforcement);
                }
            }
        }

        /// <summary>
        /// Returns false when no concrete calculation manager is available; otherwise returns the
        /// manager's result.
        /// </summary>
        private bool DesignReinforcement(IReinforcedSection reinfSection, ReinfCreatorSectBase creator)
        {
            var calculator = viewModelOperations.GetConcreteCalcManager();

            if (calculator == null)
                return false;

            return calculator.DesignReinforcement(reinfSection, creator);

        }

        /// <summary>
        /// Every section receives the same reinforced-section object, so a change made through one
        /// section is seen through all of them.
        /// </summary>
        private void ChangeReinforcedSectionInSections(IReinforcedSection reinfSection, IList<ISingleCheckSection> sections)
        {
            foreach (var section in sections)
            {
                section.ReinfSection = reinfSection;
            }
        }

        /// <summary>
        /// Unlike the code-setting properties, the setter notifies whenever viewModelOperations
        /// exists, whether or not the value changed.
        /// </summary>
        public bool DesingReinfInTemplate
        {
            get
            {
                if (viewModelOperations == null)
                {
                    return false;
                }

                return viewModelOperations.GetDesignReinforcement();
            }
            set
            {
                if (viewModelOperations != null)
                {
                    viewModelOperations.SetDesignReinforcement(value);

                    OnPropertyChanged("DesingReinfInTemplate");
                }
            }
        }
        /// <summary>
        /// Read-only and depends on the selected section; this code raises no notification for it
        /// when the selection changes.
        /// </summary>
        public bool DesingReinfInTemplateAvailable
        {
            get 
            {
                if (viewModelOperations == null)
                {
                    return false;
                }

                return viewModelOperations.IsDesignAvailable(SelectedSingleCheckSection);
            }
        }

        #endregion Designing

    }

}
