/*
 * A plain data holder for one nonconformity: header text, details text and an integer severity.
 */
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class NonconformityVM
	{
        public NonconformityVM() { }

        public string Header { get; set; }
        public string Details { get; set; }
        public int Severity { get; set; }
    }
}
