namespace SyneLin.WsBase
{
    /// <summary>
    /// What the plug-in modules read of a project to choose its plug-ins: its design code and
    /// whether it is a concrete, steel or bridge project.
    /// </summary>
    public interface IProjectInfo
    {
        NormCode NormCode { get; }

        bool IsConcreteProject { get; }

        bool IsSteelProject { get; }

        bool IsBridgeProject { get; }
    }
}
