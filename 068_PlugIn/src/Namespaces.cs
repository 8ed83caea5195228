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

namespace CI.ReinforcementEC2.Entities
{
}

namespace CI.ReinforcementEC2.Entities.Effects
{
}

namespace CI.ReinforcementSIA.Entities
{
}

namespace CI.StructModelPresentation.Renderers
{
}

namespace GALVENO.Services.Concrete.ConcConcreteServices.Models.ConcreteResults
{
}

namespace GALVENO.Services.MemberSection.Aci318
{
}

namespace GALVENO.Services.MemberSection.Aci318.Results
{
}

namespace GALVENO.Services.MemberSection.BS5400
{
}

namespace GALVENO.Services.MemberSection.Common.Results
{
}

namespace GALVENO.Services.MemberSection.Core
{
}

namespace GALVENO.Services.MemberSection.DirectModel
{
}

namespace GALVENO.Services.MemberSection.EC2
{
}

namespace GALVENO.Services.MemberSection.GB
{
}

namespace GALVENO.Services.MemberSection.SIA262
{
}

namespace SyneLin.Services.Model.MemberSection
{
}

namespace SyneLin.Services.Model.Results
{
}

namespace SyneLin.StructModel.Loading.SyneLin
{
}

namespace SyneLin.DataProvider.Results
{
}

namespace SyneLin.Services.DataProvider.Results.Lib
{
}
