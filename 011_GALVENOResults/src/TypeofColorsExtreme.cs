/*
 * Three options, No, Section and All, for colour extremes.
 */
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
  public enum TypeofColorsExtreme
  {
    No,
    Section,
    All,
  }
}
