using System.Reflection;
using CI.GraphicModel;

namespace CI.EyeshotStarter
{
  /// <summary>
  /// Lets a view's commands call a viewport's method by its name.
  /// </summary>
  public static class ViewportHelper
  {
    /// <summary>
    /// Calls the public method without parameters named <paramref name="methodName"/> on the viewport;
    /// false when it has none of that name.
    /// </summary>
    public static bool InvokeMethod(IViewport viewport, string methodName)
    {
      if (viewport == null || string.IsNullOrEmpty(methodName))
        return false;
      MethodInfo method = viewport.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
      if (method == null)
        return false;
      method.Invoke(viewport, null);
      return true;
    }
  }
}
