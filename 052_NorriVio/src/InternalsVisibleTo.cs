using System.Runtime.CompilerServices;

// The concrete section check's App (its program project, RCS.exe) reads the program's settings and
// its licence messages' decoder, internal here, as it did in one assembly.
[assembly: InternalsVisibleTo("RCS")]
