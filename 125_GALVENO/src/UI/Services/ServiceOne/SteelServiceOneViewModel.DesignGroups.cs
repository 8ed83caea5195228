/*
 * Manages steel design groups and the member-dependent panels of the steel check view model, and
 * handles printing or saving the check document. Selecting a member drives
 * OnSelectedMemberChanged, which restarts the check document for lastCommand, switches the main,
 * data and info views, refreshes the data panel chosen by the tools state, and syncs the selected
 * member's design option data. The panels for restraints, web openings, notches and point supports
 * are views taken from the "DataRegion" of the region manager. Their DataContext is rebuilt from
 * the actual check member's beam. The boolean checker properties each toggle one result key
 * through SetChecked and then raise their own change notification, and most of them also switch
 * the main view to the matching result page.
 */
using CI.Arch;
using CI.CommonUI;
using CI.Common;
using CI.Common.CheckMember.Validator;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.DrawElementStyle;
using CI.GraphicModel.UncoiledModel;
using CI.GraphicModel.UncoiledModel.Validators;
using GALVENO.HandlerBase;
using CI.Presentation2D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Results;
using GALVENO.Results.CobFree;
using GALVENO.ServiceOnePresentation;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.Services.Steel.ServiceOne;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.SWCCCheckData;
using GALVENO.UI.Common;
using GALVENO.UI.Membership;
using GALVENO.UI.Services.Protocol;
using GALVENO.UI.Services.ServiceOne;
using GALVENO.UI.Services.ServiceOne.Layout;
using GALVENO.UI.Services.ServiceOne.Protocol;
using GALVENO.UI.Services.ServiceOnePluginView;
using GALVENO.UI.Services.ServiceOnePluginView.Tool.MultiCheck;
using GALVENO.UI.Services.ServiceOneTool.Tool;
using GALVENO.UI.StructModel;
using GALVENO.UI.StructModel.ImplicitPointSelector;
using GALVENO.UI.StructModel.SelectionViewModels;
using GALVENO.UI.StructModel.SelectionViewModels.Selectors;
using GALVENO.UI.StructModel.SelectionViewModels.SupportItem.Nodes;
using GALVENO.UI.StructModel.SelectionViewModels.SupportItem.SurfaceInterfaces;
using Prism.Commands;
using Prism.Regions;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Unity;
using UserControl = System.Windows.Controls.UserControl;
using ICheckMember = GALVENO.StructModel.Structure.ICheckMember;
using Slider = CI.Geometry3D.GeometryModel.Slider;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    /// ViewModel for Steel 
    /// </summary>
    public partial class SteelServiceOneViewModel : IServiceViewModel, INotifyPropertyChanged, IHandlerController, IDisposable, IWeakEventListener
    {
        /// <summary>
        /// Removes 3D beam result elements that no longer belong to the actual member. It keeps the
        /// element whose Item is the actual beam, and also the one whose Item is that beam's
        /// uncoiled object when the presenter is uncoiled, then removes every other
        /// ResultsBeamDrawData3D. It expects actualCheckMember and its BeamCheck to be set.
        /// </summary>
        public void RemoveResultsData()
        {
            // The filter compares the exact runtime type, so elements of types derived from
            // ResultsBeamDrawData3D are not picked up and stay in the model.
            foreach (ResultsBeamDrawData3D result3DElement in presentationManager.FEResultsDataModel.DataCollection.FindAll(element => element.GetType() == typeof(ResultsBeamDrawData3D)))
            {
                // Elements drawn for the actual beam itself are always kept.
                if (!result3DElement.Item.Equals(actualCheckMember.BeamCheck.Beam))
                {

                    // When ModelPresenter is not an IUncoiledPresenter, clearPresenter is null and
                    // the condition below is true, so every element not drawn for the actual beam
                    // is removed.
                    IUncoiledPresenter clearPresenter = ModelPresenter as IUncoiledPresenter;
                    if (clearPresenter == null || !clearPresenter.GetUncoiledObject(actualCheckMember.BeamCheck.Beam).Equals(result3DElement.Item))
                    {


                        //remove event from resultsBeam
                        WeakEventManagerBase<CI.DataModel.PropertyChangedEventManager, ElementBase>.RemoveListener(result3DElement, this);
                        //remove 3D results element
                        presentationManager.FEResultsDataModel.RemoveDataElement(result3DElement);
                        //notify results data model
                        presentationManager.FEResultsDataModel.Notify();
                    }
                }
            }

            // Runs once after the loop, also when nothing was removed.
            NotifyDataModel();



        }

        /// <summary>
        /// Returns the BasePointOnLine position of the first Slider found in the structural data
        /// model. Any further sliders are ignored here.
        /// </summary>
        public double GetSliderPosition()
        {
            foreach (IModelItem item in presentationManager.StructuralDataModel.DataCollection)
            {
                Slider slider = item as Slider;
                if (slider != null)
                {
                    return slider.BasePointOnLine.Position;
                }
            }
            // With no Slider in the model the result is 0, the same value a slider at the start of
            // its line would give.
            return 0;
        }

        /// <summary>
        /// Updates slider position
        /// </summary>
        /// <param name="position"></param>
        public void UpdateSliderPosition(double position)
        {
            // Unlike GetSliderPosition, this loop sets the position on every Slider in the model,
            // not just the first.
            foreach (IModelItem modelItem in presentationManager.StructuralDataModel.DataCollection)
            {
                Slider slider = modelItem as Slider;
                if (slider != null)
                {
                    // NotifyAllChanges is called after the assignment so that listeners of the
                    // point are told of the new position.
                    slider.BasePointOnLine.Position = position;
                    ((ElementBase)slider.BasePointOnLine).NotifyAllChanges();
                }
            }
        }

        /// <summary>
        /// FlowDocument for printing
        /// </summary>
        void Print(Object obj)
        {
            // For the design-input states listed here the document viewer lives in MainRegion. For
            // every other state it is taken from DataRegion.
            object focusedView = null;
            if (toolsVm.State == ServiceOneState.DesignOption
                || toolsVm.State == ServiceOneState.LTBRestraints
                || toolsVm.State == ServiceOneState.WebOpenings
                || toolsVm.State == ServiceOneState.BckRestraints
                || toolsVm.State == ServiceOneState.Notches
                || toolsVm.State == ServiceOneState.CombiList)
            {
                focusedView = regionManager.Regions["MainRegion"].GetView("DocumentView");
            }
            else
            {
                focusedView = regionManager.Regions["DataRegion"].GetView("DocumentView");
            }

            // This cast gives null when the focused view is not a CheckDocumentViewer, and then
            // there is no document, so the null document check below returns.
            CheckDocumentViewer viewer = focusedView as CheckDocumentViewer;
            FlowDocument document = viewer?.Document;

            if (document == null)
            {
                return;
            }

            // The command parameter decides the action: the text "SaveDocumentAs" exports the
            // document as RTF, and null or any other value prints it.
            if (obj != null && obj.ToString() == "SaveDocumentAs")
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "RichText Files (*.rtf)|*.rtf";
                if (saveFileDialog.ShowDialog() == true)
                {

                    // The range spans the whole document from ContentStart to ContentEnd, so the
                    // entire report is written to the file.
                    TextRange range = new TextRange(document.ContentStart, document.ContentEnd);
                    Stream fStream;
                    try
                    {
                        // The using block closes the file stream also when Save throws.
                        using (fStream = File.Create(saveFileDialog.FileName))
                        {
                            range.Save(fStream, DataFormats.Rtf);
                        }
                    }
                    catch
                    {
                        // Every exception from creating or writing the file ends here with this
                        // message, and it is not rethrown.
                        System.Windows.MessageBox.Show(String.Format("Cannot save to {0}.\r\nFile is probably used by another process.", saveFileDialog.FileName));
                     
                    }
                    


                }
                // The save path returns whether or not the user confirmed the dialog, so the print
                // dialog is never shown after it.
                return;
            }

            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            // The document is detached from the viewer only when the user confirms printing.
            // Cancelling leaves the viewer untouched.
            if (printDialog.ShowDialog() == true)
            {
                // Detach the document before paginating so the paginator can lay it out without
                // the viewer also owning it; the finally below puts it back.
                viewer.Document = null;
                try
                {
                string docName;
                // Without a project file name the print job gets the resource label as its name.
                if (string.IsNullOrEmpty(Project.ProjectFileName))
                {
                    docName = GALVENO.UI.Services.ServiceOne.Properties.Resources.DocumentLabel;
                }
                else
                {
                    docName = Project.ProjectFileName;
                }

                // The header and footer take the project data, the file name and the current time,
                // so each print is stamped with the moment it was started.
                ProtocolHeaderFooterProvider protocolHeaderFooterProvider = new ProtocolHeaderFooterProvider(Project.ServiceInputParam.ProjectData, Project.ProjectFileName, DateTime.Now, "00");

                // The paginator lays out the document with the page definition from the provider,
                // which adds the header and footer to each page.
                HeaderFooterPaginator paginator = new HeaderFooterPaginator(document, protocolHeaderFooterProvider.GetPageDefinition());

                // docName is passed as the print job description shown in the print queue.
                printDialog.PrintDocument(paginator, docName);
                }
                finally
                {
                    // Restore the document to the viewer, also when printing throws.
                    viewer.Document = document;
                }




            }

        }

        /// <summary>
        /// Printing is disabled only while CommandsLock is set. The argument is ignored.
        /// </summary>
        bool CanPrint(object arg)
        {
            bool result = true;
            if (this.CommandsLock)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Does nothing while no check member is selected. Otherwise it runs in this order: restart
        /// the check document for lastCommand, switch the main, data and info views, refresh the
        /// data panel, point the LTB restraints at the new beam, update the design option data, and
        /// finally UpdateActiveMember.
        /// </summary>
        private void OnSelectedMemberChanged(object sender)
        {
            if (actualCheckMember != null)
            {
                //reset last view type for switching view (after change design group)
                lastViewtype = String.Empty;

                // lastCommand is mapped to its service provider. When no provider matches, the
                // document is not prepared again but the views still switch.
                ServiceProviderBase serviceProvider = this.GetServiceAccToName(lastCommand);
                if (serviceProvider != null)
                {
                    PrepareServisDocManStartCheck(this.lastCommand, serviceProvider, "ActualMember", null);
                }

                // In AllSegments mode the bean list, cross-section list and design option pages
                // show the overall summary results in the main view instead of their own page.
                if (CheckResultsSettings == CheckResultsSettings.AllSegments && (lastCommand == ServiceOneState.ListOfBeams.ToString() || lastCommand == ServiceOneState.ListOfCSS.ToString() || lastCommand == ServiceOneState.DesignOption.ToString()))
                {
                    // lastCommand is saved here and written back after SwitchMainView, so it still
                    // names the list or design page and not the summary results key.
                    string objectLabel = lastCommand;
                    var selItems = this.GetSelectedItems("Steel1993-1-1.OverallCheck.SummaryResults", "ActualMember");
                    // These settings carry the current model, results storage, input parameters,
                    // system lengths and result mode for the summary results service.
                    IResultsServiceSettings settings = new ResultsServiceSettings()
                    {
                        StructuralModel = StructModel,
                        CheckResultStorage = steelCheckProject.CheckResults,
                        ServiceInputParam = steelCheckProject.ServiceInputParam,
                        SystemLengthProvider = systemLengthProvider,
                        CheckResultsSettings = CheckResultsSettings
                    };
                    // InitData must run before SetSelection so the selection is applied to data
                    // built from these settings.
                    serviceProviderCheck.InitData(this.ResultsSettingsGlobal, "Steel1993-1-1.OverallCheck.SummaryResults", settings);
                    serviceProviderCheck.SetSelection(resultClassProvider, selItems, null);
                    this.SwitchMainView("Steel1993-1-1.OverallCheck.SummaryResults");
                    this.lastCommand = objectLabel;
                }
                else
                {
                    this.SwitchMainView(lastCommand);
                }

                // The two report-all commands keep the current data region.
                if (lastCommand != "SummaryReportAll" && lastCommand != "DetailedReportAll")
                {
                    this.SwitchDataRegion(lastCommand);
                }

                this.SwitchInfoView(this.lastCommand);

                //refresh list design data in design option page
                this.RefreshDesignDataList();
                //refresh restraints in 3D view
                this.steelData.LTBRestraints.SelectedMember = actualCheckMember.BeamCheck.Beam as IMember1D;
                this.steelData.RefreshCommands();
                //design option

                IDesignOptionSteelData designOptionSteelData = MemberDesignGroupTools.GetDesignOptionSteelData(steelCheckProject.StructModel.ContainerStorage, actualCheckMember.BeamCheck.Beam as IMember1D);
                if (designOptionSteelData != null)
                {
                    // The first time a member is selected, the design option data is simply taken
                    // over.
                    if (actualDesignOptionSteelSWCCData == null)
                    {
                        actualDesignOptionSteelSWCCData = designOptionSteelData;
                        NotifyPropertyChanged("ActualDesignOptionSteelSWCCData");
                        // The group list is refreshed only when the navigator is in GroupOfBeams
                        // mode, where that list is shown.
                        if (TypeLocationNavigator == ValueSelectionCheckType.GroupOfBeams)
                        {
                            NotifyPropertyChanged("ActualMembersGroupsInProjectList");
                        }
                    }
                    else if (designOptionSteelData.Id != actualDesignOptionSteelSWCCData.Id)
                    {
                        actualDesignOptionSteelSWCCData = designOptionSteelData;
                        NotifyPropertyChanged("ActualDesignOptionSteelSWCCData");
                        if (TypeLocationNavigator == ValueSelectionCheckType.GroupOfBeams)
                        {
                            NotifyPropertyChanged("ActualMembersGroupsInProjectList");
                        }
                    }

                }

                // Runs last, after the design option data has been updated.
                UpdateActiveMember();
            }

        }

        /// <summary>
        /// Disconnect event from check data
        /// </summary>
        private void DisnnectEventOnCheckData()
        {
            //if is null
            if (actualCheckMember == null || actualCheckMember.BeamCheck == null)
                return;


            (actualCheckMember.BeamCheck as SelectedBeamCheck).PropertyChanged -= new PropertyChangedEventHandler(SelectedItemComboData_PropertyChanged);
        }

        /// <summary>
        /// Connect event on check data
        /// </summary>
        private void ConnectEventOnCheckData()
        {
            //if is null
            if (actualCheckMember.BeamCheck == null)
                return;
            (actualCheckMember.BeamCheck as SelectedBeamCheck).PropertyChanged += new PropertyChangedEventHandler(SelectedItemComboData_PropertyChanged);
        }

        /// <summary>
        /// Get SceneControl3D form region manager
        /// </summary>
        private SceneControl3D GetSceneControl3D()
        {
            // Returns null when the region manager cannot be resolved or when the "View3D" view in
            // MainRegion is missing or not a SceneControl3D.
            SceneControl3D sceneControl = null;
            // Resolves the region manager from the Unity container on each call instead of reading
            // the regionManager field.
            IRegionManager regionManager = container.Resolve<IRegionManager>();
            if (regionManager != null)
            {
                sceneControl = regionManager.Regions["MainRegion"].GetView("View3D") as SceneControl3D;
            }

            return sceneControl;
        }


        /// <summary>
        /// Fills the data panel for the current tools state with data of the actual beam. In any
        /// state other than the four listed it does nothing.
        /// </summary>
        internal void RefreshDesignDataList()
        {
            // With no actual member or no beam there is nothing to show, so the panel keeps its
            // previous content.
            if (ActualCheckMember == null)
            {
                return;
            }

            if (ActualCheckMember.BeamCheck.Beam == null)
            {
                return;
            }

            // Each of these four states maps to exactly one panel method.
            if (ToolsViewModel.State == ServiceOneState.LTBRestraints)
            {
                ShowRestraintData();
            }
            else if (ToolsViewModel.State == ServiceOneState.WebOpenings)
            {
                ShowWebOpenignData();
            }
            else if (ToolsViewModel.State == ServiceOneState.Notches)
            {
                ShowNotchesData();
            }
            else if (ToolsViewModel.State == ServiceOneState.BckRestraints)
            {
                ShowNormalRestraintData();
            }
        }

        /// <summary>
        /// Activates the "NotchDataList" view and binds it to one NotchVM per notch attribute of
        /// the beam.
        /// </summary>
        private void ShowNotchesData()
        {
            UserControl userControl = regionManager.Regions["DataRegion"].GetView("NotchDataList") as UserControl;
            if (userControl == null)
            {
                return;
            }

            regionManager.Regions["DataRegion"].Activate(userControl);
            List<UI.StructModel.SteelStructureModelView.NotchVM> notchDataCollection = new List<UI.StructModel.SteelStructureModelView.NotchVM>();

            // When the beam has no attributes interface, the view is still activated but keeps its
            // previous DataContext.
            if (ActualCheckMember.BeamCheck.Beam is IMemberAttributes memberAttr)
            {
                foreach (INotch notch in memberAttr.GetAttributesOfType<INotch>())
                {
                    // A fresh list is built on every call, so an empty list is bound when the beam
                    // has no notches.
                    notchDataCollection.Add(new UI.StructModel.SteelStructureModelView.NotchVM(notch));
                }

                userControl.DataContext = notchDataCollection;
            }
        }

        /// <summary>
        /// Activates the "normalRestraintList" view and binds it to the point supports that lie on
        /// the beam's geometry.
        /// </summary>
        private void ShowNormalRestraintData()
        {
            UserControl userControl = regionManager.Regions["DataRegion"].GetView("normalRestraintList") as UserControl;

            if (userControl == null)
            {
                return;
            }

            regionManager.Regions["DataRegion"].Activate(userControl);

            IMember1D member1D =  ActualCheckMember.BeamCheck.Beam as IMember1D;

            // For a beam that is not an IMember1D, the view is activated but its DataContext is
            // not replaced.
            if (member1D != null)
            {
                // Searches all point support nodes in the model and keeps those that match a
                // segment end of the member's polyline.
                var pointSupports = GetPointSupportNodes(member1D.Geometry, this.StructModel.ContainerStorage.GetContainer<IPointSupportNode>());
                userControl.DataContext = pointSupports;
            }
        }

        /// <summary>
        /// Activates the "WebOpeningDataList" view and binds it to one WebOpeningVM per web opening
        /// attribute of the beam. It has the same no-attributes behaviour as ShowNotchesData.
        /// </summary>
        private void ShowWebOpenignData()
        {
            UserControl userControl = regionManager.Regions["DataRegion"].GetView("WebOpeningDataList") as UserControl;
            if (userControl == null)
            {
                return;
            }

            regionManager.Regions["DataRegion"].Activate(userControl);
            var WebOpeningDataCollection = new List<UI.StructModel.SteelStructureModelView.WebOpeningVM>();
            if (ActualCheckMember.BeamCheck.Beam is IMemberAttributes memberAttr)
            {
                foreach (IWebOpening webOpening in memberAttr.GetAttributesOfType<IWebOpening>())
                {
                    WebOpeningDataCollection.Add(new UI.StructModel.SteelStructureModelView.WebOpeningVM(webOpening));
                }

                userControl.DataContext = WebOpeningDataCollection;
            }


        }

        /// <summary>
        /// Points the LTB restraints model at the actual beam before the view is looked up, so the
        /// model follows the beam even when the view is missing.
        /// </summary>
        private void ShowRestraintData()
        {
            // A beam that is not an IMember1D sets SelectedMember to null.
            steelData.LTBRestraints.SelectedMember = ActualCheckMember.BeamCheck.Beam as IMember1D;
            UserControl userControl = regionManager.Regions["DataRegion"].GetView("LTBRestrainsDataView") as UserControl;

            if (userControl != null)
            {
                regionManager.Regions["DataRegion"].Activate(userControl);
                userControl.DataContext = steelData.LTBRestraints;
                // Command states are refreshed after the DataContext is set, so they reflect the
                // newly selected member.
                steelData.LTBRestraints.UpdateCommandsState();
            }
        }


        /// <summary>
        /// Creates a design option data item and opens it in a property dialog. Only after the user
        /// confirms is a new design group created, given the data as an attribute, and announced to
        /// the model.
        /// </summary>
        private void NewDesignGroup()
        {
            IDesignOptionSteelData designSteel = ((IStructureItemFactory)new StructureItemFactory(null)).CreateDesignOptionSteelSWCCData();
            // The Id is set to -1 before the data is edited and registered.
            designSteel.Id = -1;
            //need attribute name
            int indexName = 1;
            // The name index is one more than the largest key among all check members, or 1 when
            // there are none. For example, keys 1, 2 and 7 give the name "DG 8".
            IReadOnlyDictionary<int, ICheckMember> memb = structModel.ContainerStorage.GetContainer<ICheckMember>().GetElements();
            if (memb.Any())
            {
                indexName = memb.Keys.Max() + 1;
            }
            designSteel.Name = "DG " + indexName.ToString();
            DesignOptionSteelSWCCDataVM designVM = new DesignOptionSteelSWCCDataVM(container, designSteel);

            PropEditDialog win = new PropEditDialog(this.StructModel.ContainerStorage, container, designVM, null, Application.Current.MainWindow);
            // The dialog opens 50 units from the top. Its Left is 25 to the right of the main
            // window when that window is not maximized, and a fixed 100 when it is.
            win.Top = 50;
            if (Application.Current.MainWindow.WindowState != WindowState.Maximized)
            {
                win.Left = Application.Current.MainWindow.Left + 25;
            }
            else
            {
                win.Left = 100;
            }
            win.Title = Properties.Resources.NewDesignGroup;

            // Cancelling the dialog adds nothing to the model. The lists below are still refreshed
            // and notified.
            if (win.ShowDialog() == true)
            {
                // The new design group is a compound check member created with the validator
                // passed here.
                IDesignGroup member = this.StructModel.CheckStructMemberFactory.CreateCompoundCheckMember1D(new SameDesignMember1DValidator(false, false));
                (member as IMemberAttributes).AddAttribute(designSteel);
                member.Name = designSteel.Name;

                (member as ElementBase).NotifyPropertyChanged("");
                // The design data is registered in the structure item factory after it has been
                // attached to the group.
                steelCheckProject.StructModel.StructureItemFactory.AddDesignOptionSteelSWCCData(designSteel);

                ((ElementBase)designSteel).Modify();

                // Both the design option list and the check member container are refreshed before
                // the model is told about the added group.
                ListActualDesignOptionSteelSWCCData.Refresh();
                StructModel.ContainerStorage.GetContainer<ICheckMember>().Refresh();
                // The model change is announced after both lists have been refreshed.
                steelCheckProject.StructModel.ModelChanges.NotifyItemAdd(member);
            }

            // This refresh runs on both paths, so after a confirmed dialog the list is refreshed
            // twice.
            ListActualDesignOptionSteelSWCCData.Refresh();
            NotifyPropertyChanged("ListActualDesignOptionSteelSWCCData");
            NotifyPropertyChanged("ActualDesignOptionSteelSWCCData");


        }


        /// <summary>
        /// Delete actual design group.
        /// </summary>
        private void DeleteActualDesignGroup()
        {
            // Goes through every check member looking for the group whose design data Id matches
            // the actual design option. Only an empty group is deleted. For a group that still has
            // members, a message is shown instead.
            IContainer<ICheckMember> containerMembers = this.StructModel.ContainerStorage.GetContainer<ICheckMember>();
            IContainer<IDesignOptionSteelData> containerSteel = this.StructModel.ContainerStorage.GetContainer<IDesignOptionSteelData>();
            foreach (KeyValuePair<int, ICheckMember> item in containerMembers.GetElements())
            {
                IDesignGroup member = item.Value as IDesignGroup;
                // Members without design option data give null here and are skipped by the check
                // below.
                IDesignOptionSteelData designSteel = (member as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();

                if (designSteel != null && designSteel.Id == ActualDesignOptionSteelSWCCData.Id)
                {
                    // Deletion runs in this order: detach the attribute, remove the data, announce
                    // the delete while the member is still in its container, remove the member,
                    // refresh both containers, then select another design option.
                    if (member.GroupMembers.Count() == 0)
                    {
                        (member as IMemberAttributes).RemoveAttribute(designSteel);
                        containerSteel.Remove(designSteel);
                        this.StructModel.ModelChanges.NotifyItemDelete(member);

                        containerMembers.Remove(member as ICheckMember);

                        containerSteel.Refresh();
                        containerMembers.Refresh();

                        // After deletion the first remaining design option becomes the actual one.
                        // When none is left, the assignment is skipped.
                        IDesignOptionSteelData designOption = containerSteel.FirstOrDefault<IDesignOptionSteelData>();
                        if (designOption != null)
                        {
                            ActualDesignOptionSteelSWCCData = designOption;
                        }

                        // Leaves the loop right after the removal, so enumeration does not go on
                        // over the changed container and at most one group is deleted.
                        break;
                    }
                    else
                    {
                        // The loop continues after the message, looking at the remaining members.
                        MessageBox.Show(GALVENO.UI.Services.ServiceOne.Properties.Resources.CanotDeleteDG);
                    }

                }
                
            }
            // Both notifications are raised whether or not a group was deleted.
            NotifyPropertyChanged("ListActualDesignOptionSteelSWCCData");
            NotifyPropertyChanged("ActualMembersGroupsInProjectList");
        }
       
        /// <summary>
        /// Opens the results class manager for the ULS type, then refreshes the results class list
        /// and notifies the list and both actual ULS and SLS classes.
        /// </summary>
        private void ManagerResultsClass()
        {
            TypeResultsClass typeClass = TypeResultsClass.ClassULS;
            IList<int> loadingList = null;
            // loadingList starts as null and is passed by ref. Its returned value is not used
            // here.
            resultClassProvider.ManagerResultsClass(typeClass, ref loadingList, null, new List<int>());
            ListResultsClass.Refresh(false);
            NotifyPropertyChanged("ListResultsClass");
            NotifyPropertyChanged("ActualResultClassULS");
            NotifyPropertyChanged("ActualResultClassSLS");
        }

        /// <summary>
        /// Edits the results class of the given type, then refreshes the list and both actual
        /// classes, the same way as ManagerResultsClass.
        /// </summary>
        private void EditResultsClass(TypeResultsClass typeClass)
        {
            resultClassProvider.EditResultsClass(typeClass, true);

            ListResultsClass.Refresh(false);
            NotifyPropertyChanged("ListResultsClass");
            NotifyPropertyChanged("ActualResultClassULS");
            NotifyPropertyChanged("ActualResultClassSLS");
        }

        /// <summary>
        /// Falls back to DesignData.Design when there is no project or the project has no view
        /// settings. Otherwise it uses the value stored in the view settings.
        /// </summary>
        private DesignData GetDefaultDesignData()
        {
            if (steelCheckProject == null)
            {
                return DesignData.Design;
            }

            ViewSettings viewSettings = steelCheckProject.ViewSettings;
            return viewSettings == null ? DesignData.Design : viewSettings.DesignData;
        }

        /// <summary>
        /// Makes the thirteen commands listed here query their CanExecute again. Call it whenever
        /// state read by those handlers changes, such as CommandsLock, which CanPrint reads.
        /// </summary>
        public void UpdateCommandsState()
        {
            CreateCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            ViewXCommand.RaiseCanExecuteChanged();
            ViewYCommand.RaiseCanExecuteChanged();
            ViewZCommand.RaiseCanExecuteChanged();
            ViewAXOCommand.RaiseCanExecuteChanged();
            ZoomWindowCommand.RaiseCanExecuteChanged();
            CameraProjectionCommand.RaiseCanExecuteChanged();
            OpenDialogCommand.RaiseCanExecuteChanged();
            NavigateCommand.RaiseCanExecuteChanged();
            CheckAllCommand.RaiseCanExecuteChanged();
            PrintCommand.RaiseCanExecuteChanged();
            UpdateResultsSettingsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Main window in which this view is shown
        /// </summary>
        public Window MainViewWindow { get; set; }


        /// <summary>
        /// Always returns null, so any caller must handle the lack of a 3D geometry factory.
        /// </summary>
        public IGeomItemFactory3D GeomItem3DFactory
        {

            get
            {
                return null;
            }
        }

        /// <summary>
        /// Holds the object shown in the property window.
        /// </summary>
        public object PropertyObjectDataContext
        {
            get
            {
                return activeDataContextPropertyObject;
            }

            set
            {
                // Every assignment, even of the same object, opens the property window through the
                // property controller.
                activeDataContextPropertyObject = value;

                propertyController.ShowPropertyWindow();
            }
        }

        public PropertyControllerBase PropertyController
        {
            get { return propertyController; }
        }

        /// <summary>
        /// DefaultItem container for object created in this controler
        /// </summary>
        public IDefaultItemContainer DefaultItemsContainer
        {
            get { return defaultItemContainer; }
            set { defaultItemContainer = value; }
        }

        public IUnityContainer Container
        {
            get { return container; }
        }

        /// <summary>
        /// Currently selected 1D member
        /// </summary>
        public IModelItem Selected1DMember
        {
            // Null when no member is selected or the member has no beam check. Otherwise it is the
            // checked beam.
            get { return ActualCheckMember != null && ActualCheckMember.BeamCheck != null ? ActualCheckMember.BeamCheck.Beam : null; }
        }

        /// <summary>
        /// Get selected Entities
        /// </summary>
        public List<IDrawEntity> SelectedEntityList
        {
            get { return ModelPresenter.SelectedDrawingEntityList; }
        }

        /// <summary>
        /// The working plane is always the YZ plane.
        /// </summary>
        public CI.Geometry3D.Plane WorkingPlane { get { return CI.Geometry3D.Plane.YZ; } }

        /// <summary>
        /// Created and modified objects are collected through the helper lists. Deleted ones are
        /// added directly to the structural model's DeletedDataList.
        /// </summary>
        public void ObjectCreated(IModelItem dataElement)
        {
            this.AddObjectToNewDataList(dataElement);
        }

        public void ObjectModified(IModelItem dataElement)
        {
            this.AddObjectToModifiedList(dataElement);
        }

        public void ObjectDeleted(IModelItem dataElement)
        {
            presentationManager.StructuralDataModel.DeletedDataList.Add(dataElement);
        }

        public void ObjectDeleted(IList<IModelItem> dataElements)
        {
        }

        /// <summary>
        /// refreshRequired is ignored. The data model is always notified.
        /// </summary>
        public void NotifyOnComplete(bool refreshRequired = true)
        {
            NotifyDataModel();
        }

        /// <summary>
        /// Ignores position changes smaller than 0.01 since the last accepted one. For example,
        /// with LastPosition 2.000, a new position of 2.005 is dropped, while 2.020 is stored.
        /// </summary>
        public void ChangeInfo(IPointOnLine pointOnLine)
        {
            if (Math.Abs(pointOnLine.Position - steelDataPropVM.LastPosition) < 0.01)
            {
                return;
            }

            // Position and LastPosition are both set, so the next call compares against this
            // accepted value.
            steelDataPropVM.Position = pointOnLine.Position;
            steelDataPropVM.LastPosition = pointOnLine.Position;
        }

        /// <summary>
        /// Dictionary of item's priority by selection
        /// </summary>
        public Dictionary<Type, int> SelectionPriority { get; set; }

        public List<IDrawEntity> GetAllCrossingEntities(Point mouseLocation, bool objectPriority = true)
        {
            return new List<IDrawEntity>();
        }

        public void SetSelectionPriority()
        {
        }

        /// <summary>
        /// Get Supports 1d member in polyline
        /// </summary>
        /// <param name="polyline"></param>
        /// <param name="pointSupportList"></param>
        /// <returns></returns>
        private static IList<IPointSupportNode> GetPointSupportNodes(IPolyLine3D polyline, IContainer<IPointSupportNode> pointSupportList)
        {

            // Returns an empty list when either the polyline or the support container is null.
            IList<IPointSupportNode> suppots = new List<IPointSupportNode>();
            if (pointSupportList == null || polyline == null)
            {
                return suppots;
            }

            foreach (KeyValuePair<int, IPointSupportNode> item in pointSupportList.GetElements())
            {
                IPointSupportNode pointSupport = item.Value;
                // Null entries in the container are skipped.
                if (pointSupport != null)
                {
                    if (IsPointSupportExistInPolyLine(polyline, pointSupport))
                    {
                        suppots.Add(pointSupport);
                    }
                }
            }

            return suppots;
        }

        /// <summary>
        /// A support counts as lying on the polyline when its point equals the start or end point
        /// of any segment. For a polyline A-B-C, supports at A, B or C match, but a support in the
        /// middle of a segment does not.
        /// </summary>
        private static bool IsPointSupportExistInPolyLine(IPolyLine3D polyline, IPointSupportNode support)
        {

            foreach (ISegment3D segment in polyline.Segments)
            {
                // Matching relies on the Equals of the point type, not on a distance tolerance.
                if (segment.StartPoint.Equals(support.GeoPoint))
                {
                    return true;
                }
                if (segment.EndPoint.Equals(support.GeoPoint))
                {
                    return true;
                }
            }

            return false;
        }

        #region Checkers for restraints states
        /// <summary>
        /// Gets a value indicating whether end load N restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if N restrains are checked; otherwise, <c>false</c>.</value>
        public bool NIsChecked
        {
            get { return this.IsChecked("Member1DInternalForces.N"); }
            // The setter ignores the assigned value. SetChecked receives only the key for N, then
            // the main view is switched to the internal forces page and the change is notified.
            set
            {
                SetChecked("Member1DInternalForces.N");
                SwitchMainView("Member1DInternalForces");
                NotifyPropertyChanged(nameof(NIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether end load Vy restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if Vy restrains are checked; otherwise, <c>false</c>.</value>
        public bool VyIsChecked
        {
            get { return this.IsChecked("Member1DInternalForces.Vy"); }
            // Like the other internal force checkers, this setter passes only its key to
            // SetChecked and switches to the internal forces page.
            set
            {
                SetChecked("Member1DInternalForces.Vy");
                SwitchMainView("Member1DInternalForces");
                NotifyPropertyChanged(nameof(VyIsChecked));
            }
        }
        /// <summary>
        /// Gets a value indicating whether end load Vz restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if Vz restrains are checked; otherwise, <c>false</c>.</value>
        public bool VzIsChecked
        {
            get { return this.IsChecked("Member1DInternalForces.Vz"); }
            set
            {
                // The key suffix selects the Vz component within the internal forces result group.
                SetChecked("Member1DInternalForces.Vz");
                SwitchMainView("Member1DInternalForces");
                NotifyPropertyChanged(nameof(VzIsChecked));

            }
        }

        /// <summary>
        /// Gets a value indicating whether end load My restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if My restrains are checked; otherwise, <c>false</c>.</value>
        public bool MyIsChecked
        {


            get { return this.IsChecked("Member1DInternalForces.My"); }
            set
            {
                // The key suffix selects the My component within the internal forces result group.
                SetChecked("Member1DInternalForces.My");
                SwitchMainView("Member1DInternalForces");
                NotifyPropertyChanged(nameof(MyIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether end load Mz restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if Mz restrains are checked; otherwise, <c>false</c>.</value>
        public bool MzIsChecked
        {
            get { return this.IsChecked("Member1DInternalForces.Mz"); }
            set
            {
                // The key suffix selects the Mz component within the internal forces result group.
                SetChecked("Member1DInternalForces.Mz");
                SwitchMainView("Member1DInternalForces");
                NotifyPropertyChanged(nameof(MzIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether end load Mx restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if Mx restrains are checked; otherwise, <c>false</c>.</value>
        public bool MxIsChecked
        {
            get { return this.IsChecked("Member1DInternalForces.Mx"); }
            set
            {
                // The key suffix selects the Mx component within the internal forces result group.
                SetChecked("Member1DInternalForces.Mx");
                SwitchMainView("Member1DInternalForces");
                NotifyPropertyChanged(nameof(MxIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether restrains of the displacement along
        /// the local axis X are checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restrains of the displacement along
        /// the local axis X are checked; otherwise, <c>false</c>.
        /// </value>
        public bool DeltaXIsChecked
        {
            get { return this.IsChecked("Member1DDeformationAction.ux"); }
            // The deformation checkers use keys of the deformation action group and switch the
            // main view to that page. As with the force checkers, the assigned value is ignored.
            set
            {
                SetChecked("Member1DDeformationAction.ux");
                SwitchMainView("Member1DDeformationAction");
                NotifyPropertyChanged(nameof(DeltaXIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether restrains of the displacement along
        /// the local axis Y are checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restrains of the displacement along
        /// the local axis Y are checked; otherwise, <c>false</c>.
        /// </value>
        public bool DeltaYIsChecked
        {
            get { return this.IsChecked("Member1DDeformationAction.uy"); }
            set
            {
                // The key suffix selects the uy component within the deformation action group.
                SetChecked("Member1DDeformationAction.uy");
                SwitchMainView("Member1DDeformationAction");
                NotifyPropertyChanged(nameof(DeltaYIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether restrains of the displacement along
        /// the local axis Z are checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restrains of the displacement along
        /// the local axis Z are checked; otherwise, <c>false</c>.
        /// </value>
        public bool DeltaZIsChecked
        {
            get { return this.IsChecked("Member1DDeformationAction.uz"); }
            set
            {
                // The key suffix selects the uz component within the deformation action group.
                SetChecked("Member1DDeformationAction.uz");
                SwitchMainView("Member1DDeformationAction");
                NotifyPropertyChanged(nameof(DeltaZIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether restrains of the rotation along the
        /// local axis X are checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restrains of the rotation along the local
        /// axis X are checked; otherwise, <c>false</c>.
        /// </value>
        public bool PhiXIsChecked
        {
            get { return this.IsChecked("Member1DDeformationAction.fix"); }
            set
            {
                // The key suffix selects the fix component within the deformation action group.
                SetChecked("Member1DDeformationAction.fix");
                SwitchMainView("Member1DDeformationAction");
                NotifyPropertyChanged(nameof(PhiXIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether restrains of the rotation along the
        /// local axis Y are checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restrains of the rotation along the local
        /// axis Y are checked; otherwise, <c>false</c>.
        /// </value>
        public bool PhiYIsChecked
        {
            get { return this.IsChecked("Member1DDeformationAction.fiy"); }
            set
            {
                // The key suffix selects the fiy component within the deformation action group.
                SetChecked("Member1DDeformationAction.fiy");
                SwitchMainView("Member1DDeformationAction");
                NotifyPropertyChanged(nameof(PhiYIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether restrains of the rotation along the
        /// local axis Z are checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restrains of the rotation along the local
        /// axis Z are checked; otherwise, <c>false</c>.
        /// </value>
        public bool PhiZIsChecked
        {
            get { return this.IsChecked("Member1DDeformationAction.fiz"); }
            set
            {
                // The key suffix selects the fiz component within the deformation action group.
                SetChecked("Member1DDeformationAction.fiz");
                SwitchMainView("Member1DDeformationAction");
                NotifyPropertyChanged(nameof(PhiZIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether DeflectionCheck restrains are
        /// checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if DeflectionCheck restrains are checked; otherwise, <c>false</c>.
        /// </value>
        public bool DeflectionCheckChecked
        {
            get { return this.IsChecked("Steel1993-1-1.DeflectionCheck.SummaryResults"); }
            // Unlike the force and deformation checkers, the summary result setters do not switch
            // the main view. They only toggle the key and notify.
            set { SetChecked("Steel1993-1-1.DeflectionCheck.SummaryResults"); NotifyPropertyChanged(nameof(DeflectionCheckChecked)); }
        }

        /// <summary>
        /// Gets a value indicating whether StrengthCheck restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if StrengthCheck restrains are checked; otherwise, <c>false</c>.</value>
        public bool StrengthCheckChecked
        {
            get { return this.IsChecked("Steel1993-1-1.StrengthCheck.SummaryResults"); }
            // Toggles the strength check summary key without changing the main view.
            set { SetChecked("Steel1993-1-1.StrengthCheck.SummaryResults"); NotifyPropertyChanged(nameof(StrengthCheckChecked)); }
        }


        /// <summary>
        /// Gets a value indicating whether StabilityCheck restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if StabilityCheck restrains are checked; otherwise, <c>false</c>.</value>
        public bool StabilityCheckChecked
        {
            get { return this.IsChecked("Steel1993-1-1.StabilityCheck.SummaryResults"); }
            // Toggles the stability check summary key without changing the main view.
            set { SetChecked("Steel1993-1-1.StabilityCheck.SummaryResults"); NotifyPropertyChanged(nameof(StabilityCheckChecked)); }
        }


        /// <summary>
        /// Gets a value indicating whether Overall restrains are
        /// checked.
        /// </summary>
        /// <value><c>true</c> if Overall restrains are checked; otherwise, <c>false</c>.</value>
        public bool MostCriticalSectionCheckIsChecked
        {
            get { return this.IsChecked("Steel1993-1-1.OverallCheck.SummaryResults"); }
            set
            {
                // Uses the same overall summary key that OnSelectedMemberChanged shows in
                // AllSegments mode.
                SetChecked("Steel1993-1-1.OverallCheck.SummaryResults"); NotifyPropertyChanged(nameof(MostCriticalSectionCheckIsChecked));
            }
        }




        /// <summary>
        /// Gets a value indicating whether NormalDeflection restrains are
        /// checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if NormalDeflection restrains are checked; otherwise, <c>false</c>.
        /// </value>
        public bool NormalDeflectionIsChecked
        {
            get { return this.IsChecked("Steel1993-1-1.DeflectionCheck.NormalDeflection"); }
            set
            {
                // The normal and lateral deflection checkers both switch to the one detailed
                // deflection results page and differ only in the key they toggle.
                SetChecked("Steel1993-1-1.DeflectionCheck.NormalDeflection");
                SwitchMainView("Steel1993-1-1.DeflectionCheck.DetailedResults");
                NotifyPropertyChanged(nameof(NormalDeflectionIsChecked));
            }
        }

        /// <summary>
        /// Gets a value indicating whether LateralDeflection restrains are
        /// checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if LateralDeflection restrains are checked; otherwise, <c>false</c>.
        /// </value>
        public bool LateralDeflectionIsChecked
        {
            get { return this.IsChecked("Steel1993-1-1.DeflectionCheck.LateralDeflection"); }
            set
            {
                // Toggles the lateral deflection key and then shows the shared detailed deflection
                // page.
                SetChecked("Steel1993-1-1.DeflectionCheck.LateralDeflection");
                SwitchMainView("Steel1993-1-1.DeflectionCheck.DetailedResults");
                NotifyPropertyChanged(nameof(LateralDeflectionIsChecked));
            }
        }
        #endregion
    }

}
