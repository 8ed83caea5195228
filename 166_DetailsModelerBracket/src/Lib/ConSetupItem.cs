/*
 * Abstract base for bracket setup library items. It holds label tables for three enum settings and
 * builds an item definition by having the subclass fill an empty LibItemDefine. It also wraps
 * subclass validation in a ValidateResult. Subclasses implement CreateMyDefine and MyValidate, can
 * use CreateDefineGeneral to add the shared enum settings, and copy values between library data
 * and an ICalculationSetup through the two Update methods. GetToolTip composes multi-line tool tip
 * text from a base text and optional parts.
 */
namespace DetailsModeler.Bracket.Lib
{
  using System.Windows;
  using SyneLin.Common;
  using SyneLin.WsLib;
  using SyneLin.WsLib.PlugIn;
  using SyneLin.Services.Details;
  using SyneLin.Services.Concrete.ServiceOne.Details;
  using GALVENO.Services.Setup;

  public abstract class ConSetupItem : WsLibItem
  {
    #region Define                

    /// <summary>
    /// Pairs each SAT method value with its display label; CreateDefineGeneral passes this array to
    /// AddEnum as the option list.
    /// </summary>
    protected static EnumRec<SaTMethodType>[] Def_SaTMethodType = new[] {
       new EnumRec<SaTMethodType>(SaTMethodType.BracketInventory, LibraryResources.UI_TieSideBrackets_SATMethod_BracketInventory)
      ,new EnumRec<SaTMethodType>(SaTMethodType.UserDefinedBrackets, LibraryResources.UI_TieSideBrackets_SATMethod_UserDefinedBrackets)
    };

    /// <summary>
    /// Display labels for the three bracket detailing shapes, used as the option list of the
    /// detailing enum setting.
    /// </summary>
    protected static EnumRec<DetailingBracketMethodType>[] Def_DetailingBracketMethodType = new[] {
       new EnumRec<DetailingBracketMethodType>(DetailingBracketMethodType.Rectangular, LibraryResources.UI_TieSideBrackets_BracketTypeDetailing_Rectangular)
      ,new EnumRec<DetailingBracketMethodType>(DetailingBracketMethodType.Triangular, LibraryResources.UI_TieSideBrackets_BracketTypeDetailing_Triangular)
      ,new EnumRec<DetailingBracketMethodType>(DetailingBracketMethodType.Trapezoidal, LibraryResources.UI_TieSideBrackets_BracketTypeDetailing_Trapezoidal)
    };

    /// <summary>
    /// Display labels for the two anchorage detail types, used as the option list of the anchorage
    /// enum setting.
    /// </summary>
    protected static EnumRec<AnchorageDetailType>[] Def_AnchorageDetailType = new[] {
       new EnumRec<AnchorageDetailType>(AnchorageDetailType.Straight, LibraryResources.UI_Anchoring_AnchorageDetailType_Straight)
      ,new EnumRec<AnchorageDetailType>(AnchorageDetailType.SideCurved, LibraryResources.UI_Anchoring_AnchorageDetailType_SideCurved)
    };

    
       
    /// <summary>
    /// CreateMyDefine fills the definition in place, so a subclass must add its entries to the
    /// object it receives rather than build a new one.
    /// </summary>
    public override LibItemDefine CreateDefine()
    {
      var def = new LibItemDefine();
      this.CreateMyDefine(def);
      return def;
    }

    /// <summary>
    /// The result always begins with a default ValidateResultItem. MyValidate receives the same
    /// result, so it can add items of its own, and its bool return is then passed to Add as the
    /// last entry.
    /// </summary>
    public override ValidateResult Validate(bool initial, LibItemData data)
    {
      var ret = new ValidateResult();
      ret.Add(new ValidateResultItem());
      ret.Add(this.MyValidate(initial, data, ret));
      return ret;
    }

    protected abstract void CreateMyDefine(LibItemDefine def);

    protected abstract bool MyValidate(bool initialize, LibItemData data, ValidateResult ret);


    /// <summary>
    /// Every lookup goes through the dictionary of CodeValuesResources.Instance, so all items share
    /// one set of resources.
    /// </summary>
    protected static ResourceDictionary Resources { get { return CodeValuesResources.Instance.Resources; } }

    protected static string GetResource(string key)
    {
      // The as cast yields null when the value stored under the key is not a string.
      return Resources[key] as string;
    }   

    #endregion Define

    /// <summary>
    /// Adds the three shared enum settings. Each setting defaults to the first entry of its option
    /// table: BracketInventory, Rectangular and Straight.
    /// </summary>
    protected void CreateDefineGeneral(LibItemDefine def)
    {
      def.AddEnum<SaTMethodType>(2, LibraryResources.UI_TieSideBrackets_SATMethod, LibraryResources.UI_TieSideBrackets_SATMethodTT, SaTMethodType.BracketInventory, Def_SaTMethodType);
      def.AddEnum<DetailingBracketMethodType>(3, LibraryResources.UI_TieSideBrackets_BracketTypeDetailing, LibraryResources.UI_TieSideBrackets_BracketTypeDetailingTT, DetailingBracketMethodType.Rectangular, Def_DetailingBracketMethodType);
      def.AddEnum<AnchorageDetailType>(4, LibraryResources.UI_Anchoring_AnchorageDetailType, LibraryResources.UI_Anchoring_AnchorageDetailTypeTT, AnchorageDetailType.Straight, Def_AnchorageDetailType);
    }

    #region UpdateMemberData&LibItemData

    public abstract void UpdateLibItemData(LibItemData libData, ICalculationSetup memberData);

    public abstract void UpdateMemberData(ICalculationSetup memberData, LibItemData libData);


    #endregion UpdateMemberData&LibItemData

    public ConSetupItem(IUnitsProvider units) : base(units) { }

    #region Tool tip helper

    /// <summary>
    /// Appends each non-empty part on its own line after the base text. Code and equations get a
    /// label prefix, while the table text is added as is. For example, base "Cover" with code "4.4"
    /// gives "Cover", then ConstStrings.NEW_LINE, then the code label followed by "4.4".
    /// </summary>
    protected string GetToolTip(string baseTT, string code = "", string equations = "", string table = "")
    {
      var value = baseTT;
      // An empty base text suppresses the whole tool tip, even when code, equations or table are
      // supplied.
      if(baseTT == string.Empty) return string.Empty;

      if(code != string.Empty) value = value + ConstStrings.NEW_LINE + LibraryResources.AnnexTableTT_Code + code;
      if(equations != string.Empty) value = value + ConstStrings.NEW_LINE + LibraryResources.AnnexTableTT_Equation + equations;
      if(table != string.Empty) value = value + ConstStrings.NEW_LINE + table;
      
      return value;
    }
    
    #endregion
  }
}
