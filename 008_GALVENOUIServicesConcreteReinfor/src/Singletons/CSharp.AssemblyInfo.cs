using System;
using System.Reflection;
using System.Windows;

[assembly: AssemblyTitle("ReinforcedSection.Presenter")]
[assembly: AssemblyDescription("Provides visualization of the object of class cReinfFsecPresent.")]
[assembly: AssemblyProduct("ReinforcedSection.Presenter.dll")]
[assembly: AssemblyVersion("21.1.4.1568")]
[assembly: AssemblyCopyright("Copyright © Contoso Software 2008-2019")]
[assembly: AssemblyCompany("Contoso Software")]
[assembly: AssemblyConfiguration(
   
#if RELEASE
   "Release"
#elif DEBUG
   "Debug"
#else
   ""
#endif
)]

namespace Singletons { [System.AttributeUsage(AttributeTargets.Assembly)]internal class AssemblyInfoAttribute : Attribute { public AssemblyInfoAttribute(string str) { } } }
