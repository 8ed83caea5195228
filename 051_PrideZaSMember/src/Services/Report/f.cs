using System;

namespace PrideZa.SMember.Services.Report
{
	/// <summary>
	/// A row of the report's project settings table: the setting's name, its value and its unit, read by
	/// the table's columns in that order.
	/// </summary>
	public class f<T1, T2, T3> : Tuple<T1, T2, T3>
	{
		public f(T1 item1, T2 item2, T3 item3)
			: base(item1, item2, item3)
		{
		}
	}
}
