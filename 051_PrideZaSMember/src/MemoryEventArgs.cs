using System.Diagnostics;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using PrideZa.SMember;
using SyneLin.LTools;

namespace PrideZa.SMember
{
	/// <summary>
	/// Class represents the configuration
	/// </summary>
	internal class MemoryEventArgs : IConfig
	{
		/// <summary>
		/// The constructor starts both lists empty, sets the integer to 0, the string to null and
		/// both flags to false, so that no collection is ever null after construction.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal MemoryEventArgs()
		{
			StubScope.UpdateDirectory(this, new List<int>());
			OptionsDesigner.UpdateDirectory(this, new List<int>());
			OutlineDesigner.UpdateDirectory(this, 0);
			FunctionToken.UpdateDirectory(this, null);
			AddinEditor.UpdateDirectory(this, false);
			IconScope.UpdateDirectory(this, false);
		}

		/// <summary>
		/// Gets the type of the l.
		/// </summary>
		/// <value>
		/// The type of the l.
		/// </value>
		public int LType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the disabled.
		/// </summary>
		/// <value>
		/// The disabled.
		/// </value>
		public List<int> Disabled
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the c modules.
		/// </summary>
		/// <value>
		/// The c modules.
		/// </value>
		public List<int> CModules
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use c modules].
		/// </summary>
		/// <value>
		///   <c>true</c> if [use c modules]; otherwise, <c>false</c>.
		/// </value>
		public bool UseCModules
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [show dig].
		/// </summary>
		/// <value>
		///   <c>true</c> if [show dig]; otherwise, <c>false</c>.
		/// </value>
		public bool ShowDlg
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		/// <value>
		/// The key.
		/// </value>
		public string Key
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the hasp key address.
		/// </summary>
		/// <value>
		/// The hasp key address.
		/// </value>
		public string HaspKeyAddress
		{
			get;
			set;
		}
	}
}
