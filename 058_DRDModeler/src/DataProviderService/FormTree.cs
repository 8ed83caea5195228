/*
 * Holds a username and password as plain strings behind internal read-write properties with no
 * checks. Both stay null until set, and the debugger attributes make stepping skip the accessors.
 */
using System.Diagnostics;

namespace DRDModeler.DataProviderService
{
	internal class FormTree
	{
		private string password;

		private string username;

		internal string Password
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return password;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				password = value;
			}
		}

		internal string Username
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return username;
			}
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			set
			{
				username = value;
			}
		}

		public FormTree()
		{
		}
	}
}
