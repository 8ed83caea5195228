// Namespaces of the structural model that the analysis model creators and result readers import (using
// lines) but from which they use no type. Declaring them lets those files compile as they are written.
namespace GALVENO.StructModel.ActionEffectAnalysis
{
}

namespace GALVENO.StructModel.BaseLine
{
}

namespace GALVENO.StructModel.Builders
{
}

namespace GALVENO.StructModel.Common.ExtensionMethods
{
}

namespace GALVENO.StructModel.ConstraintSupport
{
}

namespace GALVENO.StructModel.CrossSections
{
}

namespace GALVENO.StructModel.CrossSections.FoldedPlate
{
}

namespace GALVENO.StructModel.Helpers
{
}

namespace GALVENO.StructModel.Innovations
{
}

namespace GALVENO.StructModel.Innovations.Metadata
{
}

namespace GALVENO.StructModel.Members
{
}

namespace GALVENO.StructModel.PlaneCrossSection
{
}

namespace GALVENO.StructModel.Products
{
}

namespace GALVENO.StructModel.Products.StructuralElement
{
}

namespace GALVENO.StructModel.Products.StructuralElement.Beam
{
}

namespace GALVENO.StructModel.Products.StructuralElement.CrossSection
{
}

namespace GALVENO.StructModel.Products.StructuralElement.CrossSection.Plates
{
}

namespace GALVENO.StructModel.Section
{
}

namespace GALVENO.StructModel.Sections
{
}

namespace GALVENO.StructModel.Sections.Parametric
{
}

namespace GALVENO.StructModel.Sections.Steel
{
}

namespace GALVENO.StructModel.Sections.Catalogues
{
}

namespace GALVENO.StructModel.Services.CrossSection
{
}

namespace GALVENO.StructModel.Services.Materials
{
}

namespace GALVENO.StructModel.Services.MemberPrimitive
{
}

namespace GALVENO.StructModel.SoilStructureInteraction
{
}

namespace GALVENO.StructModel.Stresses
{
}
