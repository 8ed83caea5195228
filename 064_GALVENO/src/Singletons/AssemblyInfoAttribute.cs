using System;
using System.Reflection;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: AssemblyTitle("GALVENO.Results")]
[assembly: AssemblyDescription("Results Reader")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyDefaultAlias("")]
[assembly: AssemblyCompany("Sample Engineering Ltd.")]
[assembly: AssemblyCopyright("Copyright © Sample Engineering Ltd.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("21.1.9.137")]
namespace Singletons {
	internal class AssemblyInfoAttribute : global::System.Attribute {
		public AssemblyInfoAttribute(string str){}
	}
}
