/*
 * View model that exposes the project name of an ISteelProjectData for binding. It raises
 * PropertyChanged only when ProjectName is set. SteelProjectData and SteelSetupECEN are plain
 * pass-through properties that raise no notification.
 */
using System.ComponentModel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel;

namespace GALVENO.UI.Services.ServiceOne
{
    public class SteelProjectDataVM : INotifyPropertyChanged
    {
        #region Private Fields

        ISteelProjectData steelProjectData;
        ISteelSetupECEN steelSetupECEN;

        #endregion Private Fields

        #region Public Constructors

        public SteelProjectDataVM()
        {
        }

        #endregion Public Constructors

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Public Properties

        public ISteelProjectData SteelProjectData { get => steelProjectData; set => steelProjectData = value; }
        public ISteelSetupECEN SteelSetupECEN { get => steelSetupECEN ; set => steelSetupECEN = value; }
        public string ProjectName { 
            // SteelProjectData and its ProjectData must be assigned before ProjectName is read or
            // written.
            get => this.steelProjectData.ProjectData.ProjectName;
            set
            {
                this.steelProjectData.ProjectData.ProjectName = value;
                this.NotifyPropertyChanged("ProjectName");
                
            }
        }

        #endregion Public Properties

        #region Private Methods

        void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion Private Methods
    }
}
