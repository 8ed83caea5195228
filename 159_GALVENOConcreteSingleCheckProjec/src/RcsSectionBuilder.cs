/*
 * Scales load factors inside a load combination tree and logs exceptions. ScaleCombiItems walks
 * the combination recursively and multiplies the factor of each action load case by a ratio.
 * LogExceptionChain logs the messages of an exception and its inner exceptions, then the stack
 * trace.
 */
using PrideZa.Diagnostics;
using CI.Common;
using System;
using GALVENO.StructModel.Loading;
using CI.SingleCheckProject.Data;
using System.Linq;
using CI.ConcreteResults;
using CI.ConcCalculationsEc2;
using CI.BasicTypes;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	public partial class RcsSectionBuilder
	{
		/// <summary>
		/// Factors change in place, so repeated calls compound: a factor of 1.35 scaled by 0.5
		/// twice becomes 0.3375.
		/// </summary>
		private static void ScaleCombiItems(ICombiInput cb, double r)
		{
			foreach (ICombiItem item in cb.Items)
			{
				if (item.Type == CombiItemType.ECombiInputType)
				{
					ICombiInput cb1 = item as ICombiInput;
					if (cb1 != null)
					{
						ScaleCombiItems(cb1, r);
					}
				}
				else if (item.Type == CombiItemType.ELoadItemType)
				{
					ILoadCase lc = (item as ILoadCase);
					if (lc != null)
					{
						// Load cases of any other loading type keep their factor.
						if (lc.LoadingType == LoadingType.Action)
						{
							item.Factor = item.Factor * r;
						}
					}
				}
			}
		}

		static private void LogExceptionChain(Exception ex, string arg)
		{
			{
				string s = ex.Message;

				Exception iex = ex.InnerException;
				// Each inner message goes on its own line, outermost first.
				while (iex != null)
				{
					s = string.Format("{0}\r\n{1}", s, iex.Message);
					iex = iex.InnerException;
				}
				logger.LogError(string.Concat(arg, ": ", s), null);
				// Only the outer exception's stack trace is logged.
				logger.LogError(string.Concat(arg, " stacktrace: ", ex.StackTrace), null);
			}; 
		}
	}
}
