using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	using Analysis = GALVENO.Analysis;

	/// <summary>
	/// THe class used for HTML Protocol
	/// </summary>
	public class HtmlTablePrestressingAfterLongTermLosses : HtmlTable
	{
		
		/// <summary>
		/// One report row: a tendon and its stresses at up to seven times.
		/// </summary>
		private class HtmlTablePrestressingAfterLongTermLossesLineVM
		{
			private int tendon;
			private IList<double> stresses;
			public HtmlTablePrestressingAfterLongTermLossesLineVM(int tendon, IEnumerable<GALVENO.Concrete.SingleCheckProject.InputLoadInComponent> loads, IList<double> times)
			{
				this.tendon = tendon;
				stresses = new List<double>();
				// The list always holds exactly seven entries, padded with NaN, so Stress0 to
				// Stress6 are stable by index.
				for (int j = 0; j<7; j++)
				{
					if (j < times.Count())
					{
						var time = times[j];
						// Times are matched with IsEqual rather than ==, and the first matching
						// load wins if several share a time.
						var load = loads.FirstOrDefault(c => c.Time.IsEqual(time));
						if (load != null)
						{
							stresses.Add((load.LoadImpulse as InternalStress).X);
						}
						else
							stresses.Add(double.NaN);
					}
					else
						stresses.Add(double.NaN);
				}

				
			}

			public bool IsValid()
			{
				// A row is kept only if at least one time has a stress value.
				return stresses.Any(c => !double.IsNaN(c));
			}
			public string Tendon
            {
				get
                {
					return tendon.ToString();
                }
            }

			public double Stress0
			{
				get
				{
					if (stresses != null && stresses.Count > 0)
					{
						return stresses[0];
					}
					return double.NaN;
				}
			}

			public double Stress1
			{
				get
				{

					if (stresses != null && stresses.Count > 1)
					{
						return stresses[1];
					}
					return double.NaN;
				}
			}
			public double Stress2
			{
				get
				{
					if (stresses != null && stresses.Count > 2)
					{
						return stresses[2];
					}
					return double.NaN;
				}
			}
			public double Stress3
			{
				get
				{
					if (stresses != null && stresses.Count > 3)
					{
						return stresses[3];
					}
					return double.NaN;
				}
			}
			public double Stress4
			{
				get
				{
					if (stresses != null && stresses.Count > 4)
					{
						return stresses[4];
					}
					return double.NaN;
				}
			}
			public double Stress5
			{
				get
				{
					if (stresses != null && stresses.Count > 5)
					{
						return stresses[5];
					}
					return double.NaN;
				}
			}
			public double Stress6
			{
				get
				{
					if (stresses != null && stresses.Count > 6)
					{
						return stresses[6];
					}
					return double.NaN;
				}
			}
		}
		/// <summary>
		/// times holds at most seven values; any beyond the seventh get no column and no row value.
		/// </summary>
		private IList<InputLoadInComponent> loads;
		private IList<int> tendons;
		private IList<double> times;
		/// <summary>
		/// Initializes instance of the <see cref="HtmlTablePrestressingAfterLongTermLosses"/> class.
		/// </summary>
		/// <param name="loads">THe loads</param>
		/// <param name="tendons">The tendons</param>
		/// <param name="times">THe times</param>
		/// <param name="resources">The resources</param>
		public HtmlTablePrestressingAfterLongTermLosses(IList<InputLoadInComponent> loads, IList<int> tendons, IList<double> times, ResourceDictionary resources) : base(resources)
		{
			this.loads = loads;
			this.tendons = tendons;
			this.times = times;
		}

		/// <summary>
		/// Returns the Simple Table with all details.
		/// </summary>
		/// <returns></returns>
		public override SimpleTable Table()
		{
			// Returns null when there is nothing to show; callers then skip the table.
			if (loads == null || !loads.Any() || times == null || !times.Any())
				return null;


			var columnDefinitions = new List<TableColumnDefinition>();

			var tendonColumn = new TableColumnDefinition("Tendon", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Tendon, null);
			columnDefinitions.Add(tendonColumn);

			// One column per available time, with the converted time shown as the subscript of σ.
			// Column keys Stress0 to Stress6 must match the row property names.
			if(times.Count > 0)
			{
				string time = new TimeConverter().Convert(times[0], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress0", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}
			if (times.Count > 1)
            {
				string time = new TimeConverter().Convert(times[1], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress1", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}
			if (times.Count > 2)
			{
				string time = new TimeConverter().Convert(times[2], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress2", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}
			if (times.Count > 3)
			{
				string time = new TimeConverter().Convert(times[3], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress3", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}
			if (times.Count > 4)
			{
				string time = new TimeConverter().Convert(times[4], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress4", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}
			if (times.Count > 5)
			{
				string time = new TimeConverter().Convert(times[5], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress5", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}
			if (times.Count > 6)
			{
				string time = new TimeConverter().Convert(times[6], typeof(double), null, null).ToString();
				var StressColumn0 = new TableColumnDefinition("Stress6", ProtocolHelpersCs.WriteSubscriptValue("σ", time), new StressConverter());
				columnDefinitions.Add(StressColumn0);
			}

			var items = new List<object>();
			for (int i = 0; i < tendons.Count; i++)
			{
				// Only LongTermLoss loads that list this tendon count toward its row.
				var loadsForTendon = loads.Where(c => c.ComponentId.Contains(tendons[i]) && c.LoadType == Analysis.LoadType.LongTermLoss);
				var vm = new HtmlTablePrestressingAfterLongTermLossesLineVM(tendons[i], loadsForTendon, times);
				if (vm.IsValid())
					items.Add(vm);
			}
			// Null rather than an empty table when every tendon lacks data for these times.
			if (items.Count == 0)
				return null;


			return new SimpleTable(items, columnDefinitions);
		}

	}
}
