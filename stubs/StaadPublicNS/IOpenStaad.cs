// Stand-in for the STAAD.Pro host program's root automation object (a host program: plain
// stand-in). The parts get the real object from COM ("StaadPro.OpenSTAAD") and call it late-bound;
// this interface names the root members they call, with the argument forms they use.
namespace StaadPublicNS
{
    public interface IOpenStaad
    {
        object Geometry { get; }

        object Load { get; }

        object Property { get; }

        object Output { get; }

        object View { get; }

        void GetSTAADFile(ref object fileName, bool fullPath);

        void OpenSTAADFile(string fileName);

        void CloseSTAADFile();

        void Quit();

        object GetBaseUnit();

        object GetInputUnitForForce(object unit);

        object GetInputUnitForLength(object unit);
    }
}
