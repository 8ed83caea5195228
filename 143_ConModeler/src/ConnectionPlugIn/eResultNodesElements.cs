namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Defines which nodes or elements are underlined. Nodes can be selected for elements and
    /// elements can be selected for nodes.
    /// </summary>
    public enum eResultNodesElements
    {
        /// <summary>
        /// Show nodes if element is selected.
        /// </summary>
        eNodes = 0,

        /// <summary>
        /// Show elements if node is selected.
        /// </summary>
        eElements = 1,

        // Values that files of another version name (ConDataProviderService.PresentResults, ConDataProviderService.SceneData, LoadResultsCommand): appended, so stored numbers keep theirs.
        Nodes = 2,
        RESULT_PLATES = 3,
        RESULT_NODES = 4,
    }
}
