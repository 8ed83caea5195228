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

    /// <summary>
    /// How the members are modelled and whether the z axis is flipped with the rotation angle kept,
    /// as the calculation settings give them (020's ConnectionReducer2).
    /// </summary>
    public object MemberDimensionalityType { get; private set; }

    public bool FlipZaxisAndRotationAngleNotToggleLCSY { get; private set; }

    public void SetMemberDimensionalityType(object dimensionalityType)
    {
      MemberDimensionalityType = dimensionalityType;
    }

    public void SetFlipZaxisAndRotationAngleNotToggleLCSY(bool flip)
    {
      FlipZaxisAndRotationAngleNotToggleLCSY = flip;
    }

    public static StructModelContext GetDefaultContext(IContainerStorage storage, IMaterialFactory materialFactory)
    {
      return new StructModelContext(storage, materialFactory);
    }
  }
}
