namespace SyneLin.DRDesign.Param
{
    /// <summary>
    /// Parametri dijagrama materijala za prednaprezanje
    /// </summary>
    public class MaterialPrestressingDiagramParam : DRDesignParamBase, IMaterialPrestressingDiagramParam
    {
        #region MaterialPrestressingDiagramParameters
        private int operationId;
        public int OperationId
        {
            get { return operationId; }
            set { operationId = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private CombinationType combinationType;
        public CombinationType CombinationType
        {
            get { return combinationType; }
            set { combinationType = value; }
        }
            private string materialName;
        /// <summary>
        /// Naziv materijala u bilioteci
        /// </summary>
        public string MaterialName
        {
            get { return materialName; }
            set { materialName = value; }
        }

            private CI.Geometry2D.IPolygon2D diagramPoints;
        /// <summary>
        /// Zavirujuce tacke dijagrama
        /// </summary>
        public CI.Geometry2D.IPolygon2D DiagramPoints
        {
            get { return diagramPoints; }
            set { diagramPoints = value; }
        }
            /// <summary>
            /// This stays null after construction. The list itself is shared with whoever assigned
            /// it, so changes made through either reference show in both.
            /// </summary>
            private System.Collections.Generic.List<int> materialIds;
        /// <summary>
        /// Materijali od kojih je napravljen dijagram (Level 1)
        /// </summary>
        public System.Collections.Generic.List<int> MaterialIds
        {
            get { return materialIds; }
            set { materialIds = value; }
        }

            /// <summary>
            /// DiagramPoints and DiagramPolyline are separate fields. Assigning one does not
            /// rebuild or clear the other.
            /// </summary>
            private SyneLin.GeometricItems.Polyline diagramPolyline;
        /// <summary>
        /// Tacke dijagrama kao linija
        /// </summary>
        public SyneLin.GeometricItems.Polyline DiagramPolyline
        {
            get { return diagramPolyline; }
            set { diagramPolyline = value; }
        }

            /// <summary>
            /// This starts false until a caller sets it.
            /// </summary>
            private bool userDiagramPolyline;
        /// <summary>
        /// Definise da li je korisnik uneo tacke dijagrama
        /// </summary>
        public bool UserDiagramPolyline
        {
            get { return userDiagramPolyline; }
            set { userDiagramPolyline = value; }
        }

            /// <summary>
            /// The index is stored unchecked. Its default of 0 refers to the first diagram point,
            /// and nothing here keeps it inside the point count when the points are replaced.
            /// </summary>
            private int yieldPointInxTension;
        /// <summary>
        /// Indeks tacke tecenja kod zategnutih sila u dijagramu
        /// </summary>
        public int YieldPointInxTension
        {
            get { return yieldPointInxTension; }
            set { yieldPointInxTension = value; }
        }
        #endregion
        
        public MaterialPrestressingDiagramParam()
        {
        }
    }
}
