/*
 * Holds a fixed table of Guid identifiers, one public static field per named kind, and two
 * predicates that test an incoming id against subsets of that table. Each field is built from a
 * string literal by the Guid constructor when the type is first initialized. The predicates
 * compare by Guid value, so an id parsed from any source matches the field with the same digits.
 * IsGeneralCss checks the three General entries and IsSimpleCss checks a hand-written list of
 * shape entries; any id outside a list yields false. The fields are not readonly, so both
 * predicates see whatever values the fields hold at call time.
 */
using System;

namespace SyneLin.WsLibCssService.Lib
{
	/// <summary>
	/// Being static, the class has no instances and no state besides its fields; C# runs the field
	/// initializers once, in declaration order, before the first use of any member.
	/// </summary>
	public static class CssItem_GUID
	{
		/// <summary>
		/// The Guid constructor accepts these forms with or without braces and in any letter case,
		/// so the braced strings here and the upper-case one for DoubleUOpen parse to ordinary
		/// values that equal the same digits written any other way.
		/// </summary>
		public static Guid GeneralMixed = new Guid("{45190e7b-900e-11dd-bc36-9f6456d89593}");
		public static Guid GeneralConcrete = new Guid("{45190e7a-900e-11dd-bc36-9f6456d89593}");
		public static Guid GeneralSteel = new Guid("{ff11abdb-af2b-11dd-81c8-a7f0895a2379}");
		public static Guid RegionShape = new Guid("{44d74758-900e-11dd-bc36-9f6456d89593}");
		public static Guid ThinWalledShape = new Guid("{32ccf60b-2fa4-4eab-8e58-17f818d13c9a}");
		public static Guid SimpleRolled = new Guid("ac489bf5-de7d-4239-8b2e-ac2active8f8499");
		/// <summary>
		/// RolledTI is in the IsSimpleCss list, but RolledIPar, RolledUPar and RolledLPar are not,
		/// so IsSimpleCss returns false for those three.
		/// </summary>
		public static Guid RolledTI = new Guid("2793708d-c0a9-4764-9ccc-5e416e52e16b");
		public static Guid RolledIPar = new Guid("0a9e485e-9a1e-427f-a736-276c401408cc");
		public static Guid RolledUPar = new Guid("2bde6c27-60e6-4b66-8a19-320e4f0d8ecd");
		public static Guid RolledLPar = new Guid("70b597d3-0cdf-402b-83d1-7b22275d8d52");
		public static Guid TimberRectangle = new Guid("be24e5d0-2b9a-11e3-8224-0800200c9a66");
		public static Guid Rectangle = new Guid("832a08b5-c0f4-4b6b-bdbd-788998111d87");
		public static Guid Circle = new Guid("d7955ec7-2096-45e3-98c7-c74f6f8e5b6a");
		public static Guid IShape = new Guid("7b9fdf0d-cd3d-44a8-a43b-0261b0428c1a");
		public static Guid TShape = new Guid("4c607c76-c27c-4213-9417-380db76d9ee4");
		public static Guid TShape1 = new Guid("e520ce8f-ec50-4a76-a399-e27b8d063bf1");
		public static Guid TShape2 = new Guid("bf50ce8f-ec50-4a76-a399-e27b8d06tb71");
		public static Guid TShapeRev = new Guid("d32fbe45-aa52-4973-9445-79606cbcadad");
		/// <summary>
		/// Several neighbouring ids share most of their digits, such as LShape and LShapeRev, which
		/// differ only in the first character; Guid equality compares all 128 bits, so such near
		/// twins never match each other in the predicates.
		/// </summary>
		public static Guid LShape = new Guid("15947de3-5c7d-48a8-9a20-e9d6f4cd0b52");
		public static Guid LShapeRev = new Guid("35947de3-5c7d-48a8-9a20-e9d6f4cd0b52");
		public static Guid SShape = new Guid("d32fbe45-aa5e-4144-9445-796066666666");
		public static Guid ZShape = new Guid("2b4e452c-eb35-46be-97e8-04fa62ddfa32");
		public static Guid UShape = new Guid("8db83cf1-e123-461b-ac8e-cdef5c36c7db");
		public static Guid ROShape = new Guid("bf0d1da6-9d4f-470b-9f27-170779b1059f");
		public static Guid OShape = new Guid("97a6b867-5ba5-4108-9df9-3f16470ea06c");
		public static Guid SteelTubeShape = new Guid("de82c82b-4a1c-4d1c-8222-50ab74d92c8b");
		public static Guid OVALShape = new Guid("3b2688f9-32ac-4a5e-9d67-a71c00bd2f19");
		public static Guid StripShape = new Guid("428ea660-d9ad-4586-803b-4ab101d9df8b");
		public static Guid SteelCircle = new Guid("6c777097-d5df-4025-afb3-4c7d52516181");
		public static Guid AnnulusSectorShape = new Guid("32fcaa1e-ddce-46c2-9978-11dca3f6049d");
		/// <summary>
		/// Every BeamShape entry from here through BeamShapeTwh is in the IsSimpleCss list; of the
		/// BeamShape entries declared further down, only BeamShapeBox is.
		/// </summary>
		public static Guid BeamShapeIgen = new Guid("ecb7947d-34e0-4991-96f9-838960d58379");
		public static Guid BeamShapeTChamf1 = new Guid("22b7947d-34e0-4991-96f9-838960d58379");
		public static Guid BeamShapeTChamf2 = new Guid("33b7947d-34e0-4991-96f9-838960d58379");
		public static Guid BeamShapeTrapezoid = new Guid("5b1336de-6d8a-4fa9-9503-b58882168da5");
		public static Guid BeamShapeTrev1 = new Guid("558ad20d-2c0d-43fc-985d-28979fcbf2a0");
		public static Guid BeamShapeTrev2 = new Guid("558ad99d-2c0d-43fc-985d-28979fcbf2a0");
		public static Guid BeamShapeTT = new Guid("3e2bf690-4f81-4e95-aeba-11c9f2717930");
		public static Guid BeamShapeTT1 = new Guid("3e2bf690-4f81-4555-aeba-11c9f2717930");
		public static Guid BeamShapeTtfh = new Guid("05ff2742-22b6-4df6-8780-7ab9436dc4b8");
		public static Guid BeamShapeTwh = new Guid("67f87e85-d5c4-487e-bbe4-0070258651f5");
		/// <summary>
		/// Both RectOnTrapezoidSheet ids count as simple; they differ only in their first hex digit
		/// and are tested separately.
		/// </summary>
		public static Guid RectOnTrapezoidSheet = new Guid("4abc592b-e009-45ed-9c01-98f4641fba1e");
		public static Guid RectOnTrapezoidSheetNeg = new Guid("7abc592b-e009-45ed-9c01-98f4641fba1e");
		/// <summary>
		/// From DoubleUOpen to the end of the table, BeamShapeBox is the only id that either
		/// predicate tests, so both return false for the rest; for example IsSimpleCss(Box2I) walks
		/// the whole list without a match.
		/// </summary>
		public static Guid DoubleUOpen = new Guid("B52F55AC-3588-46AE-87F0-866E23E7CB26");
		public static Guid DoubleUClosed = new Guid("e20730ae-ed65-4071-aa19-8ccfc8739959");
		public static Guid DoubleLTee = new Guid("38200562-e85c-4ca9-9dc3-17ae2a8a5612");
		public static Guid DoubleLUpright = new Guid("6c715774-d93b-4a8c-b2ea-235b8647e88b");
		public static Guid DoubleI = new Guid("9400ca40-62ca-4f5c-87b9-64cab2ffe64d");
		public static Guid BoxFl = new Guid("16af88ef-30dd-487c-bd9f-66d3445c626e");
		public static Guid BoxWeb = new Guid("2ff156c8-589e-4462-8762-6add32f2921f");
		public static Guid Box2I = new Guid("78dbece8-94e6-4f4b-a3c9-03ec5caf6930");
		public static Guid Box2U = new Guid("12e01c59-7e11-4ae9-85b8-31b33c53c5a6");
		public static Guid Box2L = new Guid("c6e13b56-679e-4d97-ae55-e6a835ce7950");
		public static Guid Box4L = new Guid("a78716fb-b87b-4a00-a2e5-da52a52ec728");
		public static Guid BoxDelta = new Guid("e3c25a64-2aef-4e0d-a31c-81249a9fd48c");
		public static Guid BoxTriangle = new Guid("e4e95a6a-9c76-449e-b4e9-2020506b07dc");
		public static Guid IWide = new Guid("6620b339-c7c5-4e84-9ff4-a6c23f3f85b1");
		public static Guid INarrow = new Guid("74b178c6-fe3d-4f3b-9d36-1c8b809fcdd3");
		public static Guid TWide = new Guid("7aabf8c7-8ec3-4a08-ab19-126b7edf0753");
		public static Guid ColdFormedC = new Guid("16e035a7-89b9-4190-8d18-b5c41d89e6f5");
		public static Guid ColdFormedCPlus = new Guid("609f0067-3f96-44ab-b053-e2ecaf9feee6");
		public static Guid ColdFormedL = new Guid("180a92e4-5b1a-44a4-8d7b-d54f3bc59b60");
		public static Guid CFOmega = new Guid("519b0e6b-f2f9-4546-9295-c5ad68bae69c");
		public static Guid CFRegPolygon = new Guid("c497c54a-e88c-4d06-9a62-ed5ade81bff5");
		public static Guid CFSigma = new Guid("03961ada-dc3b-4422-a246-98b37abb599c");
		public static Guid ColdFormedU = new Guid("1c581b01-6b41-480f-a88e-265c0d570902");
		public static Guid ColdFormedZ = new Guid("870cc079-9c02-4100-b5e7-0552d5030bfc");
		public static Guid ColdFormedZed = new Guid("6dc10bac-d163-47ea-af0a-c3cf16532b37");
		public static Guid ColdFormedRhs = new Guid("8b879e2f-105b-4ccc-8c5f-8fae6b1eabc8");
		public static Guid ColdFormedDoubleC = new Guid("38307df5-355b-48a8-9292-6a787f076326");
		public static Guid ColdFormedDoubleCPo = new Guid("275a58a9-89cd-4f3e-921e-2c62f4eac343");
		public static Guid CFLgen = new Guid("e4b87f2e-409a-4b13-9a2c-f5251b49cfd9");
		public static Guid CFGeneralShape = new Guid("b1f48e4b-c6fe-41db-8a15-172aa3f8c7eb");
		public static Guid BeamShapeIHaunchChamfer = new Guid("741a3497-d50d-499b-9859-decb3ccde10a");
		public static Guid BeamShapeIHaunchChamferAssym = new Guid("1bac1bf6-d665-4e40-aa31-78d662cd411f");
		public static Guid BeamShapeRevU = new Guid("861067bb-9563-4e32-a0c1-0461bb410e43");
		public static Guid BeamShapeBox = new Guid("73bfa921-a41f-4d82-8da3-098971cb3906");
		/// <summary>
		/// BeamShapeBox1 differs from BeamShapeBox only in its third group, and only BeamShapeBox
		/// is in the simple list.
		/// </summary>
		public static Guid BeamShapeBox1 = new Guid("73bfa921-a41f-4555-8da3-098971cb3906");
		public static Guid BeamShapeTrevChamferHaunchS = new Guid("ed9bf6ef-ded8-43d9-b9c0-14806dad6148");
		public static Guid BeamShapeTrevChamferHaunchD = new Guid("bf9bf6ef-ded8-43d9-b9c0-14806dad6148");
		public static Guid BeamShapeIrevDegen = new Guid("38240a91-f233-4d5b-a11e-0f8e516ccc93");
		public static Guid BeamShapeIrevDegenAdd = new Guid("09ce5f08-0782-466b-acfc-1cf2c59369e5");
		public static Guid BeamShapeTrevDegen = new Guid("647c5c04-0643-451d-91e1-82bb567a4e62");
		public static Guid BeamShapeTrevDegenAdd = new Guid("84d6f8c7-c143-4009-ad72-1879c9ff164c");
		public static Guid BeamShapeZDegen = new Guid("f04aa0b2-c7ee-408f-822d-a9c534fa0b70");
		public static Guid BeamShapeIZDegen = new Guid("97a20be0-25a6-4ab5-a918-752c16f96673");
		public static Guid BeamShapeLDegen = new Guid("0ea7f4cb-b436-438e-9ea8-f4ca68906da5");
		public static Guid CompositeBeamBox = new Guid("71b2480f-4628-4586-bdd1-3bf0937164d3");
		public static Guid CompositeBeamBox1 = new Guid("71b2480f-4628-4555-bdd1-3bf0937164d3");
		public static Guid CompositeBeamIgenT = new Guid("98732b25-ff10-4187-b2e0-39dfffeb1bb5");
		public static Guid CompositeBeamPlate = new Guid("ef78d750-eacf-430a-80f8-1f913fefc4c8");
		public static Guid CompositeBeamShapeChamf = new Guid("49543945-5ace-4970-bfe3-36cbae5b9e2a");
		public static Guid CompositeBeamShapeChamfAssym = new Guid("4d6b1621-401a-4a59-b198-881c505e2c02");
		public static Guid CompositeBeamShapeIgen = new Guid("b75ea7cd-c0e6-4ed3-b8bd-9275e0e40367");
		public static Guid CompositeBeamShapeIT = new Guid("4da8c53e-3143-4039-8767-8b03ed6dc718");
		public static Guid CompositeBeamShapeITAssym = new Guid("fac849b7-63df-43fa-9a6e-0e70b5f19e9d");
		public static Guid CompositeBeamTrapezoid = new Guid("8283dd29-1cc6-4258-952c-cbe68e647cd7");
		public static Guid CompositeBeamTresT = new Guid("18f8b745-da22-4354-987d-f93b6cf08ab0");
		public static Guid CompositeBeamTrev = new Guid("a3749496-377f-4a40-a7da-000cce24bf12");
		public static Guid CompositeBeamTrevResI = new Guid("a0c64d16-26b9-4fb1-a1d5-2a7447cd02ae");
		/// <summary>
		/// The ids ending in 1 here and at CompositeBeamBox1 and CompositeBeamRResT1 repeat their
		/// base id with the third group changed, so each is a separate value for equality.
		/// </summary>
		public static Guid CompositeBeamTrevResI1 = new Guid("a0c64d16-26b9-4555-a1d5-2a7447cd02ae");
		public static Guid CompositeBeamTrevT = new Guid("ddf8b3dc-cd15-4c6c-b597-95b958fbdac0");
		public static Guid CompositeBeamShapeTT = new Guid("b4fff517-aa84-4439-9094-70b0c0a37d00");
		public static Guid CompositeBeamRT = new Guid("457cd2ca-dab0-4f6b-a38b-48ab9a262ad9");
		public static Guid CompositeBeamLLeft = new Guid("3c182afd-4282-49af-91a2-fafe0410e0ce");
		public static Guid CompositeBeamRResT = new Guid("166d07cb-52ff-477d-9c38-c669e01bbffa");
		public static Guid CompositeBeamRResT1 = new Guid("166d07cb-52ff-4555-9c38-c669e01bbffa");
		public static Guid CompositeBeamTLeft = new Guid("2493bc9f-f1be-475e-a1af-9fed011b7006");
		public static Guid CompositeBeamTrevResR1 = new Guid("3cf173a7-100e-4d62-bfbd-5ef89496e981");
		public static Guid CompositeBeamTrevResR = new Guid("3cf173a7-100e-4d52-bfbd-5ef86696e981");

