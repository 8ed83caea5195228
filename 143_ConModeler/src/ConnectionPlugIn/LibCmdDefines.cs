/*
 * Defines fixed lookup tables that pair enumeration values from the imported namespaces, GALVENO's
 * structure model among them, with caption strings. Most captions come from the
 * ConModeler.Properties resources, some from SyneLin.Connections.Properties.Resources, and a few
 * are string literals. Every table is a public static readonly field of one static class with no
 * methods, filled by its initializer before the first use of any field. Most tables are EnumRec<T>
 * arrays; all but one of the RequiredPartTypeDescritionArray tables repeat the pairs of an EnumRec
 * array as a separate object. Using aliases pin AnchorType and BoltShearType to
 * SyneLin.Connections.Data, and an alias wins over same-named types from the imported namespaces.
 */
using SyneLin.WsLib;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;


using ConModeler.Properties;
using GALVENO.StructModel.Structure;
using CI.SC.ConnectionData;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel;
using AnchorType = SyneLin.Connections.Data.AnchorType;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Holds only static readonly fields and no methods. The field initializers run in textual
    /// order, but none of them reads another field, so moving a field within the class changes
    /// nothing. Each caption is fetched from its resource property once, during that
    /// initialization, and stored; the tables never re-read it. readonly fixes each field's
    /// reference only: the object it points to is one instance shared by every reader, so writing
    /// into an element changes it for all of them.
    /// </summary>
    public static class LibCmdDefines
    {
        /// <summary>
        /// The Contact caption also labels Fastener.Contact in FastenerTypeBoltAnchorContactDefine,
        /// and WeldCaption also labels PlateAdjustmentType.Weld in PlateAdjustmentTypeList, so
        /// changing either resource string relabels both lists.
        /// </summary>
        public static readonly EnumRec<WeldOrContact>[] WeldOrContactDefine = new EnumRec<WeldOrContact>[]{
            new EnumRec<WeldOrContact>(WeldOrContact.Weld, Resources.WeldCaption),
            new EnumRec<WeldOrContact>(WeldOrContact.Contact, Resources.Contact),
    };
        /// <summary>
        /// These captions come from SyneLin.Connections.Properties.Resources, not from the
        /// ConModeler resources used by most lists here. Renaming a key means changing that other
        /// resource set.
        /// </summary>
        public static readonly EnumRec<ShearForceTransferMethods>[] ShearForceTransferMethodsDefine = new EnumRec<ShearForceTransferMethods>[]{
            new EnumRec<ShearForceTransferMethods>(ShearForceTransferMethods.Friction, SyneLin.Connections.Properties.Resources.Friction),
            new EnumRec<ShearForceTransferMethods>(ShearForceTransferMethods.ShearIron, SyneLin.Connections.Properties.Resources.ShearIron),
            new EnumRec<ShearForceTransferMethods>(ShearForceTransferMethods.Anchors, SyneLin.Connections.Properties.Resources.Anchors)
        };
        /// <summary>
        /// Five plate-size methods in a fixed order: ToProfile, ToProfileSym, Rectangle,
        /// RectangleSym, Circle. PlateSizeTopOfSteelDefDefine repeats these at the same indexes 0
        /// to 4 and appends TopOfSteel at index 5, so a position picked in one list names the same
        /// method in the other as long as both keep this order.
        /// </summary>
        public static readonly EnumRec<PlateSizeMethodTypes>[] PlateSizeDefDefine = new EnumRec<PlateSizeMethodTypes>[]{
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfile, Resources.PlateSizeDef_ToProfile),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfileSym, Resources.PlateSizeDef_ToProfileSym),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.Rectangle, Resources.PlateSizeDef_Rectangle),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.RectangleSym, Resources.PlateSizeDef_RectangleSym),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.Circle, Resources.Circle),
    };
        /// <summary>
        /// Superset of PlateSizeDefDefine whose one extra entry, TopOfSteel, sits last; inserting
        /// it anywhere else would shift the indexes that the two lists now share.
        /// </summary>
        public static readonly EnumRec<PlateSizeMethodTypes>[] PlateSizeTopOfSteelDefDefine = new EnumRec<PlateSizeMethodTypes>[]{
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfile, Resources.PlateSizeDef_ToProfile),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfileSym, Resources.PlateSizeDef_ToProfileSym),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.Rectangle, Resources.PlateSizeDef_Rectangle),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.RectangleSym, Resources.PlateSizeDef_RectangleSym),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.Circle, Resources.Circle),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.TopOfSteel, Resources.TopOfSteel),
    };
        /// <summary>
        /// Identical comes first, which moves ToProfile from index 0 (as in PlateSizeDefDefine) to
        /// index 1 here, and Circle is left out, so the list has five entries ending with
        /// RectangleSym. Only lookups by position are affected by that shift, not lookups by value.
        /// </summary>
        public static readonly EnumRec<PlateSizeMethodTypes>[] PlateSizeIdenticalNoCircleDefine = new EnumRec<PlateSizeMethodTypes>[]{
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.Identical, Resources.PlateSizeDef_Identical),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfile, Resources.PlateSizeDef_ToProfile),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfileSym, Resources.PlateSizeDef_ToProfileSym),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.Rectangle, Resources.PlateSizeDef_Rectangle),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.RectangleSym, Resources.PlateSizeDef_RectangleSym),
    };
        /// <summary>
        /// Only the two profile-following methods, in the same order as the first two entries of
        /// PlateSizeDefDefine, so indexes 0 and 1 name the same method in both lists.
        /// </summary>
        public static readonly EnumRec<PlateSizeMethodTypes>[] PlateSizeToProfileDefDefine = new EnumRec<PlateSizeMethodTypes>[]{
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfile, Resources.PlateSizeDef_ToProfile),
            new EnumRec<PlateSizeMethodTypes>(PlateSizeMethodTypes.ToProfileSym, Resources.PlateSizeDef_ToProfileSym),
    };


        /// <summary>
        /// These captions also come from SyneLin.Connections.Properties.Resources.
        /// </summary>
        public static readonly EnumRec<ItemOrientation>[] BasePlateOrientDefine = new EnumRec<ItemOrientation>[]{
            new EnumRec<ItemOrientation>(ItemOrientation.Perp, SyneLin.Connections.Properties.Resources.ItemOrientPerp),
            new EnumRec<ItemOrientation>(ItemOrientation.Horizontal, SyneLin.Connections.Properties.Resources.ItemOrientHorizontal),
            new EnumRec<ItemOrientation>(ItemOrientation.Vertical, SyneLin.Connections.Properties.Resources.ItemOrientVertical),
    };

        /// <summary>
        /// Carries the same three value and caption pairs as ConnectionPartNoneBeamPlateDefine, in
        /// the same order, but as a RequiredPartTypeDescritionArray whose Items array is set by an
        /// object initializer. The two are separate objects: editing one leaves the other
        /// unchanged, so they have to be kept in step by hand.
        /// </summary>
        public static readonly RequiredPartTypeDescritionArray ConnectionPartNoneBeamPlateLst = new RequiredPartTypeDescritionArray()
        {
            Items = new RequiredPartTypeDescrition[] {
                    new RequiredPartTypeDescrition(RequiredPartType.None, Resources.PartType_None),
                    new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                    new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
                }};

        /// <summary>
        /// EnumRec twin of ConnectionPartNoneBeamPlateLst; None at index 0 precedes Beam and Plate,
        /// whereas ConnectionPartBeamPlateDefine starts at Beam.
        /// </summary>
        public static readonly EnumRec<RequiredPartType>[] ConnectionPartNoneBeamPlateDefine = new EnumRec<RequiredPartType>[]{
            new EnumRec<RequiredPartType>(RequiredPartType.None, Resources.PartType_None),
            new EnumRec<RequiredPartType>(RequiredPartType.Beam, Resources.PartType_Beam),
            new EnumRec<RequiredPartType>(RequiredPartType.Plate, Resources.PartType_Plate),
        };

        /// <summary>
        /// Same as ConnectionPartNoneBeamPlateDefine without the None entry, so Beam is index 0
        /// here and index 1 there.
        /// </summary>
        public static readonly EnumRec<RequiredPartType>[] ConnectionPartBeamPlateDefine = new EnumRec<RequiredPartType>[]{
            new EnumRec<RequiredPartType>(RequiredPartType.Beam, Resources.PartType_Beam),
            new EnumRec<RequiredPartType>(RequiredPartType.Plate, Resources.PartType_Plate),
    };
        /// <summary>
        /// RequiredPartTypeDescritionArray copy of the two pairs in ConnectionPartBeamPlateDefine;
        /// like the other Lst fields it holds its own instances and does not follow edits to the
        /// EnumRec array.
        /// </summary>
        public static readonly RequiredPartTypeDescritionArray ConnectionPartBeamPlateLst = new RequiredPartTypeDescritionArray()
        {
            Items = new RequiredPartTypeDescrition[] {
                    new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                    new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
                }};
        /// <summary>
        /// Holds one entry whose stored value is RequiredPartType.Beam while its caption is the
        /// PartType_PlateOfBeam text, so a selection read back from this list yields Beam.
        /// ItemTypeLst pairs that same caption with RequiredPartType.PlateOfBeam instead.
        /// </summary>
        public static readonly RequiredPartTypeDescritionArray BeamPlateLst = new RequiredPartTypeDescritionArray() {
            Items = new RequiredPartTypeDescrition[] {
                    new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_PlateOfBeam),
                }
        };

        /// <summary>
        /// Lists PlateOfBeam, Plate, Beam in that order; ItemTypeLst holds the same three pairs in
        /// the same order, and ItemTypePltBeamPltDefine holds two of them with Plate first.
        /// </summary>
        public static readonly EnumRec<RequiredPartType>[] ItemTypeDefine = new EnumRec<RequiredPartType>[]{
                new EnumRec<RequiredPartType>(RequiredPartType.PlateOfBeam, Resources.PartType_PlateOfBeam),
                new EnumRec<RequiredPartType>(RequiredPartType.Plate, Resources.PartType_Plate),
                new EnumRec<RequiredPartType>(RequiredPartType.Beam, Resources.PartType_Beam),
            };
        /// <summary>
        /// Mirror of ItemTypeDefine as a RequiredPartTypeDescritionArray; entry order and captions
        /// match it one for one.
        /// </summary>
        public static readonly RequiredPartTypeDescritionArray ItemTypeLst = new RequiredPartTypeDescritionArray()
        {
            Items = new RequiredPartTypeDescrition[] {
                    new RequiredPartTypeDescrition(RequiredPartType.PlateOfBeam, Resources.PartType_PlateOfBeam),
                    new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
                    new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                }
        };

        /// <summary>
        /// Beam and Plate as in ConnectionPartBeamPlateDefine, plus WorkPlane at index 2 captioned
        /// by WorkPlaneCaption; ConnectionPartBeamPlatePlaneLst repeats these three pairs.
        /// </summary>
        public static readonly EnumRec<RequiredPartType>[] ConnectionPartBeamPlatePlaneDefine = new EnumRec<RequiredPartType>[]{
            new EnumRec<RequiredPartType>(RequiredPartType.Beam, Resources.PartType_Beam),
            new EnumRec<RequiredPartType>(RequiredPartType.Plate, Resources.PartType_Plate),
            new EnumRec<RequiredPartType>(RequiredPartType.WorkPlane, Resources.WorkPlaneCaption),
    };

        /// <summary>
        /// The End caption here is the same resource used for PositionCode.End in
        /// FrontRearBothEndDefine, though the enum types differ.
        /// </summary>
        public static readonly EnumRec<CutPart>[] CutPartDefine = new EnumRec<CutPart>[]{
            new EnumRec<CutPart>(CutPart.Begin, Resources.BeginCaption),
            new EnumRec<CutPart>(CutPart.End, Resources.End),
    };


        /// <summary>
        /// RequiredPartTypeDescritionArray form of ConnectionPartBeamPlatePlaneDefine, with the
        /// same three pairs in the same order.
        /// </summary>
        public static readonly RequiredPartTypeDescritionArray ConnectionPartBeamPlatePlaneLst = new RequiredPartTypeDescritionArray()
        {
            Items = new RequiredPartTypeDescrition[] {
                    new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                    new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
                    new RequiredPartTypeDescrition(RequiredPartType.WorkPlane, Resources.WorkPlaneCaption),
                }
        };


        /// <summary>
        /// Reverses the order used in ItemTypeDefine: Plate is index 0, PlateOfBeam index 1, and
        /// Beam is absent.
        /// </summary>
        public static readonly EnumRec<RequiredPartType>[] ItemTypePltBeamPltDefine = new EnumRec<RequiredPartType>[]{
            new EnumRec<RequiredPartType>(RequiredPartType.Plate, Resources.PartType_Plate),
            new EnumRec<RequiredPartType>(RequiredPartType.PlateOfBeam, Resources.PartType_PlateOfBeam),
    };

        /// <summary>
        /// Three plate shapes, with Rectangular captioned by the Rectangular resource;
        /// ShapeCodeRectCircleDefine captions the same value with the Rectangle resource, a
        /// different key. WidenerShapeCodeDefine repeats these three at the same indexes and adds
        /// one more.
        /// </summary>
        public static readonly EnumRec<PlateShapeCode>[] PlateShapeCodeDefine = new EnumRec<PlateShapeCode>[]{
            new EnumRec<PlateShapeCode>(PlateShapeCode.Rectangular, Resources.Rectangular),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Triangular, Resources.Triangular),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Chamfer, Resources.Chamfer),
    };
        /// <summary>
        /// Beam, Plate and ConcreteBlock as a RequiredPartTypeDescritionArray;
        /// ConnectionPartBeamPlateConcreteBlockDefine holds the same three pairs as EnumRec
        /// entries.
        /// </summary>
        public static readonly RequiredPartTypeDescritionArray ConnectionPartBeamPlateCBlockLst = new RequiredPartTypeDescritionArray()
        {
            Items = new RequiredPartTypeDescrition[] {
                    new RequiredPartTypeDescrition(RequiredPartType.Beam, Resources.PartType_Beam),
                    new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.PartType_Plate),
                    new RequiredPartTypeDescrition(RequiredPartType.ConcreteBlock, Resources.ConcreteBlock),
                }
        };
        /// <summary>
        /// EnumRec twin of ConnectionPartBeamPlateCBlockLst; ConcreteBlock sits at index 2 after
        /// the Beam and Plate pair shared with ConnectionPartBeamPlateDefine.
        /// </summary>
        public static readonly EnumRec<RequiredPartType>[] ConnectionPartBeamPlateConcreteBlockDefine = new EnumRec<RequiredPartType>[]{
            new EnumRec<RequiredPartType>(RequiredPartType.Beam, Resources.PartType_Beam),
            new EnumRec<RequiredPartType>(RequiredPartType.Plate, Resources.PartType_Plate),
            new EnumRec<RequiredPartType>(RequiredPartType.ConcreteBlock, Resources.ConcreteBlock),
    };
        /// <summary>
        /// The three shapes of PlateShapeCodeDefine at indexes 0 to 2, then TriangularWithFlange at
        /// index 3, the only list here that offers it.
        /// </summary>
        public static readonly EnumRec<PlateShapeCode>[] WidenerShapeCodeDefine = new EnumRec<PlateShapeCode>[]{
            new EnumRec<PlateShapeCode>(PlateShapeCode.Rectangular, Resources.Rectangular),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Triangular, Resources.Triangular),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Chamfer, Resources.Chamfer),
            new EnumRec<PlateShapeCode>(PlateShapeCode.TriangularWithFlange, Resources.TriangularWithFlange),
        };
        /// <summary>
        /// Rectangular and Circular; Rectangular takes the Rectangle caption here, as in
        /// ShapeCodeRectCircleProfileDefine and ShapeCodePlateOpeningDefine, but the Rectangular
        /// caption in PlateShapeCodeDefine and ShapeCodeRectCircPolygonDefine.
        /// </summary>
        public static readonly EnumRec<PlateShapeCode>[] ShapeCodeRectCircleDefine = new EnumRec<PlateShapeCode>[]{
            new EnumRec<PlateShapeCode>(PlateShapeCode.Rectangular, Resources.Rectangle),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Circular, Resources.Circle),
        };
        /// <summary>
        /// Extends ShapeCodeRectCircleDefine with PlateShapeCode.Stub at index 2, whose caption is
        /// the Cleat_Profile resource.
        /// </summary>
        public static readonly EnumRec<PlateShapeCode>[] ShapeCodeRectCircleProfileDefine = new EnumRec<PlateShapeCode>[]{
            new EnumRec<PlateShapeCode>(PlateShapeCode.Rectangular, Resources.Rectangle),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Circular, Resources.Circle),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Stub, Resources.Cleat_Profile),
        };
        /// <summary>
        /// Six opening shapes; the first two match ShapeCodeRectCircleDefine in value, caption and
        /// position, and Ngon, Notch, DogBone and DogBoneArc follow. The Notch caption is the same
        /// resource as PlateAdjustmentType.Notch in PlateAdjustmentTypeList.
        /// </summary>
        public static readonly EnumRec<PlateShapeCode>[] ShapeCodePlateOpeningDefine = new EnumRec<PlateShapeCode>[]{
            new EnumRec<PlateShapeCode>(PlateShapeCode.Rectangular, Resources.Rectangle),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Circular, Resources.Circle),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Ngon, Resources.Ngon),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Notch, Resources.Notch),
            new EnumRec<PlateShapeCode>(PlateShapeCode.DogBone, Resources.DogBone),
            new EnumRec<PlateShapeCode>(PlateShapeCode.DogBoneArc, Resources.DogBoneArc),
        };
        /// <summary>
        /// Rectangular and Circular at indexes 0 and 1 as in ShapeCodeRectCircleDefine, but with
        /// the Rectangular caption key, then Polygon captioned by PolygonCaption.
        /// </summary>
        public static readonly EnumRec<PlateShapeCode>[] ShapeCodeRectCircPolygonDefine = new EnumRec<PlateShapeCode>[]{
            new EnumRec<PlateShapeCode>(PlateShapeCode.Rectangular, Resources.Rectangular),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Circular, Resources.Circle),
            new EnumRec<PlateShapeCode>(PlateShapeCode.Polygon, Resources.PolygonCaption),
        };

        /// <summary>
        /// Two sides only, Left at index 0 and Right at index 1; in LeftRightBothDefine, Both comes
        /// first and shifts them.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] LeftRightDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Left, Resources.SideLeft),
            new EnumRec<PositionCode>(PositionCode.Right, Resources.SideRight) };
        /// <summary>
        /// PositionCode.LeftRight, captioned SideBoth, is index 0 here, pushing Left to 1 and Right
        /// to 2, while in LeftRightBothCenterDefine the same value is index 2. Positions therefore
        /// do not carry over between these lists.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] LeftRightBothDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.SideBoth),
            new EnumRec<PositionCode>(PositionCode.Left, Resources.SideLeft),
            new EnumRec<PositionCode>(PositionCode.Right, Resources.SideRight) };

        /// <summary>
        /// Left, Right, LeftRight captioned as both sides, then Center last at index 3.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] LeftRightBothCenterDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Left, Resources.SideLeft),
            new EnumRec<PositionCode>(PositionCode.Right, Resources.SideRight),
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.SideBoth),
            new EnumRec<PositionCode>(PositionCode.Center, Resources.CenterCaption) };
        /// <summary>
        /// Same as LeftRightBothCenterDefine without the Both entry, so Center moves from index 3
        /// to index 2.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] LeftRightCenterDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Left, Resources.SideLeft),
            new EnumRec<PositionCode>(PositionCode.Right, Resources.SideRight),
            new EnumRec<PositionCode>(PositionCode.Center, Resources.CenterCaption) };
        /// <summary>
        /// Reuses PositionCode values under edge captions: Center takes the MemberXaxis caption,
        /// Left EdgePositive and Right EdgeNegative. MemberXPlusMinusEdgeDefine shows the same
        /// three captions over the PositionRelatedTo values Axis, EdgePlus and EdgeMinus, so the
        /// two lists store different enum types behind identical labels.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] MemberXPlusMinusEdgeCustomDefine = new EnumRec<PositionCode>[] {
            new EnumRec<PositionCode>(PositionCode.Center, Resources.MemberXaxis),
            new EnumRec<PositionCode>(PositionCode.Left, Resources.EdgePositive),
            new EnumRec<PositionCode>(PositionCode.Right, Resources.EdgeNegative)
        };
        /// <summary>
        /// Lower is index 0, then Upper, then Both; PlateSideLowUpBothCentDefine keeps that order
        /// and appends Center at index 3.
        /// </summary>
        public static readonly EnumRec<PlateSideCode>[] PlateSideDefine = new EnumRec<PlateSideCode>[]{
            new EnumRec<PlateSideCode>(PlateSideCode.Lower, Resources.PlateSide_Lower),
            new EnumRec<PlateSideCode>(PlateSideCode.Upper, Resources.PlateSide_Upper),
            new EnumRec<PlateSideCode>(PlateSideCode.Both, Resources.PlateSide_Both)
        };
        /// <summary>
        /// PlateSideDefine plus Center, the only PlateSideCode list here that includes Center.
        /// </summary>
        public static readonly EnumRec<PlateSideCode>[] PlateSideLowUpBothCentDefine = new EnumRec<PlateSideCode>[]{
            new EnumRec<PlateSideCode>(PlateSideCode.Lower, Resources.PlateSide_Lower),
            new EnumRec<PlateSideCode>(PlateSideCode.Upper, Resources.PlateSide_Upper),
            new EnumRec<PlateSideCode>(PlateSideCode.Both, Resources.PlateSide_Both),
            new EnumRec<PlateSideCode>(PlateSideCode.Center, Resources.PlateSide_Center)
        };
        /// <summary>
        /// Literal sign captions instead of resources: Upper is + at index 0 and Lower is - at
        /// index 1, the reverse of PlateSideDefine, where Lower comes first.
        /// </summary>
        public static readonly EnumRec<PlateSideCode>[] PlateSidePlusMininusDefine = new EnumRec<PlateSideCode>[]{
            new EnumRec<PlateSideCode>(PlateSideCode.Upper, "+" ),
            new EnumRec<PlateSideCode>(PlateSideCode.Lower, "-" )
        };
        /// <summary>
        /// Same literal + and - captions as PlateSidePlusMininusDefine, over AddedMemberPartCode:
        /// PlusPart first, MinusPart second.
        /// </summary>
        public static readonly EnumRec<AddedMemberPartCode>[] AddedMemberPartPlusMininusDefine = new EnumRec<AddedMemberPartCode>[]{
            new EnumRec<AddedMemberPartCode>(AddedMemberPartCode.PlusPart, "+" ),
            new EnumRec<AddedMemberPartCode>(AddedMemberPartCode.MinusPart, "-" )
        };

        /// <summary>
        /// Prof_CssProfile, captioned PartType_AllCss, comes first, followed by Prof_Flange,
        /// Prof_BF, Prof_TF and Prof_Web, each with its own PartType caption.
        /// </summary>
        public static readonly EnumRec<ConnectionPartType>[] WidenerAllowedPartsDefine = new EnumRec<ConnectionPartType>[]{
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_CssProfile, Resources.PartType_AllCss),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_Flange, Resources.PartType_Flanges),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_BF, Resources.PartType_BF),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_TF, Resources.PartType_TF),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_Web, Resources.PartType_Webs),
        };

        /// <summary>
        /// Offers only Fillet and DoubleFillet, with Fillet at index 0.
        /// </summary>
        public static readonly EnumRec<WeldTypeCode>[] DefWeldTypeList = new EnumRec<WeldTypeCode>[]{
            new EnumRec<WeldTypeCode>(WeldTypeCode.Fillet, Resources.WeldType_Fillet),
            new EnumRec<WeldTypeCode>(WeldTypeCode.DoubleFillet, Resources.WeldType_DoubleFillet),
        };

        /// <summary>
        /// Continuous, Partial and Intermittent in that order, each captioned by a resource of the
        /// same name.
        /// </summary>
        public static readonly EnumRec<WeldGeometryType>[] DefWeldGeometryType = new EnumRec<WeldGeometryType>[]{
            new EnumRec<WeldGeometryType>(WeldGeometryType.Continuous, Resources.Continuous),
            new EnumRec<WeldGeometryType>(WeldGeometryType.Partial, Resources.Partial),
            new EnumRec<WeldGeometryType>(WeldGeometryType.Intermittent, Resources.Intermittent),
        };

        /// <summary>
        /// EdgeSurface then EdgeEdge, captioned by the WeldPlacement resources.
        /// </summary>
        public static readonly EnumRec<GeneralWeldPlacement>[] DefWeldPlacementList = new EnumRec<GeneralWeldPlacement>[]{
            new EnumRec<GeneralWeldPlacement>(GeneralWeldPlacement.EdgeSurface, Resources.WeldPlacement_EdgeSurf),
            new EnumRec<GeneralWeldPlacement>(GeneralWeldPlacement.EdgeEdge, Resources.WeldPlacement_EdgeEdge),
        };
        /// <summary>
        /// Closer and Farther take Cmd_Cut captions, as do Parallel and Perpendicular in
        /// DefCutOrientationList.
        /// </summary>
        public static readonly EnumRec<DistanceComparison>[] DefDistCloserFartherList = new EnumRec<DistanceComparison>[]{
            new EnumRec<DistanceComparison>(DistanceComparison.Closer, Resources.Cmd_Cut_Closer ),
            new EnumRec<DistanceComparison>(DistanceComparison.Farther, Resources.Cmd_Cut_Farther ),
        };
        public static readonly EnumRec<CutOrientation>[] DefCutOrientationList = new EnumRec<CutOrientation>[]{
            new EnumRec<CutOrientation>(CutOrientation.Parallel, Resources.Cmd_Cut_Parallel ),
            new EnumRec<CutOrientation>(CutOrientation.Perpendicular, Resources.Cmd_Cut_Perpendicular ),
        };

        /// <summary>
        /// ConnectionType.Bolted and Welded; DefCleatConnectionTypeList reuses both captions for
        /// its first two CleatConnectionType values, so the two lists show the same first labels
        /// over different enums.
        /// </summary>
        public static readonly EnumRec<ConnectionType>[] DefConnectionTypeBoltWeld = new EnumRec<ConnectionType>[]{
            new EnumRec<ConnectionType>(ConnectionType.Bolted, Resources.ConnectionType_Bolted),
            new EnumRec<ConnectionType>(ConnectionType.Welded, Resources.ConnectionType_Welded),
        };

        /// <summary>
        /// None is index 0, followed by Full and Partial.
        /// </summary>
        public static readonly EnumRec<EndPlateStiffener>[] DefEndPlateStiffenerList = new EnumRec<EndPlateStiffener>[]{
            new EnumRec<EndPlateStiffener>(EndPlateStiffener.None, Resources.EndPlate_Stiff_TypeNone),
            new EnumRec<EndPlateStiffener>(EndPlateStiffener.Full, Resources.EndPlate_Stiff_TypeFull),
            new EnumRec<EndPlateStiffener>(EndPlateStiffener.Partial, Resources.EndPlate_Stiff_TypePartial),
        };

        /// <summary>
        /// New, Existing, Flange. DefConnectedToNN2xEFList inserts ConnectedToNew2x at index 1, so
        /// there Existing moves from 1 to 2 and Flange from 2 to 3, and
        /// DefConnectedToNewOrExistList keeps only the first two.
        /// </summary>
        public static readonly EnumRec<ConnectedToType>[] DefConnectedToNEFList = new EnumRec<ConnectedToType>[]{
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToNew, Resources.Guss_ConnectedToNewPlate),
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToExisting, Resources.Guss_ConnectedToExistingPlate),
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToFlange, Resources.Guss_ConnectedToFlange)
        };

        /// <summary>
        /// Four entries; the only ConnectedToType list here with ConnectedToNew2x, captioned
        /// Guss_ConnectedToNewPlate2x.
        /// </summary>
        public static readonly EnumRec<ConnectedToType>[] DefConnectedToNN2xEFList = new EnumRec<ConnectedToType>[]{
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToNew, Resources.Guss_ConnectedToNewPlate),
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToNew2x, Resources.Guss_ConnectedToNewPlate2x),
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToExisting, Resources.Guss_ConnectedToExistingPlate),
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToFlange, Resources.Guss_ConnectedToFlange)
        };

        /// <summary>
        /// The first two entries of DefConnectedToNEFList, with the same captions and indexes.
        /// </summary>
        public static readonly EnumRec<ConnectedToType>[] DefConnectedToNewOrExistList = new EnumRec<ConnectedToType>[]{
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToNew, Resources.Guss_ConnectedToNewPlate),
            new EnumRec<ConnectedToType>(ConnectedToType.ConnectedToExisting, Resources.Guss_ConnectedToExistingPlate)
        };

        /// <summary>
        /// Five grid types; FirstShifted2 and SecondShifted2 take the short captions
        /// ConnectorGridType1stShiftedShort and ConnectorGridType2ndShiftedShort and sit after
        /// their plain counterparts.
        /// </summary>
        public static readonly EnumRec<ConnectorGridType>[] ConnectorsGridTypeDefine = new EnumRec<ConnectorGridType>[]{
            new EnumRec<ConnectorGridType>(ConnectorGridType.Regular, Resources.ConnectorGridTypeRegular),
            new EnumRec<ConnectorGridType>(ConnectorGridType.FirstShifted, Resources.ConnectorGridType1stShifted),
            new EnumRec<ConnectorGridType>(ConnectorGridType.SecondShifted, Resources.ConnectorGridType2ndShifted),
            new EnumRec<ConnectorGridType>(ConnectorGridType.FirstShifted2, Resources.ConnectorGridType1stShiftedShort),
            new EnumRec<ConnectorGridType>(ConnectorGridType.SecondShifted2, Resources.ConnectorGridType2ndShiftedShort),
        };

        /// <summary>
        /// Five tongue types: Lid and Lid2x first, then three notched variants.
        /// </summary>
        public static readonly EnumRec<TongueType>[] TongueTypeDefine = new EnumRec<TongueType>[]{
            new EnumRec<TongueType>(TongueType.Lid, Resources.Tongue_TypeLid),
            new EnumRec<TongueType>(TongueType.Lid2x, Resources.Tongue_TypeLid2x),
            new EnumRec<TongueType>(TongueType.NotchedPlate, Resources.Tongue_TypeNotchedPlate),
            new EnumRec<TongueType>(TongueType.NotchedPlateFull, Resources.Tongue_TypeNotchedPlateFull),
            new EnumRec<TongueType>(TongueType.NotchedMember, Resources.Tongue_TypeNotchedMember),
        };

        /// <summary>
        /// ParentPlate is index 0 and Global index 1.
        /// </summary>
        public static readonly EnumRec<CoordinateSystemType>[] DefCoordSystTypeList = new EnumRec<CoordinateSystemType>[]{
            new EnumRec<CoordinateSystemType>(CoordinateSystemType.ParentPlate, Resources.CoordSys_Parent),
            new EnumRec<CoordinateSystemType>(CoordinateSystemType.Global, Resources.CoordSys_Global)
        };
        /// <summary>
        /// Written with the Properties prefix rather than the bare Resources used elsewhere; the
        /// captions Joint, Member and PlateCaption are repeated by MemberJointMemberPlateDefine,
        /// which holds MemberRelatedTo values instead.
        /// </summary>
        public static readonly EnumRec<PlateRelatedTo>[] JointMemberPlateDefine = new EnumRec<PlateRelatedTo>[]{
            new EnumRec<PlateRelatedTo>(PlateRelatedTo.Joint, Properties.Resources.Joint),
            new EnumRec<PlateRelatedTo>(PlateRelatedTo.Member, Properties.Resources.Member),
            new EnumRec<PlateRelatedTo>(PlateRelatedTo.Plate, Properties.Resources.PlateCaption)};

        /// <summary>
        /// Two choices over DefinedBy, a different enum from the DefineBy one used by
        /// DefineByDefine.
        /// </summary>
        public static readonly EnumRec<DefinedBy>[] FirstPlateCoordSysDefine = new EnumRec<DefinedBy>[]{
            new EnumRec<DefinedBy>(DefinedBy.FirstPlate, Properties.Resources.FirstConnectedPlate),
            new EnumRec<DefinedBy>(DefinedBy.Coordsystem, Properties.Resources.CoordSystem)};
        /// <summary>
        /// Same order and captions as JointMemberPlateDefine, over MemberRelatedTo instead of
        /// PlateRelatedTo.
        /// </summary>
        public static readonly EnumRec<MemberRelatedTo>[] MemberJointMemberPlateDefine = new EnumRec<MemberRelatedTo>[]{
            new EnumRec<MemberRelatedTo>(MemberRelatedTo.Joint, Properties.Resources.Joint),
            new EnumRec<MemberRelatedTo>(MemberRelatedTo.Member, Properties.Resources.Member),
            new EnumRec<MemberRelatedTo>(MemberRelatedTo.Plate, Properties.Resources.PlateCaption)};

        /// <summary>
        /// Prof_Rib is captioned Rib, Prof_BF_0_Web_Doubler Widener, and Prof_TorRib Doubler.
        /// RibDoublerDefine drops the middle entry, so Prof_TorRib is index 2 here and index 1
        /// there.
        /// </summary>
        public static readonly EnumRec<ConnectionPartType>[] RibWidenerDoublerDefine = new EnumRec<ConnectionPartType>[]{
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_Rib, Resources.Rib),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_BF_0_Web_Doubler, Resources.Widener),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_TorRib, Resources.Doubler)
        };
        public static readonly EnumRec<ConnectionPartType>[] RibDoublerDefine = new EnumRec<ConnectionPartType>[]{
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_Rib, Resources.Rib),
            new EnumRec<ConnectionPartType>(ConnectionPartType.Prof_TorRib, Resources.Doubler)
        };

        /// <summary>
        /// One, Two, Center; OneTwoDefine holds the first two, and OneTwoBothDefine replaces Center
        /// with LeftRight captioned SideBoth.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] OneTwoCentreDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.One, Resources.One),
            new EnumRec<PositionCode>(PositionCode.Two, Resources.Two),
            new EnumRec<PositionCode>(PositionCode.Center, Resources.CenterCaption) };
        public static readonly EnumRec<PositionCode>[] OneTwoDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.One, Resources.One),
            new EnumRec<PositionCode>(PositionCode.Two, Resources.Two) };
        /// <summary>
        /// Both is stored as PositionCode.LeftRight with the SideBoth caption, the same pair
        /// LeftRightBothDefine uses.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] OneTwoBothDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.One, Resources.One),
            new EnumRec<PositionCode>(PositionCode.Two, Resources.Two),
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.SideBoth) };
        /// <summary>
        /// Front then Rear over PositionCode; FrontRearDefine2 uses the same captions over
        /// PlateSideCode.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] FrontRearDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Front, Resources.Front),
            new EnumRec<PositionCode>(PositionCode.Rear, Resources.Rear) };
        /// <summary>
        /// Stores PlateSideCode.Upper for the Front caption and Lower for Rear, the same order as
        /// PlateSidePlusMininusDefine, where Upper is + and Lower is -.
        /// </summary>
        public static readonly EnumRec<PlateSideCode>[] FrontRearDefine2 = new EnumRec<PlateSideCode>[]{
            new EnumRec<PlateSideCode>(PlateSideCode.Upper, Resources.Front),
            new EnumRec<PlateSideCode>(PlateSideCode.Lower, Resources.Rear) };
        /// <summary>
        /// Both is again PositionCode.LeftRight, but captioned by the Both resource, not the
        /// SideBoth key used in the left and right lists.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] FrontRearBothDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Front, Resources.Front),
            new EnumRec<PositionCode>(PositionCode.Rear, Resources.Rear),
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.Both) };
        /// <summary>
        /// FrontRearBothDefine plus PositionCode.End at index 3, captioned with the same End
        /// resource as CutPart.End.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] FrontRearBothEndDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Front, Resources.Front),
            new EnumRec<PositionCode>(PositionCode.Rear, Resources.Rear),
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.Both),
            new EnumRec<PositionCode>(PositionCode.End, Resources.End) };
        /// <summary>
        /// FrontRearBothDefine plus FrontEnd captioned FrontBackEnd at index 3 and RearEnd
        /// captioned RearBackEnd at index 4.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] FrontRearBothFronEdgeBackEdgeDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Front, Resources.Front),
            new EnumRec<PositionCode>(PositionCode.Rear, Resources.Rear),
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.Both),
            new EnumRec<PositionCode>(PositionCode.FrontEnd, Resources.FrontBackEnd),
            new EnumRec<PositionCode>(PositionCode.RearEnd, Resources.RearBackEnd) };
        /// <summary>
        /// Front, Rear, Center: Center is index 2 here but index 3 in FrontRearBothCenterDefine,
        /// which puts Both at 2.
        /// </summary>
        public static readonly EnumRec<PositionCode>[] FrontRearCentreDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Front, Resources.Front),
            new EnumRec<PositionCode>(PositionCode.Rear, Resources.Rear),
            new EnumRec<PositionCode>(PositionCode.Center, Resources.CenterCaption) };
        public static readonly EnumRec<PositionCode>[] FrontRearBothCenterDefine = new EnumRec<PositionCode>[]{
            new EnumRec<PositionCode>(PositionCode.Front, Resources.Front),
            new EnumRec<PositionCode>(PositionCode.Rear, Resources.Rear),
            new EnumRec<PositionCode>(PositionCode.LeftRight, Resources.Both),
            new EnumRec<PositionCode>(PositionCode.Center, Resources.CenterCaption) };
        /// <summary>
        /// Bolted and Welded reuse the ConnectionType captions of DefConnectionTypeBoltWeld;
        /// WeldedToMember and WeldedToConnected take ConnType keys.
        /// </summary>
        public static readonly EnumRec<CleatConnectionType>[] DefCleatConnectionTypeList = new EnumRec<CleatConnectionType>[]{
            new EnumRec<CleatConnectionType>(CleatConnectionType.Bolted, Resources.ConnectionType_Bolted),
            new EnumRec<CleatConnectionType>(CleatConnectionType.Welded, Resources.ConnectionType_Welded),
            new EnumRec<CleatConnectionType>(CleatConnectionType.WeldedToMember, Resources.ConnType_WeldedToMember),
            new EnumRec<CleatConnectionType>(CleatConnectionType.WeldedToConnected, Resources.ConnType_WeldedToConnected),
        };


        /// <summary>
        /// Cut, Notch, Weld; the Notch caption is also used by PlateShapeCode.Notch and the Weld
        /// caption by WeldOrContact.Weld.
        /// </summary>
        public static readonly EnumRec<PlateAdjustmentType>[] PlateAdjustmentTypeList = new EnumRec<PlateAdjustmentType>[]{
            new EnumRec<PlateAdjustmentType>(PlateAdjustmentType.Cut, Resources.CutCaption),
            new EnumRec<PlateAdjustmentType>(PlateAdjustmentType.Notch, Resources.Notch),
            new EnumRec<PlateAdjustmentType>(PlateAdjustmentType.Weld, Resources.WeldCaption)
        };

        /// <summary>
        /// ByRotation at index 0, ByNormal at index 1.
        /// </summary>
        public static readonly EnumRec<WorkPlaneInputMethod>[] PlaneInputMethod = new EnumRec<WorkPlaneInputMethod>[]{
           new EnumRec<WorkPlaneInputMethod>(WorkPlaneInputMethod.ByRotation, Resources.WorkPlaneRotation),
           new EnumRec<WorkPlaneInputMethod>(WorkPlaneInputMethod.ByNormal , Resources.WorkPlaneNormal)
        };
        /// <summary>
        /// None first, then Rectangle and the two roundings variants RoundingsA and RoundingsB.
        /// </summary>
        public static readonly EnumRec<GussetNotchType>[] GussetNotchTypeDefine = new EnumRec<GussetNotchType>[]{
            new EnumRec<GussetNotchType>(GussetNotchType.None, Resources.Guss_NotchTypeNone),
            new EnumRec<GussetNotchType>(GussetNotchType.Rectangle, Resources.Guss_NotchTypeRectangle),
            new EnumRec<GussetNotchType>(GussetNotchType.RoundingsA, Resources.Guss_NotchTypeRoundingsA),
            new EnumRec<GussetNotchType>(GussetNotchType.RoundingsB, Resources.Guss_NotchTypeRoundingsB)
        };

        /// <summary>
        /// Bolts, Anchors, Contact; the anchors caption is the AnchorsCaption key of the ConModeler
        /// resources, while ShearForceTransferMethodsDefine takes its Anchors caption from the
        /// SyneLin.Connections resource set.
        /// </summary>
        public static readonly EnumRec<Fastener>[] FastenerTypeBoltAnchorContactDefine = new EnumRec<Fastener>[]{
            new EnumRec<Fastener>(Fastener.Bolts, Resources.Bolts),
            new EnumRec<Fastener>(Fastener.Anchors, Resources.AnchorsCaption),
            new EnumRec<Fastener>(Fastener.Contact,Resources.Contact),
        };

        /// <summary>
        /// Cartesian and Polar over CoordSystem; CoordSystemMethodDefine has the same captions in
        /// the same order over CoordinateSystemMethod.
        /// </summary>
        public static readonly EnumRec<CoordSystem>[] CoordSystemTypeDefine = new EnumRec<CoordSystem>[]{
            new EnumRec<CoordSystem>(CoordSystem.Cartesian, Resources.CoordSystemOrthogonal),
            new EnumRec<CoordSystem>(CoordSystem.Polar, Resources.CoordSystemPolar),
        };
        public static readonly EnumRec<CoordinateSystemMethod>[] CoordSystemMethodDefine = new EnumRec<CoordinateSystemMethod>[]{
            new EnumRec<CoordinateSystemMethod>(CoordinateSystemMethod.Cartesian, Resources.CoordSystemOrthogonal),
            new EnumRec<CoordinateSystemMethod>(CoordinateSystemMethod.Polar, Resources.CoordSystemPolar)
        };

        /// <summary>
        /// BoundingBox and SurfaceOnce, with SurfaceOnce carrying the plain
        /// Cmd_CuttingMethodSurface caption. The next two lists keep both at indexes 0 and 1.
        /// </summary>
        public static readonly EnumRec<CutMethod>[] CutMethodTypeDefine = new EnumRec<CutMethod>[]{
            new EnumRec<CutMethod>(CutMethod.BoundingBox, Resources.Cmd_CuttingMethodBoundingBox),
            new EnumRec<CutMethod>(CutMethod.SurfaceOnce, Resources.Cmd_CuttingMethodSurface),
        };
        /// <summary>
        /// Adds Mitre at index 2 after the two entries of CutMethodTypeDefine.
        /// </summary>
        public static readonly EnumRec<CutMethod>[] CutMethod_BB_SUR_MIT_TypeDefine = new EnumRec<CutMethod>[]{
            new EnumRec<CutMethod>(CutMethod.BoundingBox, Resources.Cmd_CuttingMethodBoundingBox),
            new EnumRec<CutMethod>(CutMethod.SurfaceOnce, Resources.Cmd_CuttingMethodSurface),
            new EnumRec<CutMethod>(CutMethod.Mitre, Resources.Cmd_CuttingMethodMitre),
        };
        /// <summary>
        /// CutMethod.Surface, captioned Cmd_CuttingMethodSurface_All, is inserted at index 2, so
        /// Mitre is index 3 here but index 2 in CutMethod_BB_SUR_MIT_TypeDefine.
        /// </summary>
        public static readonly EnumRec<CutMethod>[] CutMethod_BB_SUR_SURALL_MIT_TypeDefine = new EnumRec<CutMethod>[]{
            new EnumRec<CutMethod>(CutMethod.BoundingBox, Resources.Cmd_CuttingMethodBoundingBox),
            new EnumRec<CutMethod>(CutMethod.SurfaceOnce, Resources.Cmd_CuttingMethodSurface),
            new EnumRec<CutMethod>(CutMethod.Surface, Resources.Cmd_CuttingMethodSurface_All),
            new EnumRec<CutMethod>(CutMethod.Mitre, Resources.Cmd_CuttingMethodMitre),
        };
        /// <summary>
        /// A single entry, SurfaceOnce, with the same caption as in the other cut-method lists.
        /// </summary>
        public static readonly EnumRec<CutMethod>[] CutMethodSurfaceTypeDefine = new EnumRec<CutMethod>[]{
            new EnumRec<CutMethod>(CutMethod.SurfaceOnce, Resources.Cmd_CuttingMethodSurface),
        };

        /// <summary>
        /// AnchorType resolves through the using alias to the SyneLin.Connections.Data type.
        /// StraightAnchor comes first, then the circular and rectangular washer plates.
        /// </summary>
        public static readonly EnumRec<AnchorType>[] AnchorTypes = new EnumRec<AnchorType>[]
{
            new EnumRec<AnchorType>(AnchorType.StraightAnchor, Resources.AnchorTypeStraight),
            new EnumRec<AnchorType>(AnchorType.WasherPlateCircular, Resources.WasherPlateCircular),
            new EnumRec<AnchorType>(AnchorType.WasherPlateRectangular, Resources.WasherPlateRectangular)
};

        /// <summary>
        /// BoltShearType is likewise the SyneLin.Connections.Data type through its alias. Bearing
        /// is captioned ApplyInteractionBolt, and Friction uses the ConModeler Friction resource
        /// rather than the SyneLin.Connections one in ShearForceTransferMethodsDefine.
        /// </summary>
        public static readonly EnumRec<BoltShearType>[] BoltShearTypes = new EnumRec<BoltShearType>[]{
           new EnumRec<BoltShearType>(BoltShearType.Bearing, Resources.ApplyInteractionBolt),
           new EnumRec<BoltShearType>(BoltShearType.Friction, Resources.Friction)
        };

        /// <summary>
        /// Captions are English literals, not resource lookups, so they stay the same whatever the
        /// resource set holds; the same holds for PositionRelatedToDefine and PolarInputTypeDefine.
        /// </summary>
        public static readonly EnumRec<Symmetry>[] SymmetryDefine = new EnumRec<Symmetry>[]{
           new EnumRec<Symmetry>(Symmetry.Symmetrical, "Symmetrical"),
           new EnumRec<Symmetry>(Symmetry.Asymmetrical , "Asymmetrical")
        };

        /// <summary>
        /// Axis, TopOfSteel, Profile with literal captions. PositionCenterLineTopOfSteelDefine
        /// holds Axis and TopOfSteel under resource captions instead, with Axis labelled by the
        /// CenterLine resource there.
        /// </summary>
        public static readonly EnumRec<PositionRelatedTo>[] PositionRelatedToDefine = new EnumRec<PositionRelatedTo>[]{
           new EnumRec<PositionRelatedTo>(PositionRelatedTo.Axis, "Axis"),
           new EnumRec<PositionRelatedTo>(PositionRelatedTo.TopOfSteel , "Top of steel"),
           new EnumRec<PositionRelatedTo>(PositionRelatedTo.Profile , "Profile")
        };
        /// <summary>
        /// EdgePlus and EdgeMinus appear only here among the PositionRelatedTo lists; the caption
        /// at each index matches MemberXPlusMinusEdgeCustomDefine.
        /// </summary>
        public static readonly EnumRec<PositionRelatedTo>[] MemberXPlusMinusEdgeDefine = new EnumRec<PositionRelatedTo>[] {
            new EnumRec<PositionRelatedTo>(PositionRelatedTo.Axis, Resources.MemberXaxis),
            new EnumRec<PositionRelatedTo>(PositionRelatedTo.EdgePlus, Resources.EdgePositive),
            new EnumRec<PositionRelatedTo>(PositionRelatedTo.EdgeMinus, Resources.EdgeNegative)
        };
        public static readonly EnumRec<PositionRelatedTo>[] PositionCenterLineTopOfSteelDefine = new EnumRec<PositionRelatedTo>[] {
            new EnumRec<PositionRelatedTo>(PositionRelatedTo.Axis, Resources.CenterLine),
            new EnumRec<PositionRelatedTo>(PositionRelatedTo.TopOfSteel, Resources.TopOfSteel),
        };

        /// <summary>
        /// UsingCount first, UsingAngles second.
        /// </summary>
        public static readonly EnumRec<PolarInputType>[] PolarInputTypeDefine = new EnumRec<PolarInputType>[]{
           new EnumRec<PolarInputType>(PolarInputType.UsingCount, "Using count"),
           new EnumRec<PolarInputType>(PolarInputType.UsingAngles , "Using angles")
        };

        /// <summary>
        /// The enum is fully qualified as SyneLin.Connections.Data.ItemType so the name resolves to
        /// that namespace among the imported ones.
        /// </summary>
        public static readonly EnumRec<SyneLin.Connections.Data.ItemType>[] NewExistingBlockDefine = new EnumRec<SyneLin.Connections.Data.ItemType>[]
        {
            new EnumRec<SyneLin.Connections.Data.ItemType>(SyneLin.Connections.Data.ItemType.New, Resources.NewBlock),
            new EnumRec<SyneLin.Connections.Data.ItemType>(SyneLin.Connections.Data.ItemType.Existing, Resources.ExistingBlock)
        };

        /// <summary>
        /// DirectContact, MortarJoint and GapContact in that order.
        /// </summary>
        public static readonly EnumRec<BasePlateContactType>[] BasePlateContactTypeDefine = new EnumRec<BasePlateContactType>[]
        {
            new EnumRec<BasePlateContactType>(BasePlateContactType.DirectContact, Resources.DirectContact),
            new EnumRec<BasePlateContactType>(BasePlateContactType.MortarJoint, Resources.MortarJoint),
            new EnumRec<BasePlateContactType>(BasePlateContactType.GapContact, Resources.GapContact)
        };

        /// <summary>
        /// None comes last here, unlike GussetNotchTypeDefine and DefEndPlateStiffenerList, where
        /// None is index 0.
        /// </summary>
        public static readonly EnumRec<StubProfileType>[] StubProfileTypeDefine = new EnumRec<StubProfileType>[]
        {
            new EnumRec<StubProfileType>(StubProfileType.ProfileFromBeam, Resources.StubProfileFromBeam),
            new EnumRec<StubProfileType>(StubProfileType.SelectedProfile, Resources.StubProfileSelected),
            new EnumRec<StubProfileType>(StubProfileType.None, Resources.StubProfileNone)
        };

        /// <summary>
        /// Member and SinglePlate over DefineBy, with Member at index 0.
        /// </summary>
        public static readonly EnumRec<DefineBy>[] DefineByDefine = new EnumRec<DefineBy>[]
        {
            new EnumRec<DefineBy>(DefineBy.Member, Resources.Member),
            new EnumRec<DefineBy>(DefineBy.SinglePlate, Resources.SinglePlate)
        };


        /// <summary>
        /// Stiffener is captioned StiffeningMember and Fin SolidMember, so the captions do not
        /// repeat the enum names.
        /// </summary>
        public static readonly EnumRec<AddedMemberType>[] AddedMemberTypeDefine = new EnumRec<AddedMemberType>[]
        {
            new EnumRec<AddedMemberType>(AddedMemberType.Stiffener, Resources.StiffeningMember),
            new EnumRec<AddedMemberType>(AddedMemberType.Fin, Resources.SolidMember)
        };

        // types of gusset plate
        public static readonly EnumRec<TimberGussetPlateType>[] TimberGussetPlateTypeDefine = new EnumRec<TimberGussetPlateType>[]
        {
            new EnumRec<TimberGussetPlateType>(TimberGussetPlateType.Enclosed, Resources.Enclosed),
            new EnumRec<TimberGussetPlateType>(TimberGussetPlateType.Inserted, Resources.Inserted)
        };

        // Inserted plate type
        public static readonly EnumRec<TimberInsertedPlateType>[] TimberInsertedPlateType = new EnumRec<TimberInsertedPlateType>[]
        {
            // The field is named as its enum, which it hides here: the values are named in full.
            new EnumRec<TimberInsertedPlateType>(SyneLin.Connections.Data.TimberInsertedPlateType.Enclosed, Resources.Enclosed),
            new EnumRec<TimberInsertedPlateType>(SyneLin.Connections.Data.TimberInsertedPlateType.Inserted, Resources.Inserted),
        };

        /// <summary>
        /// Five timber choices mixing caption sets: CPLT keys for the new, doubled, member-plate
        /// and no-tongue cases, and the steel gusset key Guss_ConnectedToExistingPlate for
        /// ConnectedToExisting, so editing that steel caption also relabels this entry.
        /// NoTonguePlate is last at index 4.
        /// </summary>
        public static readonly EnumRec<TimberConnectedToType>[] TCPL_DefConnectedToNN2xEFList = new EnumRec<TimberConnectedToType>[]{
            new EnumRec<TimberConnectedToType>(TimberConnectedToType.ConnectedToNew, Resources.CPLT_NewGussPlt),
            new EnumRec<TimberConnectedToType>(TimberConnectedToType.ConnectedToNew2x, Resources.CPLT_NewGussPlt2x),
            new EnumRec<TimberConnectedToType>(TimberConnectedToType.ConnectedToExisting, Resources.Guss_ConnectedToExistingPlate),
            new EnumRec<TimberConnectedToType>(TimberConnectedToType.ConnectedToExistingMemberPlate, Resources.CPLT_ExistingPltOnMember),
            new EnumRec<TimberConnectedToType>(TimberConnectedToType.NoTonguePlate, Resources.CPLT_NoTonguePlt)
        };

        /// <summary>
        /// SingleTonguePlate at index 0, then DoubleTonguePlate.
        /// </summary>
        public static readonly EnumRec<TimberTonguePlateType>[] TCPL_TongueTypeDefine = new EnumRec<TimberTonguePlateType>[]{
            new EnumRec<TimberTonguePlateType>(TimberTonguePlateType.SingleTonguePlate, Resources.CPLT_SingleTonguePlt),
            new EnumRec<TimberTonguePlateType>(TimberTonguePlateType.DoubleTonguePlate, Resources.CPLT_DoubleTonguePlt)
        };

        /// <summary>
        /// The continuous support is captioned by ContBeamSegmentCaption; the discrete one takes
        /// LineSupportDiscrete.
        /// </summary>
        public static readonly EnumRec<SupportType>[] LineSupportTypeDefine = new EnumRec<SupportType>[]{
            new EnumRec<SupportType>(SupportType.LineSupportContinous, Resources.ContBeamSegmentCaption),
            new EnumRec<SupportType>(SupportType.LineSupportDiscrete, Resources.LineSupportDiscrete) // Discrete supports
        };

        /// <summary>
        /// The field type spells out GALVENO.StructModel.Structure.SupportTypeInDirrection while
        /// the array type uses the short name; both name the same type through the using directive.
        /// Free, Rigid, then StiffSpring captioned SupportDirection_SetStiffnes.
        /// </summary>
        public static readonly EnumRec<GALVENO.StructModel.Structure.SupportTypeInDirrection>[] LineSupporRestraintTypeDefine = new EnumRec<SupportTypeInDirrection>[]{
            new EnumRec<SupportTypeInDirrection>(GALVENO.StructModel.Structure.SupportTypeInDirrection.Free, Resources.SupportDirection_Free),
            new EnumRec<SupportTypeInDirrection>(GALVENO.StructModel.Structure.SupportTypeInDirrection.Rigid, Resources.SupportDirection_Rigid),
            new EnumRec<SupportTypeInDirrection>(GALVENO.StructModel.Structure.SupportTypeInDirrection.StiffSpring, Resources.SupportDirection_SetStiffnes),
        };
    }
}
