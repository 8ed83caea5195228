/*
 * Gives the default weld material name for a design code, read from WizardSettings.Default, or
 * null when that code has none.
 */
using GALVENO.StructModel;

using WsModels = SyneLin.WsLibCssService.Models;
using SyneLin.WsLibCssService;
using GALVENO.StructModel.Master;
using SyneLin.Common.Parameters;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn.LibCommand
{
    public static class CodeDependentData
    {
        public static string GetDefaultWeldMaterial(CodeType designCode)
        {
            var wizSettings = WizardSettings.Default(designCode);
            var mprl = wizSettings.DefaultWeldingMaterial;

            // Default wraps even a missing weld in a MaterialData, so the IdMprl check is what
            // returns null for UAE_BS and for unmatched codes.
            if (mprl == null || mprl.IdMprl == null)
            {
                return null;
            }
            else
            {
                return mprl.ReadMprlName();
            }
        }
    }
}
