/*
 * View model for the project file commands. New, open and save each build a ProjectEventArgs
 * carrying IsMainApplication and publish it through the event aggregator, so the actual work is
 * done by subscribers. Save goes out as SaveProjectEvent, while new and open share
 * LoadProjectEvent and are told apart by IsNewProject or IsOpening. The class also holds the
 * displayed project file name and a recent-file collection.
 */
using Prism.Events;
using CI.Common;
using Prism.Regions;
using System.ComponentModel;
using CI.GraphicModel;
using System.Windows.Controls;
using System.Windows;
using System.Linq;
using Prism.Commands;
using GALVENO.MainApplicationProject;
using System.Collections.ObjectModel;
using System.IO;
using PrideZa.Settings;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.CommonViewModel
{
    public class ProjectViewModel : NotifyPropertyChangedImpl
    {
        private DelegateCommand<object> saveProjectCommand;
        private DelegateCommand<object> openProjectCommand;
        private DelegateCommand<object> newProjectCommand;

        public ProjectViewModel(IIdeaContainer container)
        {
            Container = container;
            // Starts empty, and the same collection instance stays for the object's whole life
            // because its setter is private and set only here.
            RecentFileListItems = new ObservableCollection<ProjectFilesInfo>();
        }

        /// <summary>
        /// Copied into every ProjectEventArgs that this class publishes.
        /// </summary>
        public bool IsMainApplication { get; set; }

        private string projectFilePath;
        public string ProjectFilePath
        {
            get
            { return projectFilePath; }
            // Keeps only the file-name part of the assigned path; for example, projects/bridge.gal
            // becomes bridge.gal, so the getter never returns a directory. PropertyChanged is
            // raised on every set, even when the name is unchanged.
            set
            {
                projectFilePath = Path.GetFileName(value);
                RaisePropertyChanged("ProjectFilePath");
            }
        }

        public IIdeaContainer Container { get; private set; }

        /// <summary>
        /// List for open or saved project files
        /// </summary>
        public ObservableCollection<ProjectFilesInfo> RecentFileListItems { get; private set; }


        #region commands

        /// <summary>
        /// Command for save files from project
        /// </summary>
        public DelegateCommand<object> SaveProjectCommand
        {
            get
            {
                // The commands are created on first access and can always execute, since their
                // can-execute delegates return true.
                saveProjectCommand = saveProjectCommand ?? new DelegateCommand<object>(
                  SaveProject,
                  (dummyObj) => true);
                return saveProjectCommand;
            }
        }

        /// <summary>
        /// Command for open files for project
        /// </summary>
        public DelegateCommand<object> OpenProjectCommand
        {
            get
            {
                openProjectCommand = openProjectCommand ?? new DelegateCommand<object>(
                   OpenProject,
                   (dummyObj) => true);
                return openProjectCommand;
            }
        }

        /// <summary>
        /// Command for open new project
        /// </summary>
        public DelegateCommand<object> NewProjectCommand
        {
            get
            {
                newProjectCommand = newProjectCommand ?? new DelegateCommand<object>(
                   NewProject,
                   (dummyObj) => true);
                return newProjectCommand;
            }
        }
        #endregion commands


        #region Upravit

        private void SaveProject(object args)
        {
            // The aggregator is resolved from the container on each call rather than kept in a
            // field.
            var eventAggregator = Container.Resolve<IEventAggregator>();
            ProjectEventArgs e = new ProjectEventArgs();
            e.IsMainApplication = IsMainApplication;
            eventAggregator.GetEvent<SaveProjectEvent>().Publish(e);
        }

        /// <summary>
        /// Opens Project
        /// </summary>
        /// <param name="args"></param>
        private void OpenProject(object args)
        {
            var eventAggregator = Container.Resolve<IEventAggregator>();
            ProjectEventArgs e = new ProjectEventArgs();
            e.IsMainApplication = IsMainApplication;
            // The argument's text becomes FileNameUri only when the argument is non-null and its
            // text is non-empty; otherwise FileNameUri keeps whatever ProjectEventArgs sets by
            // default.
            if (args != null && !string.IsNullOrEmpty(args.ToString()))
            {
                e.FileNameUri = args.ToString();
            }
            e.IsOpening = true;
            eventAggregator.GetEvent<LoadProjectEvent>().Publish(e);
        }

        private void NewProject(object args)
        {
            var eventAggregator = Container.Resolve<IEventAggregator>();
            ProjectEventArgs e = new ProjectEventArgs();
            // Marks the event as a new project and does not set IsOpening, which is how this
            // differs from OpenProject on the shared LoadProjectEvent.
            e.IsNewProject = true;
            e.IsMainApplication = IsMainApplication;
            eventAggregator.GetEvent<LoadProjectEvent>().Publish(e);
        }
        #endregion Upravit
    }
}
