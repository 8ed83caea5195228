// The WPF common UI namespaces that 107's plug-in controller imports; it uses no type from them.
// Declaring them lets that file compile as it is written.
namespace CI.WpfCommonUI
{
}

namespace CI.WpfCommonUI.VMBinding
{
}
