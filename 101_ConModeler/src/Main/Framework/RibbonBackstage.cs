/*
 * Backstage whose Escape key is ignored while the MainController's CloseBackstageCommand cannot
 * execute; all other keys go to the base handling.
 */
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace ConModeler.Main.Framework
{
	public class RibbonBackstage : RadRibbonBackstage
    {

        public RibbonBackstage()
        {
            // Looks up the style keyed by the base type, which a subclass would not pick up
            // implicitly.
            this.SetResourceReference(StyleProperty, typeof(RadRibbonBackstage));
        }

        protected override void HandleKey(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (this.DataContext is MainController mc)
                {
                    if (!mc.CloseBackstageCommand.CanExecute())
                    {
                        return;
                    }
                }
            }

            base.HandleKey(e);
        }
    }
}
