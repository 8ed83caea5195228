namespace ConModeler.ConnectionPlugIn
{
    public enum eSceneView
    {
        viewZ = 0,
        viewZminus = 1,
        viewY = 2,
        viewYminus = 3,
        viewX = 4,
        viewXminus = 5,
        zoomAll = 6,
        zoomW = 7,
        axo = 8,
        trimetric = 9
    }
}
