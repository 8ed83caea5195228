namespace FrameModeler
{
  /// <summary>
  /// The loader's holder of its hidden member and file names. They come from the same hidden
  /// table, at the same offsets, as ResourceContext's, so it reads them through ToolboxService.
  /// </summary>
  internal sealed class MenuSerializer
  {
    internal static string RegisterFile(int offset) => ToolboxService.SelectDisk(offset);
    internal static string SelectDisk(string path) => System.IO.Path.GetDirectoryName(path);
  }
}
