/*
 * Declares a combinable set of result file kinds, plus structs that record seek offsets grouped by
 * stage, section number and node number.
 */
using System;
namespace GALVENO.Results
{
[Flags]
public enum ResultFileType:System.Int32 {
  /// <summary>
  /// Each member is a single bit, so kinds combine with bitwise OR; All equals 511, every bit from
  /// 1 through 256 set.
  /// </summary>
  S01=1,S02=2,S03=4,S04=8,S05=16,S06=32,S07=64,S08=128,S99=256,All=511
}
public struct FileSeekStagesEcc{
  public int IdStage;
  public System.Int64 Seek;
  public System.Collections.Generic.IDictionary<System.Int32,FileSeekFemElem1D> SeekMember;
}
public struct FileSeekFemElem1D{
  public int NumSection;
  public int Seek;
}
public struct FileSeekFemElem2D{
  public int NumNode;
  public System.Int64 Seek;
}
}
