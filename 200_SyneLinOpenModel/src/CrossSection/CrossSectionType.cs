using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.CrossSection
{

	public enum CrossSectionType
	{
		UniqueName,
		Rect,
		CHSt,
		Iarc,
		Uarc,
		Larc,
		RHS,
		Tarc,
		Shape2L,
		Trapezoid,
		FromUniqueName,
		RolledI,
		RolledAngle,
		RolledT,
		RolledU,
		RolledCHS,
		RolledRHS,
		RolledDoubleUc,
		ISection,
		UProfile,
		ISymm,
		IUnSymm,
		O,
		ShapeL,
		ShapeU,
		ShapeS,
		ShapeOHollow,
		ShapeTrev2,
		TRev,
		TShapeSymmetric,
		TShapeUnsymmetricSameFlanges,
		ColdFormed,
		SHI,
		BTI,
		SPR,
		T2D,
		SLAB,
		T_REV_SYMM,
		I_CHAMFER_PLATE,
		I_CHAMFER_PLATE_2,
		COMPOSITE_BEAM_SECTION,
		CrossSectionBoxFl,
		CrossSectionTee,
		CrossSectionUC,
		CrossSectionWeldedI,
		CrossSectionWeldedIAsym,
		CrossSectionWeldedT,
		CrossSectionUniformLeg,
		Rectangle2DHollowType,
		BeamShapeBox,
		BeamShapeBox1,
		BeamShapeIHaunchChamfer,
		BeamShapeIrevDegen,
		BeamShapeIrevDegenAdd,
		BeamShapeIZDegen,
		BeamShapeLDegen,
		BeamShapeZDegen,
		BeamShapeTrevDegen,
		BeamShapeTrevDegenAdd,
		BeamShapeTrevChamferHaunchD,
		BeamShapeTrevChamferHaunchS,
		BeamShapeIChaAssCSSType,
		BeamShapeRevUCSSType,
		CompositeBeamBox,
		CompositeBeamBox1,
		CompositeBeamIgenT,
		CompositeBeamTresT,
		CompositeBeamPlate,
		CompositeBeamRT,
		CompositeBeamTrapezoid,
		CompositeBeamIHaunchChamfer,
		CompositeBeamShapeIgen,
		CompositeBeamShapeChamfAssym,
		CompositeBeamShapeITAssym
	}
}
