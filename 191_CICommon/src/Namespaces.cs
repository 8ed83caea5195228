// Namespaces of the common family that the parts import (using lines) but from which they
// use no type. Declaring them lets those files compile as they are written.
namespace CI.Common.AnalyticalModel
{
}

namespace CI.Common.Attributes
{
}

namespace CI.Common.BIM.BIMCore
{
}

namespace CI.Common.BIM.ConcCrossSection
{
}

namespace CI.Common.BasicTypes
{
}

namespace CI.Common.Bim
{
}

namespace CI.Common.CSharp
{
}

namespace CI.Common.Calculation
{
}

namespace CI.Common.CalculationInfo.CalcInput
{
}

namespace CI.Common.CheckMember.Validator
{
}

namespace CI.Common.Collection
{
}

namespace CI.Common.CommonDialog
{
}

namespace CI.Common.Controls.DataLibrary
{
}

namespace CI.Common.Convert2D
{
}

namespace CI.Common.Converters
{
}

namespace CI.Common.CrossSection.Flat
{
}

namespace CI.Common.CrossSectionData
{
}

namespace CI.Common.CssMessages
{
}

namespace CI.Common.DRDesign.Scripting
{
}

namespace CI.Common.DataConversion
{
}

namespace CI.Common.DataDrawing
{
}

namespace CI.Common.DataModel
{
}

namespace CI.Common.DesignMember
{
}

namespace CI.Common.DesignStrings
{
}

namespace CI.Common.Details
{
}

namespace CI.Common.Drawing
{
}

namespace CI.Common.Drawing2D
{
}

namespace CI.Common.Enums.Concrete
{
}

namespace CI.Common.Enums.Materials
{
}

namespace CI.Common.Events
{
}

namespace CI.Common.ExceptionWrappers
{
}

namespace CI.Common.Extension
{
}

namespace CI.Common.Extensions.Extensions.Context
{
}

namespace CI.Common.Extensions.Unity
{
}

namespace CI.Common.FileIOUtils
{
}

namespace CI.Common.General.Functions
{
}

namespace CI.Common.GeometricalItems.Concrete
{
}

namespace CI.Common.Geometry
{
}

namespace CI.Common.Geometry2D
{
}

namespace CI.Common.GiCL2DExtensions
{
}

namespace CI.Common.Globalization
{
}

namespace CI.Common.IO
{
}

namespace CI.Common.Identification
{
}

namespace CI.Common.InternalForceCommon
{
}

namespace CI.Common.MPRL
{
}

namespace CI.Common.MainApp.Global
{
}

namespace CI.Common.Managers
{
}

namespace CI.Common.MaterialData
{
}

namespace CI.Common.Math
{
}

namespace CI.Common.Messages
{
}

namespace CI.Common.Metres
{
}

namespace CI.Common.Misc
{
}

namespace CI.Common.Model
{
}

namespace CI.Common.ModelRender
{
}

namespace CI.Common.Mpa
{
}

namespace CI.Common.Notifications
{
}

namespace CI.Common.NugetVersion
{
}

namespace CI.Common.ObjectModel
{
}

namespace CI.Common.Output
{
}

namespace CI.Common.Prestress
{
}

namespace CI.Common.Protocol
{
}

namespace CI.Common.Reflection
{
}

namespace CI.Common.Reporters
{
}

namespace CI.Common.Reports
{
}

namespace CI.Common.ResultHelpers
{
}

namespace CI.Common.ResultsEC2
{
}

namespace CI.Common.Services.Decomposition
{
}

namespace CI.Common.Services.Geometry
{
}

namespace CI.Common.Services.PostStressingTDLimiter.Interface
{
}

namespace CI.Common.Services.Steel
{
}

namespace CI.Common.Settings.DataProvider
{
}

namespace CI.Common.Standards
{
}

namespace CI.Common.StructModel
{
}

namespace CI.Common.Structure
{
}

namespace CI.Common.TypeValidation
{
}

namespace CI.Common.TypesPresentControler
{
}

namespace CI.Common.UI
{
}

namespace CI.Common.UnitConverters.Collection
{
}

namespace CI.Common.UnitConverters.Common
{
}

namespace CI.Common.UnitConverters.Shared
{
}

namespace CI.Common.UnitConverters.StressStrain
{
}

namespace CI.Common.UnitConverters.UnitTemplates
{
}

namespace CI.Common.UnitEnums
{
}

namespace CI.Common.UntEdt.Edits
{
}

namespace CI.Common.UserControls
{
}

namespace CI.Common.Utils
{
}

namespace CI.Common.VectorExtensions
{
}

namespace CI.Common.UnitConverters.OptionalBehaviours
{
}
