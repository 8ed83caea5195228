namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// BarProperties Class represents
    /// The element that defines the stability length for all axial directions.
    /// </summary>
    public class BarProperties
    {
        /// <summary>
        /// Slenderness ratio for Y plane
        /// </summary>
        double ky;
        /// <summary>
        /// Slenderness ratio for Z plane
        /// </summary>
        double kz;
        /// <summary>
        /// Second moment of area about a major axis Y
        /// </summary>
        double iy;
        /// <summary>
        /// Second moment of area about a major axis Z
        /// </summary>
        double iz;
        /// <summary>
        /// Area of a cross section
        /// </summary>
        double ax;

        /// <summary>
        /// It defines the stability length for Y plane.
        /// </summary>
        public double Ky
        {
            // All five values default to 0 and are stored as given, with no range checks, so zero
            // or negative values pass through.
            get { return ky; }
            set { ky = value; }
        }
        /// <summary>
        /// It defines the stability length for Z plane.
        /// </summary>
        public double Kz
        {
            get { return kz; }
            set { kz = value; }
        }

        /// <summary>
        /// Second moment of area about the Y axis.
        /// </summary>
        public double Iy
        {
            get { return iy; }
            set { iy = value; }
        }
        /// <summary>
        /// Second moment of area about the Z axis.
        /// </summary>
        public double Iz
        {
            get { return iz; }
            set { iz = value; }
        }

        /// <summary>
        /// The Area of a cross section.
        /// </summary>
        public double Ax
        {
            get { return ax; }
            set { ax = value; }
        }
    }
}
