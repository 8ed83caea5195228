// Stand-in for ETABS's model interfaces that a plug-in is handed: the model's file, its point
// and frame objects with their selection, and the view. ETABS implements them.
namespace ETABSv1
{
    public enum eItemType
    {
        Objects,
    }

    public interface cSapModel
    {
        string GetModelFilename(bool IncludePath = true);
        cPointObj PointObj { get; }
        cFrameObj FrameObj { get; }
        cSelect SelectObj { get; }
        cView View { get; }
    }

    public interface cPointObj
    {
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetSelected(string Name, ref bool Selected);
        int SetSelected(string Name, bool Selected, eItemType ItemType = eItemType.Objects);
    }

    public interface cFrameObj
    {
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetSelected(string Name, ref bool Selected);
        int SetSelected(string Name, bool Selected, eItemType ItemType = eItemType.Objects);
    }

    public interface cSelect
    {
        int ClearSelection();
    }

    public interface cView
    {
        int RefreshView(int Window = 0, bool Zoom = true);
    }

    /// <summary>What ETABS hands a plug-in to tell it that the plug-in has finished.</summary>
    public interface cPluginCallback
    {
        void Finish(int iVal);
    }
}
