/*
 * Loading model contract that holds a settable list of load cases.
 */
using GALVENO.StructModel.Loading;
using System.Collections.Generic;

namespace SyneLin.Connections.Structure
{
  public interface ILoadingModel
  {
    List<ILoadCase> LoadCases { get; set; }
  }
}
