/*
 * Holds connection settings (username, password, IP text and port) as internal read-write
 * properties. Any string or any int, including a zero or negative port, is stored exactly as
 * given.
 */
using System.Diagnostics;

namespace DRDModeler.DataProviderService
{
	internal class PageManager
	{
		private string password;

		private string username;

		private string ip;

		/// <summary>
		/// The constructor assigns nothing, so Port reads 0 and the strings read null until a
		/// caller sets them.
		/// </summary>
		private int port;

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
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				username = value;
			}
		}

		internal string IP
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return ip;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				ip = value;
			}
		}

		internal int Port
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return port;
			}
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			set
			{
				port = value;
			}
		}

		public PageManager()
		{
		}
	}
}
