/*
 * Sets the assembly's title, version and file version metadata, and declares an internal attribute
 * whose string constructor argument is discarded.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
[assembly: AssemblyTitle("DRDModeler.DataProviderService")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("21.1.9.137")]
[assembly: AssemblyFileVersion("21.1.9.137")]
namespace DRDModeler.DataProviderService
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}
