/*
 * Contract for one anchorage calculation: ExecuteResistanceChecks works through a supplied
 * IAnchorCalculator, GenerateFormulas writes through the given formulas and TeX generators, and
 * CalculationContext holds the IAnchorCheckResData.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IAnchorageCalculation
  {
    void ExecuteResistanceChecks(Check.Anchors.IAnchorCalculator calculator);
    void GenerateFormulas(AnchorageFormulasGenerator formulasGenerator, ReportTools.TexGenerator texGenerator);
    IList<string> GetViewProperties();
    IAnchorCheckResData CalculationContext { get; set; }
  }
}
