// Namespaces of the services' presentation family that the parts import (using lines) but from which they use
// no type. Declaring them lets those files compile as they are written.
namespace GALVENO.ServicesPresentation.CheckData
{
}

namespace GALVENO.ServicesPresentation.Concrete.Events
{
}

namespace GALVENO.ServicesPresentation.ReinfSect.View.Dialog
{
}

namespace GALVENO.ServicesPresentation.ResultsStorage
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.Bar2DWizard
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.BarGroupWizard
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.FixedBarWizard
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.ProfileWizard
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.RegularBarWizard
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.SectionWindow
{
}

namespace GALVENO.ServicesPresentation.SectionDesigner.Views
{
}

namespace GALVENO.ServicesPresentation.Sections
{
}

namespace GALVENO.ServicesPresentation.Services
{
}

namespace GALVENO.ServicesPresentation.Settings
{
}

namespace GALVENO.ServicesPresentation.StructModel.Collection
{
}

namespace GALVENO.ServicesPresentation.ViewModelEvents
{
}

namespace GALVENO.ServicesPresentation.WsTypes
{
}

namespace GALVENO.ServicesPresentation.Serialization
{
}
