namespace RevitAddins
{
  /// <summary>
  /// The version strings are joined at compile time. Version reads 2017.0.0.2, while
  /// AssemblyVersion fixes the last part at 0, giving 2017.0.0.0. Builds that differ only in
  /// Compilation therefore share one assembly version.
  /// </summary>
  class Properties
  {
    /// <summary>
    /// Major version
    /// </summary>
    public const string Major = "2017";

    /// <summary>
    /// Minor version
    /// </summary>
    public const string Minor = "0";

    /// <summary>
    /// Patch
    /// </summary>
    public const string Patch = "0";

    /// <summary>
    /// Compilation
    /// </summary>
    public const string Compilation = "2";
    
    /// <summary>
    /// Full version
    /// </summary>
    public const string Version = Major + "." + Minor + "." + Patch + "." + Compilation;
  
    /// <summary>
    /// Assembly version in windows format
    /// </summary>
    public const string AssemblyVersion = Major + "." + Minor + "." + Patch + ".0";
    
    /// <summary>
    /// Company name
    /// </summary>
    public const string Company = "Autodesk, Inc.";
    
    /// <summary>
    /// Copyright owner
    /// </summary>
    public const string Copyright = "© 2017 Autodesk, Inc. All rights reserved.";
    
    /// <summary>
    /// Trademark owner
    /// </summary>
    public const string Trademark = "Autodesk, Inc.";
  }
}
