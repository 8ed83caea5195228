/*
 * Writes the new-connection wizard's starting settings and reads back its stored design code, both
 * through WizardDialog's saved setting.
 */
using static ConModeler.PlugIn.ConEditorVM;
using ConModeler.View;
using SyneLin.WsLibCssService;

namespace ConModeler.Main
{
    /// <summary>
    /// Stores and reads the defaults of the new connection wizard.
    /// </summary>
    public class AppDefaultsHelper
    {
        public static void SetWizardDefaults(CodeType designCode)
        {
            WizardDialog.SaveSetting(new WizardData()
            {
                Code = designCode == default(CodeType) ? CodeType.ECEN : designCode,
                Material = new MaterialData() { IdMprl = MaterialMprlData.DefaultSteel(designCode) },
                Name = null,
                Description = null,
                IsMatEditable = true,
            });
        }

        public static CodeType GetDefaultCode()
        {
            return WizardDialog.LoadSetting().Code;
        }
    }
}
