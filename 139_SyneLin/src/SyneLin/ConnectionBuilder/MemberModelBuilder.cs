using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;

namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// The member app's model builder (its module registers it; 020's ConnectionReducer2 builds the
  /// steel member model of the current substructure through it after every change of the model):
  /// the model holds the substructure and its loading, whose load cases are the substructure's as
  /// the builder's storage holds them now. Its geometrical model, the members as connection models
  /// with their plates (110's StructureBuilder), is not built: no file holds a class of
  /// IConnectionModel, so the line loads stay on their members' lines and are not yet put on plates
  /// (110's StructureLoadingBuilder).
  /// </summary>
  public class MemberModelBuilder : IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>
  {
    public object GetSteelStructureModel(IIdeaProject project, ISubStructure subStructure, ISubStructureGeometry geometry, ISubStructureLoading loading, object param)
    {
      // The storage keeps an edited loading as a new item under the loading's id, so the one the
      // substructure was made with may be older than the storage's.
      IContainerStorage storage = (param as SteelMemberModelBuilderParam)?.Context?.Storage;
      if (loading != null && storage != null && storage.TryGetContainer(out IContainer<ISubStructureLoading> loadings)
        && loadings.TryGetValue(loading.Id, out ISubStructureLoading stored))
      {
        loading = stored;
      }

      return new SteelStructureModel
      {
        Substructure = subStructure,
        Loading = new LoadingModel { LoadCases = loading?.LoadCases.Cast<ILoadCase>().ToList() ?? new List<ILoadCase>() },
      };
    }
  }
}
