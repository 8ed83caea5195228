namespace SyneLin.Common
{
    /// <summary>The kind of an undo/redo client (<see cref="UrClientComplex{T}"/>), as its wrapper declares it.</summary>
    public enum UrClientType
    {
        None,
        Unknown,
        Simple,
        Client,
        Data,
        View,
        Frame,
        TopTypeItem,
        CheckSetup,
        Isolated,
        NoSerialize,
        StaticDictionary,
        ET_All,
        misc,
    }
}
