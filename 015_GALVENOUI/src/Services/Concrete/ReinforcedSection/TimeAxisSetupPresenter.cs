/*
 * Holds time-axis display options as change-notifying properties on a PersistentBase: four on/off
 * flags, how the cross-section model is shown, its scale, and which points are used. The
 * constructor fills the backing fields through InitDefaults. Each setter raises
 * NotifyPropertyChanged with its property name only when the new value differs from the stored
 * one.
 */
using CI.DataModel;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public class TimeAxisSetupPresenter: PersistentBase
    {
        #region class members

        private bool name;
        private bool time;
        private bool phase;
        private bool prestressing;
        private TimeAxisCssModelType cssType;
        private double cssScale;
        private TimeAxisPointType timeAxisPointType;

        #endregion

        #region constructor

        public TimeAxisSetupPresenter()
        {
            InitDefaults();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigning the value already held raises nothing, so listeners hear only of real changes,
        /// and the same guard holds for every setter below.
        /// </summary>
        public bool Name
        {
            get { return name; }
            set
            {
                if(value != name)
                {
                    name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }
        public bool Time
        {
            get { return time; }
            set
            {
                if (value != time)
                {
                    time = value;
                    this.NotifyPropertyChanged("Time");
                }
            }
        }
        public bool Phase
        {
            get { return phase; }
            set
            {
                if (value != phase)
                {
                    phase = value;
                    this.NotifyPropertyChanged("Phase");
                }
            }
        }
        public bool Prestressing
        {
            get { return prestressing; }
            set
            {
                if (value != prestressing)
                {
                    prestressing = value;
                    this.NotifyPropertyChanged("Prestressing");
                }
            }
        }

        public TimeAxisCssModelType CssType
        {
            get { return cssType; }
            set
            {
                if (value != cssType)
                {
                    cssType = value;
                    this.NotifyPropertyChanged("CssType");
                }
            }
        }
        /// <summary>
        /// The guard compares doubles exactly, so 1.0 and 1.0000001 count as a change, and
        /// assigning NaN notifies on every set because NaN never equals itself.
        /// </summary>
        public double CssScale
        {
            get { return cssScale; }
            set
            {
                if (value != cssScale)
                {
                    cssScale = value;
                    this.NotifyPropertyChanged("CssScale");
                }
            }
        }

        public TimeAxisPointType TimeAxisPointType
        {
            get { return timeAxisPointType; }
            set
            {
                if(value != timeAxisPointType)
                {
                    timeAxisPointType = value;
                    this.NotifyPropertyChanged("TimeAxisPointType");
                }
            }
        }
        /// <summary>
        /// Writes the backing fields rather than the properties, so no change notification is
        /// raised, and a call after construction resets the values without telling listeners. By
        /// default only Time is true, CssType is Current, the scale is 1.0 and the points are All.
        /// </summary>
        public void InitDefaults()
        {
            name = false;
            time = true;
            phase = false;
            prestressing = false;
            cssType = TimeAxisCssModelType.Current;
            cssScale = 1.0;
            timeAxisPointType = TimeAxisPointType.All;
        }

        #endregion
    }
}
