using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionBuilder
{
  /// <summary>
  /// What a steel member's structural model is built from: the project's storage and the
  /// material factory of its code.
  /// </summary>
  public class StructModelContext
  {
    public StructModelContext(IContainerStorage storage, IMaterialFactory materialFactory)
    {
      Storage = storage;
      MaterialFactory = materialFactory;
    }

    public IContainerStorage Storage { get; }

    public IMaterialFactory MaterialFactory { get; }

    public static StructModelContext GetDefaultContext(IContainerStorage storage, IMaterialFactory materialFactory)
    {
      return new StructModelContext(storage, materialFactory);
    }
  }
}
