using System.Reflection;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("Contoso Engineering.NET.Services.Common.ServiceOne")]
[assembly: AssemblyDescription("Contoso Engineering.NET.Services.Common.ServiceOne")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Contoso Engineering")]
[assembly: AssemblyProduct("Contoso Engineering.NET.Services.Common.ServiceOne")]
[assembly: AssemblyCopyright("Copyright ©  2022")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("23.1.5.1123")]
[assembly: AssemblyFileVersion("23.1.5.1123")]

[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyKeyName("")]

namespace BuildInfo
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute( string str )
        {}
    }
}
