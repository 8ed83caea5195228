namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// Common base for results. The element and load ids are set only in the constructor and never
    /// change afterwards.
    /// </summary>
    public class BaseGraph
    {
        private ElementId elementId;       
        private ElementId loadId;

        /// <summary>
        /// The constructor is internal, so results are built by this assembly rather than by
        /// callers.
        /// </summary>
        internal BaseGraph(ElementId elementId, ElementId loadId)
        {
            this.elementId = elementId;            
            this.loadId = loadId;
        }        

        /// <summary>
        /// The associated element to this specific result.
        /// </summary>
        public ElementId ElementId
        {
            get { return elementId; }
        }
        /// <summary>
        /// The associated Load Id to this specific result. It the result is for all loads then LoadId value is InvalidElementId
        /// </summary>
        public ElementId LoadId
        {
            get
            {
                return loadId;
            }
        }
    }
}
