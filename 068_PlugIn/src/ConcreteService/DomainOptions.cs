/*
 * Holds the plug-in's licensing configuration as plain properties that implement
 * SyneLin.LTools.IConfig. These cover a license type, lists of disabled and client module IDs, a
 * flag for checking modules, a dialog flag, a license key and a HASP key address. Every property
 * is a bare get/set over a private field with no validation. The constructor passes this instance
 * to six helper calls along with the starting values: two new empty lists, 0, null and false
 * twice.
 */
using System.Collections.Generic;

using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace PlugIn.ConcreteService {
	internal class DomainOptions : SyneLin.LTools.IConfig {
		#region Constructor
		/// <summary>
		/// The debugger attributes make the debugger step over this constructor.
		/// </summary>
		[DebuggerNonUserCode, DebuggerStepThrough]
		internal DomainOptions() {
			AddinList.SearchDevice(this, new List<int>());
			EmulatorService.SearchDevice(this, new List<int>());
			AssistantInvoker.SearchDevice(this, 0);
			OptionsTree.SearchDevice(this, null);
			AssemblyStack.SearchDevice(this, false);
			PathSettings.SearchDevice(this, false);
		}
		#endregion //end


		#region License
		/// <summary>
		/// Backing field for LType; any int is accepted.
		/// </summary>
		private int parentKeywords;
		public int LType {
			get {
 return this.parentKeywords;
}
			set {
 this.parentKeywords=value;
}
		}
		#endregion

		#region Disabled
		// Seznam zakazanych modulu
		private System.Collections.Generic.List<int> generatorPosition;
		/// <summary>
		/// The setter stores the list reference it is given without copying it, so later changes by
		/// the caller show through this property.
		/// </summary>
		public System.Collections.Generic.List<int> Disabled{
			get {
 return this.generatorPosition;
}
			set {
 this.generatorPosition=value;
}
		}
		#endregion

		#region Modules
		// Seznam modulu v klientovi
		private System.Collections.Generic.List<int> logInitialized;
		/// <summary>
		/// Stored by reference like Disabled; a null assigned here stays null.
		/// </summary>
		public System.Collections.Generic.List<int> CModules{
			get {
 return this.logInitialized;
}
			set {
 this.logInitialized=value;
}
		}
		#endregion

		#region UseCModules
		// Zda se ma kontrolvat moduly
		private bool queryID;
		public bool UseCModules{
			get {
 return this.queryID;
}
			set {
 this.queryID=value;
}
		}
		#endregion

		#region ShowDlg
		private bool pathCollection;
		public bool ShowDlg{
			get {
 return this.pathCollection;
}
			set {
 this.pathCollection=value;
}
		}
		#endregion

		#region Key
		// Licencni klic
		private string lastGenerator;
		/// <summary>
		/// The key and the address below are kept as given, with no trimming or format check.
		/// </summary>
		public string Key {
			get {
 return this.lastGenerator;
}
			set {
 this.lastGenerator=value;
}
		}

		#endregion key

		#region HaspKeyAddress
		// Adresa universalniho klice HASP
		private string handlerHeader;
		public string HaspKeyAddress {
			get {
 return this.handlerHeader;
}
			set {
 this.handlerHeader=value;
}
		}
		#endregion
	} // DomainOptions
} // PlugIn.ConcreteService
