/*
 * Joins two strings end to end with string.Concat, which treats null as empty; DiskConverter uses
 * it to put a URI path and its fragment back together.
 */
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;

namespace FrameModeler
{
  using SyneLin.OpenModel.Loads;
  using SyneLin.OpenModel.Materials;
  using SyneLin.OpenModel.Message;
  using SyneLin.OpenModel.Model;
  using PrideZa.Diagnostics;

  internal sealed class ActivatorInvoker
  {
    internal static readonly ActivatorInvoker nodePosition;
    internal static string RegisterFile(string first, string second) => string.Concat(first, second);
  }
}
