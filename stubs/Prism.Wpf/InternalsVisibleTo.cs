// Stand-in plumbing: the application stand-in (Prism.Unity.Wpf) hands its default region
// behaviours to the region manager.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Prism.Unity.Wpf")]
