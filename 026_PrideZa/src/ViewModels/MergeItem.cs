/*
 * Row model for the merge dialog: items form a chain through PrevItem and NextItem, only
 * IsSelected raises change notification, and IsDissabled, set by the dialog's axis walk, drives
 * EnableStatus and DirectionChar.
 */
using CI.Geometry;
using CI.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.SettingsUI.ViewModels;
using PrideZa.SettingsUI.ViewModels.Behavior;
using System.Runtime.CompilerServices;

namespace PrideZa.ViewModels
{
    public class MergeItem : ViewModelBase.BindableBase
    {
       
        public MergeItem()
        {
        }      

        #region Properties

       public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                SetProperty(ref isSelected, value);
            }
        }

        public string Name
        {
            get; set;
        }

        public MergeItem? PrevItem { get; set; }
        public MergeItem? NextItem { get; set; }

        public bool IsMaster { get; set; }

        /// <summary>
        /// Compared by the dialog to tell which neighbor link points back during its walk.
        /// </summary>
        public int Id { get; set; }

        public bool IsDissabled { get; set; }

        /// <summary>
        /// True for the master, otherwise equal to IsDissabled; computed on read and never
        /// notified.
        /// </summary>
        public bool EnableStatus
        {
            get
            {
                if (this.IsMaster)
                    return true;
                else
                    return this.IsDissabled;
            }

        }

        public string DirectionChar
        {
            get
            {
                if (!this.IsDissabled)
                    return "-";

                return "\u25c0";
            }
        }

        #endregion Properties

        #region Fields
        private bool isSelected;

               #endregion Fields

        public Vector3D AxisX { get; set; }
    }
}
