/*
 * Callbacks that receive a command action string and model items, together with either member view
 * models after a check or a slider position.
 */
using CI.DataModel;
using GALVENO.UI.StructModel;
using System.Collections.Generic;

namespace GALVENO.Results
{
  public interface IResultsActionObserver
  {
    void UpdateListOfBeamAfterCheck(string commandAction, IList<IMember1DViewModel> membersInProjectList, IList<IModelItem> modelItems);

    void UpdateInfoAfrerChangeOfSlider(IList<IModelItem> modelItems, double position, string commandAction);
  }
}
