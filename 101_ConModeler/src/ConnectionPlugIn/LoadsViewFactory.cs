/*
 * Builds ribbon controls that depend on the design code; only CodeType.American adds anything, an
 * AmericanCodeGroup bound to the loads view model, and other codes get an empty list.
 */
using System.Collections.Generic;
using System.Windows;
using SyneLin.WsLibCssService;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  class LoadsViewFactory
  {
    public LoadsViewFactory() {  }

    public static IList<Control> CreateCodeDependentRibbon(CodeType designCode, TaskLoadsVM context)
    {
      List<Control> ret = new List<Control>();

      if (designCode == CodeType.American)
        AddRibbonControls_American(ret, context);

      return ret;
    }

    private static void AddRibbonControls_American(List<Control> trg,TaskLoadsVM context)
    {
      AmericanCodeGroup dg = new AmericanCodeGroup();
      dg.DataContext = context;

      trg.Add(dg);
    }

  }
}
