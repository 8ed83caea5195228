/*
 * Two export modes: ByExtreme is 0, UserValue is 1.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum NormalForceDiagramMMExportType
    {
        ByExtreme,
        UserValue
    }
}
