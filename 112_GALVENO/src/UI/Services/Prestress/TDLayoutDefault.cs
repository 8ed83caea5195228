/*
 * Reads and writes the layout strings kept in the Prestress application settings and saves them on
 * request; the default-layout flag always reads false and ignores assignments.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;

namespace GALVENO.UI.Services.Prestress
{
    public class TDLayoutDefault : ILayoutDefault
    {
        public TDLayoutDefault()
        {
        }

        public string AppLayout { get => Properties.Settings.Default.AppLayout; set => Properties.Settings.Default.AppLayout = value; }
        public string AppLayoutDefault { get => Properties.Settings.Default.AppLayoutDefault; }
        public bool UserWantsDefaultLayer { get => false; set { } }

        public void Save()
        {
            Properties.Settings.Default.Save();
        }
    }
}
