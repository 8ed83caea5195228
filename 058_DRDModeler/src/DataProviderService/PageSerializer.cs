/*
 * Stores two integer counters, Max and Available, without enforcing any relation between them.
 * Available may exceed Max or go negative, and both read zero after construction.
 */
using System.Diagnostics;

namespace DRDModeler.DataProviderService
{
	internal class PageSerializer
	{
		private int max;

		private int available;

		internal int Max
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return max;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				max = value;
			}
		}

		internal int Available
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return available;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				available = value;
			}
		}

		public PageSerializer()
		{
		}
	}
}
