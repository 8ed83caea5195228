using System.Windows;

namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// A report table: a subclass builds its SimpleTable from its data and the resources of the
    /// chapter that holds it.
    /// </summary>
    public abstract class HtmlTable
    {
        protected ResourceDictionary resources;

        protected HtmlTable(ResourceDictionary resources)
        {
            this.resources = resources;
        }

        public abstract SimpleTable Table();
    }
}
