using System.Globalization;
using System.Windows.Media;
using PrideZa.Diagnostics;

namespace GALVENO.Media
{
    /// <summary>
    /// The graphics a program renders with, told to the diagnostics at its start (158's App), so that
    /// what is logged from then on says which rendering tier it ran on.
    /// </summary>
    public static class RenderInfo
    {
        public static void RegisterRenderInfo()
        {
            // The tier stands in the high word (0 software, 1 partial, 2 full hardware rendering).
            IdeaDiagnostics.SetGlobalScopeTag("RenderTier", (RenderCapability.Tier >> 16).ToString(CultureInfo.InvariantCulture));
        }
    }
}
