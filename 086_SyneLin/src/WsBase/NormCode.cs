namespace SyneLin.WsBase
{
    /// <summary>The design code a project is checked by, as the plug-in modules choose their checks.</summary>
    public enum NormCode
    {
        ENV,
        SIA,
        CSN_EN_1992_1_1_CZ,
        CSN_EN_1992_1_1_DE
    }
}
