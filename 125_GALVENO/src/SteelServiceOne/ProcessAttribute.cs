using System.Runtime.InteropServices;
using System.Text;

namespace GALVENO.SteelServiceOne {
	/// <summary>
	/// Wraps the Win32 INI-file calls for the single file path given to the constructor.
	/// </summary>
	class ProcessAttribute {
		internal string parentValues;

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		static extern long GenerateDialog(string section, string key, string value, string filePath);

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		static extern int GenerateDialog(string section, string key, string defaultValue, StringBuilder result, int size, string filePath);

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        internal ProcessAttribute(string filePath) {
			
			this.parentValues = filePath;
		}
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        internal void GenerateDialog(string section, string key, string value) {
			
			GenerateDialog(section, key, value, this.parentValues);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        internal string GenerateDialog(string section, string key) {
			
			// GetPrivateProfileString truncates any longer value to fit the 255-character buffer,
			// and a missing key yields the "" default.
			StringBuilder result = DomainTable.SearchProcess(255);
			GenerateDialog(section, key, "", result, 255, this.parentValues);
			return PathOptions.SearchProcess(result);
        }
    }
}
