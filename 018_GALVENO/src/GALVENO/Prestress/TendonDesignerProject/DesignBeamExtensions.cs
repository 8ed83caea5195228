using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
  /// <summary>
  /// <see cref="DesignBeamTools"/>' measures called on the design beam, as the slice positions call them.
  /// </summary>
  public static class DesignBeamExtensions
  {
#pragma warning disable CS0612 // DesignBeamTools is obsolete; these calls are its own callers'
    public static double GetLength(this IDesignBeam designBeam) => DesignBeamTools.GetLength(designBeam);

    public static double GetBeginPositionOnMember(this IDesignBeam designBeam, IMember1D member) => DesignBeamTools.GetBeginPositionOnMember(designBeam, member);

    public static bool GetMemberOnDesignBeam(this IDesignBeam designBeam, double designBeamPosition, out IMember1D member, out double relPosition)
      => DesignBeamTools.GetMemberOnDesignBeam(designBeam, designBeamPosition, out member, out relPosition);
#pragma warning restore CS0612
  }
}
