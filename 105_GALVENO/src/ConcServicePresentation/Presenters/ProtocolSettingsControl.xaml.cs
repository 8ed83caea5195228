/*
 * Lets the user edit a protocol document setting and switch printing for the project's sections in
 * a WPF control. The PresentedModelItem setter keeps the given DocumentSetting and binds the
 * control to a shallow copy, so edits land in the copy until Commit writes its properties back
 * onto the original and marks it modified. Button handlers create a new section document setting
 * through a property dialog, or set Print on every section's report setting. New settings get a
 * name "P n" that no existing description uses.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using CI.Common.Services;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Concrete.SingleCheckProject.Checks.Sections;
    using GALVENO.Concrete.SingleCheckProject.Protocol;
    using GALVENO.Services.Concrete;
    using GALVENO.Services.Concrete.Protocol;
    using GALVENO.Services.Concrete.Protocol.Check;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.UI.Common;
    using GALVENO.UI.Concrete.ServicePoint.Presenters;
    using GALVENO.UI.Concrete.ServicePoint.ViewModel;
    using GALVENO.UI.Concrete.ServicePoint.ViewModel.Protocol;
    using GALVENO.UI.Concrete.ServicePoint.ViewModel.Protocol.Check;
    using GALVENO.UI.Concrete.SingleCheckProject.Checks.Sections.Presenters;
    using PrideZa.Translation;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Unity;
    public partial class ProtocolSettingsControl : ObjectPresentationControl, IObjectPresenter
    {
        /// <summary>
        /// Original setting from PresentedModelItem; Commit writes into it and the getter returns
        /// it.
        /// </summary>
        private object documentSetting;

        /// <summary>
        /// Shallow copy of that setting, bound as DataContext, so the view edits this object.
        /// </summary>
        private object presentedInstance;

        private IUnityContainer container;

        /// <summary>
        /// Supplies new section document settings; when null, the new-setting button does nothing.
        /// </summary>
        private SingleCheckViewModelOperations viewModelOperations;

        /// <summary>
        /// InitializeComponent must run before the named list view is touched; the sections serve
        /// as both its DataContext and ItemsSource.
        /// </summary>
        public ProtocolSettingsControl(IUnityContainer container, IDocumentSetting docSetting, IEnumerable sections, GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, SingleCheckViewModelOperations viewModelOperations)
        {
            this.container = container;
            this.Project = project;
            this.InitializeComponent();
            this.ProtocolSettingsControlListView.DataContext = sections;
            this.ProtocolSettingsControlListView.ItemsSource = sections;
            // Goes through the setter, which sets the control's DataContext to the copy.
            this.PresentedModelItem = docSetting;
            this.viewModelOperations = viewModelOperations;
        }

        public GALVENO.Concrete.SingleCheckProject.SingleCheckProject Project { get; set; }

        public object PresentedModelItem
        {
            get
            {
                return this.documentSetting;
            }
            set
            {
                // The value must implement ICopyable and be a DocumentSetting, or a cast throws.
                this.presentedInstance = ((CI.DataModel.ICopyable)value).GetShallowCopy();
                DataContext = this.presentedInstance;
                DocumentSetting modelItem = (DocumentSetting)value;
                this.documentSetting = modelItem;
            }
        }

        public object PresentedInstance
        {
            get
            {
                return this.presentedInstance;
            }
        }

        /// <summary>
        /// Returns false; the control already edits its own shallow copy held in PresentedInstance.
        /// </summary>
        public bool WorkWithClone
        {
            get
            {
                return false;
            }
        }

        public bool Commit()
        {
            // Copies the edited copy's properties onto the original, then calls Modify so the
            // persistent object is marked changed; success is always reported.
            CI.Common.ReflectionTools.CopyProperties(this.presentedInstance, this.documentSetting);
            ((Perst.Persistent)(this.documentSetting as CI.DataModel.PersistentBase)).Modify();
            return true;
        }    

        /// <summary>
        /// Edits only reach the copy, so the original stays as it was.
        /// </summary>
        public void Cancel()
        {
        }

        private void ProtocolSettingsControlListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }

        private void NewSettings_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed click handled so it does not bubble further.
            e.Handled = true;

            Button btn = e.OriginalSource as Button;

            if (btn != null)
            {
                // Acts only when the clicked button is bound to a DocumentSetting; that setting is
                // not used beyond this check.
                DocumentSetting oriSetting = btn.DataContext as DocumentSetting;

                if (oriSetting != null)
                {
                    if (viewModelOperations != null)
                    {
                        // The window registered as "MainView" in the container owns the dialog.
                        Window owner = container.Resolve<Window>("MainView");

                        ISectionDocumentSetting newSetting = viewModelOperations.CreateNewSectionDocumentSetting();

                        if (newSetting != null)
                        {
                            newSetting.SectDocSettingDescription = GetNewProtocolName();

                            PropEditDialog dlg = new PropEditDialog(this.ContainerStorage, this.container, newSetting, false, null, owner);

                            // Only a dialog closed with true adds the setting to the project;
                            // otherwise it is dropped.
                            if (dlg.ShowDialog() == true)
                            {
                                this.Project.AddDocumentSetting(newSetting);
                            }
                        }
                    }
                    return;
                }
            }
        }

        private void PrintAll_Click(object sender, RoutedEventArgs e)
        {
            // Covers every section of the project, not only those shown in the list.
            foreach (var sec in this.Project.Sections)
            {                
                var baseSec = sec as GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection;
                baseSec.ReportSetting.Print = true;
            }
        }

        private void PrintAny_Click(object sender, RoutedEventArgs e)
        {
            // Same loop as PrintAll_Click, but clears Print.
            foreach (var sec in this.Project.Sections)
            {
                var baseSec = sec as GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection;
                baseSec.ReportSetting.Print = false;
            }
        }

        /// <summary>
        /// create name during new profile protocol
        /// uniqueness is tested in the cycle
        /// </summary>
        private string GetNewProtocolName()
        {
            // Starts from one more than the number of stored section document settings, e.g. 3
            // settings give "P 4".
            string settName = "P " + (this.Project.ContainerStorage.GetContainer<ISectionDocumentSetting>().Count + 1);

            if (this.Project.ContainerStorage.GetContainer<ISectionDocumentSetting>().Where(r => r.SectDocSettingDescription.Equals(settName)).FirstOrDefault() != null)
            {
                // On a clash x starts at count plus one and is raised before use, so the first
                // retry is count plus two: with 3 settings and "P 4" taken, the loop tries "P 5",
                // then "P 6", until a description is free.
                int x = this.Project.ContainerStorage.GetContainer<ISectionDocumentSetting>().Count + 1;

                do
                {
                    x = x + 1;
                    settName = "P " + x;
                }
                while (this.Project.ContainerStorage.GetContainer<ISectionDocumentSetting>().Where(r => r.SectDocSettingDescription.Equals(settName)).FirstOrDefault() != null);
            }
            return settName;
        }
    }
}
