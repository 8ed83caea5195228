namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// The library client's string table. Its texts are not in the tree: an entry gives its key.
  /// </summary>
  public static class AppStrings
  {
    public static string MPRLDialog_DialogTitleCss => "MPRLDialog_DialogTitleCss";

    public static string MPRLDialog_DialogTitleMaterials => "MPRLDialog_DialogTitleMaterials";

    public static string MPRLDialog_DialogDecide => "MPRLDialog_DialogDecide";

    public static string MPRLDialog_DialogTitleColdRolled => "MPRLDialog_DialogTitleColdRolled";

    public static string MPRLDialog_DialogTitleRaisedColdWorked => "MPRLDialog_DialogTitleRaisedColdWorked";

    public static string MPRLDialog_DialogTitleDryUtilityLines => "MPRLDialog_DialogTitleDryUtilityLines";

    public static string MPRLDialog_DialogTitleFasteners => "MPRLDialog_DialogTitleFasteners";
  }
}
