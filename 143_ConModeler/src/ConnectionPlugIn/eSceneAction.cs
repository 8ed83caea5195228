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
    }
}
