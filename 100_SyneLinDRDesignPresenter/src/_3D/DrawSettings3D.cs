/*
 * Switches that decide which parts of a 3D view get drawn, plus a Menu string. Geometry, load and
 * reinforcement drawing start on, while the three dimension overlays start off, because a bool
 * field defaults to false. Each property simply wraps its field and raises no change notification,
 * so a bound view does not learn of a change on its own.
 */
namespace SyneLin.DRDesignPresenter._3D
{
    public class DrawSettings3D
    {
        /// <summary>
        /// Null until a menu string is assigned.
        /// </summary>
        private string msMenu;

        private bool mbDrawGeometry = true;        

        private bool mbDrawLoad = true;

        private bool mbDrawReinforcement = true;

        /// <summary>
        /// The three dimension flags are left at the bool default of false, so dimensions stay
        /// hidden unless a caller enables them.
        /// </summary>
        private bool mbDrawGeometryDimension;

        private bool mbDrawLoadDimension;

        private bool mbDrawingReinforcement;


        public DrawSettings3D()
        {
        }


        public string Menu
        {
            get
            {
                return this.msMenu;
            }
            set
            {
                this.msMenu = value;
            }
        }

        public bool DrawGeometry
        {
            get
            {
                return this.mbDrawGeometry;
            }
            set
            {
                this.mbDrawGeometry = value;
            }
        }
     

        public bool DrawLoad
        {
            get
            {
                return this.mbDrawLoad;
            }

            set
            {
                this.mbDrawLoad = value;
            }
        }

        public bool DrawReinforcement
        {
            get
            {
                return this.mbDrawReinforcement;
            }
            set
            {
                this.mbDrawReinforcement = value;
            }
        }
      
        public bool DrawGeometryDimension
        {
            get
            {
                return this.mbDrawGeometryDimension;
            }
            set
            {
                this.mbDrawGeometryDimension = value;
            }
        }

        public bool DrawLoadDimension
        {
            get
            {
                return this.mbDrawLoadDimension;
            }
            set
            {
                this.mbDrawLoadDimension = value;
            }
        }

        /// <summary>
        /// Backed by the mbDrawingReinforcement field, which is the field to change when altering
        /// this setting's storage.
        /// </summary>
        public bool DrawReinforcementDimension
        {
            get
            {
                return this.mbDrawingReinforcement;
            }
            set
            {
                this.mbDrawingReinforcement = value;
            }
        }
    }
}
