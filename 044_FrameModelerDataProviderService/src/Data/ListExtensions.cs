using System.Collections.Generic;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Reading of stored positional lists, which may be shorter than the layout that reads them.
  /// </summary>
  internal static class ListExtensions {
    /// <summary>
    /// The item at the index, or the type's default (false for flags) past the list's end.
    /// </summary>
    public static T Get<T>(this IList<T> list, int index) {
      return index >= 0 && index < list.Count ? list[index] : default(T);
    }
  }
}
