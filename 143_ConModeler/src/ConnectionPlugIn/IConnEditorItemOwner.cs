/*
 * Gives a connection editor item the shared dependency container, units, library command factory,
 * input and output, and palette settings.
 */
using SyneLin.Common;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConnEditorItemOwner
    {
        IUnityContainer Container { get; }
        IUnitsProvider UnitsProvider { get; }
        LibCommandFactory LibCmdFactory { get; }
        IConnectionIO InputOutputManager { get; }
        PaletteSettingData PaletteSettings { get; }
    }
}
