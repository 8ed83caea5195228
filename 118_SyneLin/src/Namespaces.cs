// Namespaces that 118's files import (using lines) but from which they use no type that the tree
// holds. Declaring them lets those files compile as they are written; a type that a file does use
// from them shows in gaps.py under its own name. Not declared: SyneLin.DRDesignCalculator.Math (it
// would hide System.Math from the calculator's code), SyneLin.DRDesignCalculator.Utilities (the files
// call a Utilities class), SyneLin.DRDesign.Geometry (162 calls a Geometry class in SyneLin.DRDesign)
// and the root namespaces that no part declares.
namespace Analysis.Stress.Results
{
}

namespace CI.CrossSection.Steel
{
}

namespace CI.Reader
{
}

namespace CI.Shared
{
}

namespace CI.Spreadsheets.Deprecated.Format
{
}

namespace CI.TriangleProxyDll
{
}

namespace SyneLin.DRDesign.Loads
{
}

namespace SyneLin.DRDesign.Result
{
}

namespace SyneLin.DRDesign.SyneLinResults
{
}

namespace SyneLin.DRDesign.need
{
}

namespace SyneLin.DRDesignCalculator.Additional
{
}

namespace SyneLin.DRDesignCalculator.Check.StandardToDesign
{
}

namespace SyneLin.DRDesignCalculator.Common.GeometryUtils
{
}

namespace SyneLin.DRDesignCalculator.DesignSoftware
{
}

namespace SyneLin.DRDesignCalculator.ErrorLogging
{
}

namespace SyneLin.DRDesignCalculator.Execution
{
}

namespace SyneLin.DRDesignCalculator.FemCalculation
{
}

namespace SyneLin.DRDesignCalculator.Formula
{
}

namespace SyneLin.DRDesignCalculator.Geometry
{
}

namespace SyneLin.DRDesignCalculator.Loads
{
}

namespace SyneLin.DRDesignCalculator.Managers
{
}

namespace SyneLin.DRDesignCalculator.Mesher
{
}

namespace SyneLin.DRDesignCalculator.Models
{
}

namespace SyneLin.DRDesignCalculator.Result.Reader
{
}

namespace SyneLin.DRDesignCalculator.SectionDesign
{
}

namespace SyneLin.DRDesignCalculator.Stage
{
}

namespace SyneLin.DRDesignCalculator.TopologyOptimization
{
}

namespace SyneLin.DRDesignCalculator.Utility
{
}
