using System;
using System.Windows.Controls;
using SyneLin.Common;
using SyneLin.Common.PlugIn;

namespace SyneLin.PlugIn.Framework
{
    /// <summary>
    /// The plug-in bootstrapper of a dialog: it shows the actual plug-in's main view in the
    /// dialog's area.
    /// </summary>
    public class PlugInBootstrapper2 : PlugInBootstrapper
    {
        private readonly ContentControl myArea;

        public PlugInBootstrapper2(ContentControl area, IWsPipe service, Type[] plugIns, LayoutSetup setup)
            : base(service, plugIns, setup)
        {
            myArea = area;
        }

        protected override void ShowPlugIn(IPlugIn plugIn)
        {
            myArea.Content = plugIn.MainView;
        }

        public override void Dispose()
        {
            myArea.Content = null;
            base.Dispose();
        }
    }
}
