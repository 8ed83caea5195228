using System.Reflection;
using System.Runtime.CompilerServices;


// Information about this assembly is defined by the following attributes. 
// Change them to the values specific to your project.

[assembly: AssemblyTitle("Presenter")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("ZenvaLia Development")]
[assembly: AssemblyProduct("Headquarters")]
[assembly: AssemblyCopyright("Copyright ZenvaLia Development © 2008")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("21.1.4.1568")]
