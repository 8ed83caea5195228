/*
 * Bundles two CMEntityInfo entries with edge and surface indices, a weld size, a weld type code
 * and an IsHollSection flag into one value. CMEntityInfos_CBox wraps such a bundle as a selectable
 * row with a plate name and a PlateSelected flag that raises change notification.
 */
using System.ComponentModel;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn
{
    public struct CMEntityInfos
    {
        public CMEntityInfo CMinfo1 { get; set; }
        public CMEntityInfo CMinfo2 { get; set; }
        public int EdgeIndex { get; set; }
        public int SurfaceIndex { get; set; }
        public double WeldSize { get; set; }
        public int WeldTypeCode { get; set; }
        public bool IsHollSection { get; set; }
    }

    public class CMEntityInfos_CBox : INotifyPropertyChanged
    {
        private bool plateSelected;

        public string PlateName { get; set; }

        public bool PlateSelected
        {
            get { return plateSelected; }
            set
            {
                // Raises PropertyChanged on every assignment, even when the new value equals the
                // old one.
                plateSelected = value;
                NotifyPropertyChanged("PlateSelected");
            }
        }

        /// <summary>
        /// Since CMEntityInfos is a struct, this getter returns a copy, so to change a member you
        /// read it, change the copy and assign it back.
        /// </summary>
        public CMEntityInfos CMEntityInfos { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
