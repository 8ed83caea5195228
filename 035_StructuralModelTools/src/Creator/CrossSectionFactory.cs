/*
 * Builds cross-section objects for a structural model from parameter records. Each static method
 * reads a fixed set of numeric values from one CrossSectionParameter, each selected by a
 * CrossSectionParameterType key. It hands those values, the given material and the record's
 * description to one matching creation method on the supplied CssFactory. It then copies the
 * record's history onto the result through FCBuilder.SetHistory and returns it. The class keeps no
 * state, every method takes the same four inputs, and within one call the same OpenMessages
 * instance goes to every value read.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools.Creator
{
  /// <summary>
  /// Gets cross-sections by element
  /// </summary>
  public static class CrossSectionFactory
  {
    /// <summary>
    /// Gets RectCSS
    /// </summary>
    public static ICrossSection GetRectCSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      // Height comes from the BETAW entry and width from BETAF, and CreateRectCSS receives them in
      // that order, so exchanging the two keys would exchange the sizes the factory gets.
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.BETAW, messages);
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.BETAF, messages);
      // The record's description goes to the factory unchanged, alongside the material, as it does
      // in every method of this class.
      ICrossSection myCS = myCssFactory.CreateRectCSS(H, B, material, openObj1.GetDescription());
      // History is set on the finished object rather than passed into the factory, so each method
      // here keeps the order create, then SetHistory, then return; there is no object to stamp
      // before the factory call.
      FCBuilder.SetHistory(myCS, openObj1.GetHistory());
      return myCS;
    }

    /// <summary>
    /// Gets TrapezoidCSS
    /// </summary>
    public static ICrossSection GetTrapezoidCSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      // Depth D becomes the height, while B and BB become the first and second widths in the order
      // CreateTrapezoidCSS takes them.
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double B1 = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double B2 = openObj1.GetDoubleValue(CrossSectionParameterType.BB, messages);
      ICrossSection myCS = myCssFactory.CreateTrapezoidCSS(H, B1, B2, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myCS, openObj1.GetHistory());
      return myCS;
    }

    /// <summary>
    /// Gets i-Shape
    /// </summary>
    public static ICrossSection GetShapeICSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      // The keys map to locals as follows: TW gives TF, TT_BT gives TF1, TB_CT gives TF2 and T_CB
      // gives TW. CreateIShapeCSS receives them as H, B, TF, TF1, TF2, TW, so renaming a local or
      // key must keep this mapping intact.
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TW, messages);
      double TF1 = openObj1.GetDoubleValue(CrossSectionParameterType.TT_BT, messages);
      double TF2 = openObj1.GetDoubleValue(CrossSectionParameterType.TB_CT, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.T_CB, messages);

      ICrossSection myIShapeCS = myCssFactory.CreateIShapeCSS(H, B, TF, TF1, TF2, TW, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myIShapeCS, openObj1.GetHistory());
      return myIShapeCS;
    }

    /// <summary>
    /// Gets i-Shape Base
    /// </summary>
    public static ICrossSection GetShapeIBaseCSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      // Of these keys, GJL, GJD and GJU fill FLB, TFB and FWB, while TW and T_CB give TF and TWB,
      // reusing the I-shape key choices for the corresponding thicknesses.
      double FLB = openObj1.GetDoubleValue(CrossSectionParameterType.GJL, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TW, messages);
      double TFB = openObj1.GetDoubleValue(CrossSectionParameterType.GJD, messages);
      double TWB = openObj1.GetDoubleValue(CrossSectionParameterType.T_CB, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double FW = openObj1.GetDoubleValue(CrossSectionParameterType.TT_BT, messages);
      double FWB = openObj1.GetDoubleValue(CrossSectionParameterType.GJU, messages);
      double QUPP = openObj1.GetDoubleValue(CrossSectionParameterType.QUPP, messages);
      double FUB = openObj1.GetDoubleValue(CrossSectionParameterType.FUB, messages);

      // The argument order differs from the read order: QUPP comes first, then FLB, H, FWB, TF,
      // TWB, FW and TFB. A value added here must be placed by its position in this call, not by
      // where it is read above.
      ICrossSection myIShapeBaseCS = myCssFactory.CreateIShapeBaseCSS(QUPP, FLB, H,
        FWB, TF, TWB, FW, TFB, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myIShapeBaseCS, openObj1.GetHistory());
      return myIShapeBaseCS;
    }

    /// <summary>
    /// Gets BeamShapeIHaunchChamferCSS
    /// </summary>
    public static ICrossSection GetBeamShapeIHaunchChamferCSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      // The same nine keys are read as in GetShapeIBaseCSS, but here the QUPP entry is held as RF.
      double FLB = openObj1.GetDoubleValue(CrossSectionParameterType.GJL, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TW, messages);
      double TFB = openObj1.GetDoubleValue(CrossSectionParameterType.GJD, messages);
      double TWB = openObj1.GetDoubleValue(CrossSectionParameterType.T_CB, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double FW = openObj1.GetDoubleValue(CrossSectionParameterType.TT_BT, messages);
      double FWB = openObj1.GetDoubleValue(CrossSectionParameterType.GJU, messages);
      double RF = openObj1.GetDoubleValue(CrossSectionParameterType.QUPP, messages);
      double FUB = openObj1.GetDoubleValue(CrossSectionParameterType.FUB, messages);

      // The creation method is CreateBeamShapeIHaunchFilletCSS, and its arguments follow the read
      // order, with the QUPP value eighth and FUB ninth, unlike the reordered base I-shape call.
      ICrossSection myCS = myCssFactory.CreateBeamShapeIHaunchFilletCSS(FLB, TF, TFB,
          TWB, H, FW, FWB, RF, FUB, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myCS, openObj1.GetHistory());
      return myCS;
    }

    /// <summary>
    /// Gets t-Shape
    /// </summary>
    public static ICrossSection GetShapeTCSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      // In every T-shape method the D entry fills B and the B entry fills H. A record with D = 300
      // and B = 150 therefore reaches CreateTShapeCSS as H = 150 and B = 300. TW_I and TFA_I
      // supply TW and TF.
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);

      // CreateTShapeCSS, CreateT1ShapeCSS, CreateT2ShapeCSS and CreateTrevShapeCSS take TF before
      // TW. CreateTrev1ShapeCSS, CreateTrev2ShapeCSS and both chamfer creators take TW before TF,
      // so match each call's own order when editing.
      ICrossSection myTShapeCS = myCssFactory.CreateTShapeCSS(H, B, TF, TW, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myTShapeCS, openObj1.GetHistory());
      return myTShapeCS;
    }

    /// <summary>
    /// Gets t1-Shape
    /// </summary>
    public static ICrossSection GetShapeT1CSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);
      // Beyond the four T-shape values, one extra thickness comes from the TF1 entry and is passed
      // last before the material.
      double TF1 = openObj1.GetDoubleValue(CrossSectionParameterType.TF1, messages);

      ICrossSection myT1ShapeCS = myCssFactory.CreateT1ShapeCSS(H, B, TF, TW, TF1, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myT1ShapeCS, openObj1.GetHistory());
      return myT1ShapeCS;
    }

    /// <summary>
    /// Gets Trev-Shape
    /// </summary>
    public static ICrossSection GetShapeTrevCSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      // The same four keys and mapping as GetShapeTCSS are used; only the factory method differs.
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);

      ICrossSection myTrevShapeCS = myCssFactory.CreateTrevShapeCSS(H, B, TF, TW, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myTrevShapeCS, openObj1.GetHistory());
      return myTrevShapeCS;
    }

    /// <summary>
    /// Gets t-Shape haf1 chamfer
    /// </summary>
    public static ICrossSection GetTchamfer1CSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);
      // GJU supplies TWH and DTFA supplies TFH, and both follow TW and TF in the factory call.
      double TWH = openObj1.GetDoubleValue(CrossSectionParameterType.GJU, messages);
      double TFH = openObj1.GetDoubleValue(CrossSectionParameterType.DTFA, messages);

      ICrossSection myTcchamfer1 = myCssFactory.CreateTshapeCollFeatCSS(H, B, TW, TF, TWH, TFH, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myTcchamfer1, openObj1.GetHistory());
      return myTcchamfer1;
    }

    /// <summary>
    /// Gets t-Shape haf2 chamfer
    /// </summary>
    public static ICrossSection GetTchamfer2CSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);
      double TWH = openObj1.GetDoubleValue(CrossSectionParameterType.GJU, messages);
      double TFH = openObj1.GetDoubleValue(CrossSectionParameterType.DTFA, messages);
      // The same six values as GetTchamfer1CSS are read, plus UB, which is passed after TFH; the
      // creation method is CreateTshapeChamferCSS rather than CreateTshapeCollFeatCSS.
      double UB = openObj1.GetDoubleValue(CrossSectionParameterType.UB, messages);

      ICrossSection mtchamfer2 = myCssFactory.CreateTshapeChamferCSS(H, B, TW, TF, TWH, TFH, UB, material, openObj1.GetDescription());
      FCBuilder.SetHistory(mtchamfer2, openObj1.GetHistory());
      return mtchamfer2;
    }

    /// <summary>
    /// Gets t2-Shape
    /// </summary>
    public static ICrossSection GetShapeT2CSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);
      // UB is taken from the B1 entry and passed after TW, so the call order is H, B, TF, TW, UB.
      double UB = openObj1.GetDoubleValue(CrossSectionParameterType.B1, messages);

      ICrossSection myT2ShapeCS = myCssFactory.CreateT2ShapeCSS(H, B, TF, TW, UB, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myT2ShapeCS, openObj1.GetHistory());
      return myT2ShapeCS;
    }

    /// <summary>
    /// Gets Trev1-Shape
    /// </summary>
    public static ICrossSection GetShapeTrev1CSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);
      // UB again comes from B1, as in GetShapeT2CSS, but this call passes TW before TF.
      double UB = openObj1.GetDoubleValue(CrossSectionParameterType.B1, messages);

      ICrossSection myTrev1ShapeCS = myCssFactory.CreateTrev1ShapeCSS(H, B, TW, TF, UB, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myTrev1ShapeCS, openObj1.GetHistory());
      return myTrev1ShapeCS;
    }

    /// <summary>
    /// Gets Trev2-Shape
    /// </summary>
    public static ICrossSection GetShapeTrev2CSS(IMaterial material, CrossSectionParameter openObj1, OpenMessages messages, CssFactory myCssFactory)
    {
      double B = openObj1.GetDoubleValue(CrossSectionParameterType.D, messages);
      double H = openObj1.GetDoubleValue(CrossSectionParameterType.B, messages);
      double TW = openObj1.GetDoubleValue(CrossSectionParameterType.TW_I, messages);
      double TF = openObj1.GetDoubleValue(CrossSectionParameterType.TFA_I, messages);
      // This method differs from GetShapeTrev1CSS in two places: UB comes from the BFA_S entry
      // instead of B1, and the factory method is CreateTrev2ShapeCSS.
      double UB = openObj1.GetDoubleValue(CrossSectionParameterType.BFA_S, messages);

      ICrossSection myTrev2ShapeCS = myCssFactory.CreateTrev2ShapeCSS(H, B, TW, TF, UB, material, openObj1.GetDescription());
      FCBuilder.SetHistory(myTrev2ShapeCS, openObj1.GetHistory());
      return myTrev2ShapeCS;
    }
  }
}
