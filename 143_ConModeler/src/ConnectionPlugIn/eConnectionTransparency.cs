namespace ConModeler.ConnectionPlugIn
{
    public enum eConnectionTransparency
    {
        AllSolid = 0,
        AllTransparent = 1,
        AllBeamModel = 2,
        AllResutsModel = 3,
    }
}
