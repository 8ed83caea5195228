// Namespaces of the data model family that the parts import (using lines) but from which they
// use no type. Declaring them lets those files compile as they are written.
namespace CI.DataModel.AnalysisDataModel
{
}

namespace CI.DataModel.App
{
}

namespace CI.DataModel.ApplicationSetting.ValueTypes
{
}

namespace CI.DataModel.CmdInterface
{
}

namespace CI.DataModel.Common.Interfaces
{
}

namespace CI.DataModel.ComputeProject
{
}

namespace CI.DataModel.Concrete
{
}

namespace CI.DataModel.CrossSection
{
}

namespace CI.DataModel.CrossSections.PortalFrame
{
}

namespace CI.DataModel.Decorator
{
}

namespace CI.DataModel.Edit
{
}

namespace CI.DataModel.ExtensionData
{
}

namespace CI.DataModel.FEM
{
}

namespace CI.DataModel.FieldFormater
{
}

namespace CI.DataModel.FragmentTracking
{
}

namespace CI.DataModel.Generated.Design.StructModel
{
}

namespace CI.DataModel.GeometricModel
{
}

namespace CI.DataModel.GridData
{
}

namespace CI.DataModel.GuiCommandService
{
}

namespace CI.DataModel.HandlingType
{
}

namespace CI.DataModel.Identificator
{
}

namespace CI.DataModel.Json
{
}

namespace CI.DataModel.LTB
{
}

namespace CI.DataModel.Load
{
}

namespace CI.DataModel.Logic
{
}

namespace CI.DataModel.MaterialDB.CrosssectionDB
{
}

namespace CI.DataModel.Materials
{
}

namespace CI.DataModel.Math2D
{
}

namespace CI.DataModel.Math3D
{
}

namespace CI.DataModel.Misc
{
}

namespace CI.DataModel.Model.Fields
{
}

namespace CI.DataModel.ModelDataUpdate
{
}

namespace CI.DataModel.ModelLibrary
{
}

namespace CI.DataModel.ParametersClasses
{
}

namespace CI.DataModel.Permission
{
}

namespace CI.DataModel.Presenter
{
}

namespace CI.DataModel.Query
{
}

namespace CI.DataModel.ReinforcedSection
{
}

namespace CI.DataModel.Report
{
}

namespace CI.DataModel.ResultsData.ConnectionPresenter
{
}

namespace CI.DataModel.ResultsStorage
{
}

namespace CI.DataModel.Scene
{
}

namespace CI.DataModel.SectionLib
{
}

namespace CI.DataModel.Sections
{
}

namespace CI.DataModel.Settings
{
}

namespace CI.DataModel.StcResultService
{
}

namespace CI.DataModel.Structure.StoredCrossSections
{
}

namespace CI.DataModel.Support
{
}

namespace CI.DataModel.Tables.Features
{
}

namespace CI.DataModel.Templates
{
}

namespace CI.DataModel.Transactions
{
}

namespace CI.DataModel.TypeTable
{
}

namespace CI.DataModel.Types.ModelInputData
{
}

namespace CI.DataModel.Useful
{
}

namespace CI.DataModel.Utils
{
}

namespace CI.DataModel.Validation
{
}

namespace CI.DataModel.WSPresMng
{
}

namespace CI.DataModel2D
{
}

namespace CI.DataModelResults
{
}

namespace CI.DataModelTools.Structure
{
}
