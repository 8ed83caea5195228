// Namespace of the material library's XML model, which 041's node factory imports (a using line)
// but from which it uses no type. Declaring it lets that file compile as it is written.
namespace MprlModelXml
{
}
