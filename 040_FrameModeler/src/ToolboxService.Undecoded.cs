// Stands in for 040's ToolboxService (ToolboxService.cs, kept out with PathStream), the frame
// modeler's decoder of its hidden string table: this one decodes nothing. As a missing string
// table gives back its key, it gives back the entry's offset as "#" and the number.
namespace FrameModeler
{
  internal class ToolboxService
  {
    /// <summary>
    /// The entry at the given offset of the hidden table, as its key ("#142"): nothing is decoded.
    /// </summary>
    internal static string SelectDisk(int lineSet)
    {
      return "#" + lineSet;
    }
  }
}
