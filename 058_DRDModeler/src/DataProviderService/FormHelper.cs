using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DRDModeler.DataProviderService
{
	/// <summary>
	/// Fixed licence client settings. All values are set in the constructor and never change
	/// afterwards.
	/// </summary>
	internal class FormHelper
	{
		/// <summary>
		/// Underlying values are 0 to 3 in declaration order, so reordering changes them.
		/// </summary>
		internal enum MenuService
		{
			Internet,
			Relay,
			LanDaemon,
			Passive
		}

		private readonly bool @lock;

		private readonly string clientId;

		private readonly string nextCaption;

		private readonly string uriAvailable;

		private readonly string handlerToken;

		private readonly string sessionCount;

		private readonly string propStoreLength;

		private readonly int customerId;

		private readonly int productId;

		private readonly uint securityX;

		private readonly uint securityY;

		private readonly uint securityZ;

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal FormHelper()
		{
			customerId = 5099;
			productId = 100;
			// With these values, CalculateSecurityOffSet(r, X, Y, Z) returns 100 to 399, since the
			// modulo part is 0 to 299.
			securityX = 100u;
			securityY = 700u;
			securityZ = 300u;
			// ForceReg is always false.
			@lock = false;
			nextCaption = QueueInvoker.ShowOptions(92);
		}

		internal bool ForceReg
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return @lock;
			}
		}

		internal string ClientID
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return clientId;
			}
		}

		internal string LicenseMode
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return nextCaption;
			}
		}

		internal string DaemonIP
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return uriAvailable;
			}
		}

		internal string DaemonPort
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return handlerToken;
			}
		}

		internal string DaemonUser
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return sessionCount;
			}
		}

		internal string DaemonPass
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return propStoreLength;
			}
		}

		internal int CustomerID
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return customerId;
			}
		}

		internal int ProductID
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return productId;
			}
		}

		internal uint X
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return securityX;
			}
		}

		internal uint Y
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return securityY;
			}
		}

		internal uint Z
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return securityZ;
			}
		}
	}
}
