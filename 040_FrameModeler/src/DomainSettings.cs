using FrameModeler.DataModel.Holders;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Guid;
using SyneLin.OpenModel.Tool;
using SyneLin.WsBase;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  /// <summary>
  /// Holds a single shared static instance, exposed through the nodePosition field.
  /// </summary>
  internal sealed class DomainSettings
  {
    protected internal static readonly DomainSettings nodePosition;
    internal static string RegisterFile(System.UriBuilder builder) => builder.Path;
  }
}
