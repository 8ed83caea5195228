// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds.

namespace CI.Auxiliaries
{
}

namespace CI.CheckResult2DPresentation
{
}

namespace CI.Reinforcement
{
}

namespace CI.StructModelPresentation
{
}

namespace PlugIn.ConcreteService.Utilities
{
}

namespace SyneLin.DesignMemberProperty.DataProvider
{
}

namespace SyneLin.ModelApi
{
}

namespace SyneLin.Wizard.Setting
{
}

namespace SyneLin.WsLibCssService.Gcss.DataContract
{
}
