namespace Autodesk.Revit.DB.ResultsBuilder
{
  /// <summary>
  /// How a measurement's values are stored, under the names the package's writer uses; the
  /// numbers are those of <see cref="ResultsPackage.ValuesMode"/>, which its reader takes them as.
  /// </summary>
  internal enum StructuralAnalysisResultsMode : int
  {
    hasElements = ResultsPackage.ValuesMode.Fences,

    allZeros = ResultsPackage.ValuesMode.Zero
  }
}
