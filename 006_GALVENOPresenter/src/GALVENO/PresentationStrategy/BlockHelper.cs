// The draw strategies of the 3D renderer. The renderer (the 3D viewer) is not rebuilt: a block is
// a shape that the viewer draws many times (a bolt, a load or support arrow, a reinforcement bar);
// registering it keeps its name and colour in the viewport's block table, so nothing is drawn to a
// screen.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using CI.GraphicModel;

namespace GALVENO.PresentationStrategy
{
  /// <summary>
  /// Registers the blocks that the presenters' entities refer to in a viewport. A block registered
  /// again takes the new colour, so a changed palette shows on the next drawing.
  /// </summary>
  public static class BlockHelper
  {
    private static readonly ConditionalWeakTable<IViewport, Dictionary<string, Color>> BlockTables =
      new ConditionalWeakTable<IViewport, Dictionary<string, Color>>();

    public static void RegisterBoltEntities(IViewport viewport, Color boltColor)
    {
      Register(viewport, "Bolt", boltColor);
      Register(viewport, "BoltHead", boltColor);
      Register(viewport, "BoltNut", boltColor);
    }

    public static void RegisterArrowEntities(IViewport viewport, Color loadColor, Color supportColor)
    {
      Register(viewport, "LoadArrow", loadColor);
      Register(viewport, "LoadDoubleArrow", loadColor);
      Register(viewport, "SupportArrow", supportColor);
      Register(viewport, "SupportDoubleArrow", supportColor);
    }

    public static void RegisterReinforcementEntities(IViewport viewport, Color longitudinalColor, Color stirrupColor, Color anchorageColor, Color tendonColor)
    {
      Register(viewport, "ReinforcementLongitudinal", longitudinalColor);
      Register(viewport, "ReinforcementStirrup", stirrupColor);
      Register(viewport, "ReinforcementAnchorage", anchorageColor);
      Register(viewport, "ReinforcementTendon", tendonColor);
    }

    /// <summary>
    /// The bolts of the check results are drawn in the colours of a passed and a failed check.
    /// </summary>
    public static void RegisterCheckBoltEntities(IViewport viewport)
    {
      Register(viewport, "CheckBoltOk", Colors.Green);
      Register(viewport, "CheckBoltFailed", Colors.Red);
    }

    private static void Register(IViewport viewport, string blockName, Color color)
    {
      BlockTables.GetOrCreateValue(viewport)[blockName] = color;
    }
  }
}
