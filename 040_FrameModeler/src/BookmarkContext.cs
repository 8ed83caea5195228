/*
 * Looks up a method by name and binding flags with Type.GetMethod, which returns null when nothing
 * matches; DiskConverter uses it with Static and Public flags on the loaded object's type.
 */
namespace FrameModeler
{
  using SyneLin.OpenModel;
  using SyneLin.OpenModel.Model;
  using SyneLin.OpenModel.Interface;
  using PrideZa.Diagnostics;

  using FrameModeler.GlobalSolution.DataModel;
  using FrameModeler.ResultDevice;

  internal sealed class BookmarkContext
  {
    protected internal static readonly BookmarkContext nodePosition;
    internal static System.Reflection.MethodInfo RegisterFile(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetMethod(name, flags);
  }
}
