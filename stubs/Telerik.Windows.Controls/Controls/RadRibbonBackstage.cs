// Stand-in for Telerik UI for WPF: the backstage of a ribbon, a list of pages of which one is shown;
// Escape closes it.
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadRibbonBackstage : System.Windows.Controls.TabControl
    {
        /// <summary>The ribbon whose backstage this is.</summary>
        internal RadRibbonView Ribbon { get; set; }

        internal void Close()
        {
            if (Ribbon != null)
                Ribbon.IsBackstageOpen = false;
        }

        protected virtual void HandleKey(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            HandleKey(e);
            if (!e.Handled)
                base.OnKeyDown(e);
        }
    }
}
