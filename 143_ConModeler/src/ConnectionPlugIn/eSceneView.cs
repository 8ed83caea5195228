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
        trimetric = 9,

        // Values that files of another version name (ConnEditorItem): appended, so stored numbers keep theirs.
        Front = 10,
        Left = 11,
        top = 12,
        Back = 13,
        Right = 14,
        Bottom = 15,
        farstyl = 16,
        tall = 17,
        zoomination = 18,
        zoomination_dynamic = 19,
    }
}
