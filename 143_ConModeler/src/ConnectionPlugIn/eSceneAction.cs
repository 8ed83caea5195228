namespace ConModeler.ConnectionPlugIn
{
    public enum eSceneAction
    {
        displayLoad = 0,
        displayBoltForces = 1,
        deformationScale = 2,
        displayLabels = 3,
        selectedItem = 4,
        clippingBox = 5,
        defaultAction = 6,

        // Values that files of another version name (ClippingBoxController, ConDataProviderService.SceneData, EntityContextMenuVM, LoadEffectDataVM, Scene3DController, TaskCheckVM, TaskDesignVM): appended, so stored numbers keep theirs.
        ActionSelect = 7,
        DeflectionIncrease = 8,
        EditClippingBox = 9,
        Refresh = 10,
        ResCheckReload = 11,
        ResDataReload = 12,
        SelectLoad = 13,
        SelectedFrames = 14,
        SelectedResult = 15,
        ShowWholeCon = 16,
        UpdateBoltsForces = 17,
        UpdateSelEntity = 18,
        zoomToFit = 19,

        // Values that files of another version name (ConDataProviderService.PresentResults): appended, so stored numbers keep theirs.
        PresentResults = 20,
    }
}
