namespace ConModeler.ConnectionPlugIn
{
    public enum eConnectionTransparency
    {
        AllSolid = 0,
        AllTransparent = 1,
        AllBeamModel = 2,
        AllResutsModel = 3,

        // Values that files of another version name (AddBolts, AddLoads, AddScene2DIntoGalleryCommand, AddSnapshotIntoGalleryCommand, ConDataProviderService.SceneData, ConnEditorItem, ConnectionEditor, ConnectionPlugIn, EntityContextMenuVM, GallerySupportForConnection, GallerySupportForConnection2D, Scene3DController, SceneBuilderTasks, SetSelectionIn3DForResultsCommand, TaskDesignVM): appended, so stored numbers keep theirs.
        ConnectionWithCheckResults = 4,
        DimmedConnection = 5,
        Drawing = 6,
        Ghost = 7,
        Mesh = 8,
        NoTransparency = 9,
        None = 10,
        Normal = 11,
        Opacity = 12,
        Opaque = 13,
        Original = 14,
        Rendered = 15,
        Results = 16,
        Selected = 17,
        Solid = 18,
        Transparent = 19,
        TransparentAll = 20,
        TransparentConcrete = 21,
        TransparentPointedLoad = 22,
        Wireframe = 23,
        criDgForce = 24,
        criDgNormal = 25,
        materialBased = 26,

        // Values that 026's Scene3DStructureController (the checkbot's scene) names: appended, so stored numbers keep theirs.
        Check = 27,
        Complete = 28,
        AllCuts = 29,
        OnlyPlates = 30,

        // Values that files of another version name (ConDataProviderService.PresentResults): appended, so stored numbers keep theirs.
        Beams = 31,
    }
}
