namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// BarPointProperties class represents 
    /// The element that defines build geometry.
    /// All geometry parameters must be given in global coordinates. 
    /// The id of an element, usually an existing Revit element,
    /// that defines the cross section.
    /// </summary>
    public class BarPointProperties :BarProperties
    {
        /// <summary>
        /// Distance from beginning of the bar.
        /// </summary>
        private double x;
        /// <summary>
        /// Property for x coordinate of bar. 
        /// It is distance from beginning of the bar 
        /// to this point of bar properties.
        /// </summary>
        public double X
        {
            get { return x; }
        }

        /// <summary>
        /// BarPointProperties Constructor.
        /// </summary>
        /// <param name="x">Distance from beginning of the bar.</param>
        public BarPointProperties(double x)
        {
            // X is fixed at construction and has no setter. The inherited section and stability
            // values stay settable and default to 0.
            this.x = x;
        }
    }
}
