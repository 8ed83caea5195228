namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Enum representing the type of scene presentation
    /// </summary>
    public enum ScenePresentationType
    {
        /// <summary>
        /// Design mode
        /// </summary>
        Design,

        /// <summary>
        /// Overall check mode
        /// </summary>
        OverallCheck,

        /// <summary>
        /// Strain check mode
        /// </summary>
        StrainCheck,

        /// <summary>
        /// Equivalent stress mode
        /// </summary>
        EquivalentStress,

        /// <summary>
        /// Plastic strain mode
        /// </summary>
        PlasticStrain,

        // Values that a file of another version names (ConDataProviderService.SceneData's GetSceneData):
        // appended, so stored numbers keep theirs.
        Model,
        Checks,
        CheckEquilibrium,
        DeformationMesh,
        Stresses
    }

    /// <summary>
    /// Enum representing type of scene view
    /// </summary>
    public enum SceneViewType
    {
        /// <summary>
        /// Solid view
        /// </summary>
        Solid,

        /// <summary>
        /// Transparent view
        /// </summary>
        Transparent,

        /// <summary>
        /// Wireframe view
        /// </summary>
        Wireframe,

        // Values that a file of another version names (ConDataProviderService.SceneData's GetSceneData):
        // appended, so stored numbers keep theirs.
        Model,
        Mesh,
        Result
    }
}
