namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// The result class that represents nodal results. Internal/Api units are used for this class.
    /// </summary>
    public class PointResults
    {
        // PointResults is a class with all the necesary members for the result availability of certain point and certain loadCase.
        // All units are in internal/api units.
        private double? fx;
        /// <summary>
        /// Forces, moments, translations, rotations and loads each come as an x, y, z triple. Any
        /// axis of a triple may be set while the others stay null.
        /// </summary>
        private double? fy;
        private double? fz;

        private double? mx;
        private double? my;
        private double? mz;

        private double? ux;
        private double? uy;
        private double? uz;

        private double? rx;
        private double? ry;
        private double? rz;

        /// <summary>
        /// The load fields are exposed as LoadX, LoadY and LoadZ, not under the short field names.
        /// </summary>
        private double? lx;
        private double? ly;
        private double? lz;

        /// <summary>
        /// Point x axes force, provided it is not null.
        /// </summary>
        public double? Fx
        {
            get { return fx; }
            set { fx = value; }
        }
        /// <summary>
        /// Point y axes force, provided it is not null.
        /// </summary>
        public double? Fy
        {
            get { return fy; }
            set { fy = value; }
        }
        /// <summary>
        /// Point z axes force, provided it is not null.
        /// </summary>
        public double? Fz
        {
            get { return fz; }
            set { fz = value; }
        }
        /// <summary>
        /// Point x axes moment, provided it is not null.
        /// </summary>
        public double? Mx
        {
            get { return mx; }
            set { mx = value; }
        }
        /// <summary>
        /// Point y axes moment, provided it is not null.
        /// </summary>
        public double? My
        {
            get { return my; }
            set { my = value; }
        }
        /// <summary>
        /// Point z axes moment, provided it is not null.
        /// </summary>
        public double? Mz
        {
            get { return mz; }
            set { mz = value; }
        }
        /// <summary>
        /// Point x axes translation, provided it is not null.
        /// </summary>
        public double? Ux
        {
            get { return ux; }
            set { ux = value; }
        }
        /// <summary>
        /// Point y axes translation, provided it is not null.
        /// </summary>
        public double? Uy
        {
            get { return uy; }
            set { uy = value; }
        }
        /// <summary>
        /// Point z axes translation, provided it is not null.
        /// </summary>
        public double? Uz
        {
            get { return uz; }
            set { uz = value; }
        }
        /// <summary>
        /// Point x axes rotation, provided it is not null.
        /// </summary>
        public double? Rx
        {
            get { return rx; }
            set { rx = value; }
        }
        /// <summary>
        /// Point y axes rotation, provided it is not null.
        /// </summary>
        public double? Ry
        {
            get { return ry; }
            set { ry = value; }
        }
        /// <summary>
        /// Point z axes rotation, provided it is not null.
        /// </summary>
        public double? Rz
        {
            get { return rz; }
            set { rz = value; }
        }
        /// <summary>
        /// Point x axes load, provided it is not null.
        /// </summary>
        public double? LoadX
        {
            get { return lx; }
            set { lx = value; }
        }
        /// <summary>
        /// Point y axes load, provided it is not null.
        /// </summary>
        public double? LoadY
        {
            get { return ly; }
            set { ly = value; }
        }
        /// <summary>
        /// Point z axes load, provided it is not null.
        /// </summary>
        public double? LoadZ
        {
            get { return lz; }
            set { lz = value; }
        }
    }
}
