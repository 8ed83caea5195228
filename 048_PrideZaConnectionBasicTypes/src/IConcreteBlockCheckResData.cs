/*
 * Read-write result record for a concrete block check: average stress and normal force, three
 * effective area values, a stress unity check, concrete strengths, factors, a reinforced-pad flag
 * and the grade name.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IConcreteBlockCheckResData
  {
    double AverageStress { get; set; }
    double Nsd { get; set; }
    double Aeff { get; set; }
    double Aeff2 { get; set; }
    double AeffNet { get; set; }
    double UnityCheckStress { get; set; }
    double Fck { get; set; }
    double FckFactored { get; set; }
    double Fc { get; set; }
    double PhiC { get; set; }
    double Psi_SNIP { get; set; }
    double PhiB_SNIP { get; set; }
    double GammaB_SNIP { get; set; }
    bool ReinforcedConcretePad { get; set; }
    string ConcreteGrade { get; set; }
  }
}
