using System.Runtime.CompilerServices;

// The launcher's App (its program project, PrideZa.exe) reads the licence status through the
// window's internal RefreshLicenceStatus, as the launcher's own App did in one assembly; the tests
// reach the launcher's internal view models the same way.
[assembly: InternalsVisibleTo("PrideZa")]
[assembly: InternalsVisibleTo("Tests")]