		/// <summary>
		/// Returns true only when id equals GeneralMixed, GeneralConcrete or GeneralSteel; the ||
		/// chain stops at the first match, so GeneralConcrete is decided after two comparisons,
		/// while an unmatched id costs three.
		/// </summary>
		public static bool IsGeneralCss(Guid id)
		{
			// The negation sends every non-matching id, including any shape id such as Rectangle,
			// to the false branch; a match skips it and reaches the return of true.
			if (!(id == GeneralMixed || id == GeneralConcrete || id == GeneralSteel))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true when id equals one of the listed shape fields and false otherwise; the
		/// General ids, the RolledIPar, RolledUPar and RolledLPar ids and most entries from
		/// DoubleUOpen onward fall outside the list.
		/// </summary>
		public static bool IsSimpleCss(Guid id)
		{
			// Comparisons run left to right and stop at the first hit, so SimpleRolled is found
			// after one test, while an unlisted id such as GeneralMixed is checked against all 35
			// entries before false is returned. A newly declared field stays outside this test
			// until it is added to the chain.
			if (!(id == SimpleRolled || id == TimberRectangle || id == Rectangle || id == Circle || id == IShape || id == TShape || id == TShape1 || id == TShape2 || id == TShapeRev || id == LShape || id == LShapeRev || id == SShape || id == ZShape || id == UShape || id == ROShape || id == OShape || id == SteelTubeShape || id == OVALShape || id == StripShape || id == SteelCircle || id == AnnulusSectorShape || id == BeamShapeIgen || id == BeamShapeTChamf1 || id == BeamShapeTChamf2 || id == BeamShapeTrapezoid || id == BeamShapeTrev1 || id == BeamShapeTrev2 || id == BeamShapeTT || id == BeamShapeTT1 || id == BeamShapeTtfh || id == BeamShapeTwh || id == RolledTI || id == BeamShapeBox || id == RectOnTrapezoidSheet || id == RectOnTrapezoidSheetNeg))
			{
				// Reached when none of the 35 comparisons matched; the predicate has no other path
				// to false.
				return false;
			}
			return true;
		}
	}
}
