// Stand-in for the STAAD.Pro host program's public API namespace, which the STAAD.Pro link imports but takes
// nothing from (it reaches the program late-bound through COM): one internal type so that the using line resolves.
namespace StaadPublicNS { internal class NamespaceHolder { } }
