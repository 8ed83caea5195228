// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace GALVENO.ControlLibraryWpf.Wpf.Components
{
}

namespace GALVENO.Graph2D.Scene
{
}

namespace GALVENO.Login
{
}

namespace GALVENO.MessageClientServiceFace
{
}

namespace GALVENO.OperatingSystem.DBaseHandler
{
}

namespace GALVENO.OperatingSystem.OperationHandler
{
}

namespace GALVENO.Presentation.ExtensionData.Presentation
{
}

namespace GALVENO.Results.Front
{
}

namespace GALVENO.SWCO
{
}

namespace GALVENO.Services.ServicesDesign.Core
{
}

namespace GALVENO.StructModel.EpsText
{
}

namespace GALVENO.StructModel.ReportingModel.BOM
{
}

namespace GALVENO.Submodel
{
}

namespace GALVENO.Tools.SceneModelTools
{
}


namespace GALVENO.UI.Attributes
{
}

namespace GALVENO.UI.Common.Base
{
}

namespace GALVENO.UI.Controls.Services.ServicesDesign.Views.OneEc3Member
{
}

namespace GALVENO.UI.Presentation2D.Member
{
}

namespace GALVENO.UI.Presentation2D.Surface
{
}

namespace GALVENO.UI.Project.HtmlProtocol
{
}

namespace GALVENO.UI.StructModel.Common
{
}

namespace GALVENO.UI.StructModel.HtmlProtocol.Helpers
{
}

namespace GALVENO.UI.StructModel.Libraries.Loading
{
}

namespace GALVENO.UI.StructModel.Libraries.Loading.BuildingPhase
{
}

namespace GALVENO.UI.StructModel.Libraries.Loading.UserTypesOfBridge
{
}

namespace GALVENO.UI.StructModel.Libraries.StructureModel
{
}

namespace GALVENO.UI.StructModel.Report
{
}

namespace GALVENO.UI.StructModel.Report.Data
{
}

namespace GALVENO.UI.UiServices
{
}

namespace GALVENO.UI.UiServices.ReportData
{
}

namespace GALVENO.User.Services.Services.Common
{
}

namespace GALVENO.User.Services.Services.Common.LC
{
}

namespace GALVENO.User.Services.Services.Common.UI
{
}

namespace GALVENO.Users.Presentation
{
}

namespace GALVENO.Users.StructModel.LoadResources
{
}

namespace GALVENO.Users.StructModel.LoadResources.EN_1990_LoadCases
{
}

namespace SyneLin.CadImport.Presentation
{
}

namespace SyneLin.StructModel.Deformations
{
}

namespace SyneLin.StructModel.Libraries.LimitState
{
}

namespace SyneLin.StructModel.Libraries.Results
{
}

namespace SyneLin.StructModel.LoadCases
{
}

namespace SyneLin.StructuralModelTools.Libraries.LimitState
{
}

namespace SyneLin.WsBase.Connection
{
}

namespace SyneLin.WsBase.ResultsDb
{
}

namespace SyneLin.WsBase.StructuralModel.Loads
{
}

namespace SyneLin.WsCore.Loading
{
}

namespace SyneLin.WsExpert.Loading
{
}

namespace SyneLin.WsExpert.StructModelPresent2D
{
}


namespace GALVENO.Loading
{
}

namespace GALVENO.StructModel.Structure1D
{
}

namespace GALVENO.StructModel.StructureProperties
{
}

namespace GALVENO.StructModel.Elements.ProjectData
{
}

namespace GALVENO.UI.StructModel.DataModel.ProjectData
{
}

namespace CI.DataModel.Loading
{
}

namespace IdeaUnits.Units
{
}

namespace GALVENO.UI.StructModel.DataModel.CrossSection
{
}

namespace GALVENO.UI.StructModel.DataModel.Materials
{
}

namespace GALVENO.UI.StructModel.DataModel.Elements
{
}

namespace GALVENO.UI.StructModel.DataModel.Elements.Design
{
}

namespace GALVENO.StructModel.Elements.Materials
{
}

namespace GALVENO.StructModel.Elements.CrossSection
{
}

namespace GALVENO.UI.Common.Result
{
}

namespace GALVENO.UI.StructModel.Base
{
}

namespace GALVENO.Plugs.TFD2022.ULS
{
}
