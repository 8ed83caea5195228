/*
 * Builds a summary table of initial-state internal forces, with rows grouped by time and component
 * type. Table collects the distinct times of the history components and calls TimeForces once for
 * concrete and once for tendon, giving one summed row per time for each. It then appends a total
 * row per time by adding those rows together, and sorts all rows by time. When reference points
 * are given, each force is also moved to the point stored for its time and shown in two extra
 * moment columns. SummaryHistoryComponentInitialVM is the row type whose property names the column
 * binding paths refer to.
 */
using CI.Common;
using CI.Common.InternalForceCommon;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlSummaryTableinitialStateOfCSS : HtmlTable
	{
		private IEnumerable<IHistoryComponentInitial> historyComponentInitials;
		/// <summary>
		/// Keyed by time. When null, the moved-moment columns are omitted and MovedForces keeps the
		/// value set in the row constructor.
		/// </summary>
		private IDictionary<double, Point> referencePoints;

		public HtmlSummaryTableinitialStateOfCSS(ResourceDictionary resources, IEnumerable<IHistoryComponentInitial> historyComponentInitials, IDictionary<double, Point> referencePoints) : base(resources)
		{
			this.historyComponentInitials = historyComponentInitials;
			this.referencePoints = referencePoints;
		}

		public override SimpleTable Table()
		{
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			TableColumnDefinition colComponentType = new TableColumnDefinition("ComponentType", Resources.ComponentType, null, null, true);
			TableColumnDefinition colTime = new TableColumnDefinition("Time", "Time", new TimeConverter());
			TableColumnDefinition colInternalForceN = new TableColumnDefinition("Forces.N", "N", new ForceConverter());
			TableColumnDefinition colInternalForceMy = new TableColumnDefinition("Forces.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter());
			TableColumnDefinition colInternalForceMz = new TableColumnDefinition("Forces.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter());
			TableColumnDefinition colCheckInternalForceMy = new TableColumnDefinition("MovedForces.My", ProtocolHelpersCs.WriteSubscriptValue("M", "y,cur"), new BendMomentConverter());
			TableColumnDefinition colCheckInternalForceMz = new TableColumnDefinition("MovedForces.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z,cur"), new BendMomentConverter());


			columns.Add(colComponentType);
			columns.Add(colTime);
			columns.Add(colInternalForceN);
			columns.Add(colInternalForceMy);
			columns.Add(colInternalForceMz);
			// These columns are added only when TimeForces can fill MovedForces, since both depend
			// on referencePoints being present.
			if (referencePoints != null)
			{
				columns.Add(colCheckInternalForceMy);
				columns.Add(colCheckInternalForceMz);
			}

			// Distinct compares times exactly, while rows are later matched to these times with
			// IsEqual.
			List<double> times = historyComponentInitials.Where(x => x != null).Select(c=> c.Time).Distinct().ToList();
			List<SummaryHistoryComponentInitialVM> collection = new List<SummaryHistoryComponentInitialVM>();
			List<SummaryHistoryComponentInitialVM> collectionToAdd = new List<SummaryHistoryComponentInitialVM>();
			// Concrete rows for every time are added first, then tendon rows. Reinforcement gets
			// no separate row here.
			TimeForces(collection, CssCompModelAttribute.Concrete, times);
			TimeForces(collection, CssCompModelAttribute.Tendon, times);
			
			// Example: with times {0, 28}, collection already holds 4 rows (concrete and tendon
			// for each time). This loop adds 2 total rows, giving 6 rows in all.
			for (int i = 0; i < times.Count; ++i)
			{
				SummaryHistoryComponentInitialVM vm;
				// The literal 0 converts implicitly to the attribute enum, so the total row
				// carries attribute value 0.
				vm = new SummaryHistoryComponentInitialVM(0, times[i]);
				foreach (var component in collection)
				{
					if (component.Time.IsEqual(times[i]))
					{
						vm.MovedForces = vm.MovedForces.Add(component.MovedForces);
						vm.Forces = vm.Forces.Add(component.Forces);
					}	
				}

				collectionToAdd.Add(vm);
			}
			// Totals are appended only after the loop, so they are never summed into themselves.
			collection.AddRange(collectionToAdd);

			// TimeForces adds a row for every time even when nothing matches, so this branch is
			// taken only when no times were found.
			if (collection.Count == 0)
			{
				return null;
			}

			// OrderBy is stable, so within one time the rows keep their order: concrete, tendon,
			// total.
			return new SimpleTable(collection.OrderBy(x => x.Time), columns);
		}

		/// <summary>
		/// For each time, builds one row for the given attribute. It sums every history entry whose
		/// component id maps to an attribute that is a subset of the requested one and whose time
		/// matches.
		/// </summary>
		private void TimeForces(List<SummaryHistoryComponentInitialVM> results, CssCompModelAttribute attribute, IList<double> times)
		{
			foreach (double time in times)
			{
				SummaryHistoryComponentInitialVM vm = new SummaryHistoryComponentInitialVM(attribute, time);
				foreach (IHistoryComponentInitial component in historyComponentInitials)
				{
					foreach (KeyHCI keyHCI in component.History.Keys)
					{
						if (component.History.TryGetValue(keyHCI, out IComponentInitial componentInitial) 
							&& CssCompModelAttributeHelper.AtributeAccordingToId(keyHCI.IdComponent).IsSubset(attribute) 
							&& keyHCI.Time.IsEqual(time))
						{
							Point point;

							// The reference point is looked up by the entry's exact time. If Move
							// returns null, the unmoved force is added instead.
							if (referencePoints != null && referencePoints.TryGetValue(keyHCI.Time, out point))
							{
								vm.MovedForces = vm.MovedForces.Add(ForceHelper.Move(componentInitial.CheckInternalForce, point) ?? componentInitial.CheckInternalForce);
							}

							// Forces accumulates whether or not a reference point was found,
							// unlike MovedForces.
							vm.Forces = vm.Forces.Add(componentInitial.CheckInternalForce);
						}
					}
				}
				results.Add(vm);
			}
		}
	}


	public class SummaryHistoryComponentInitialVM
	{
		private CssCompModelAttribute cssCompModelAttribute;
		private double time;

		public SummaryHistoryComponentInitialVM(CssCompModelAttribute cssCompModelAttribute, double time)
		{
			this.time = time;
			this.cssCompModelAttribute = cssCompModelAttribute;
			Forces = new InternalForce();
			MovedForces = new InternalForce();
		}

		/// <summary>
		/// Maps the attribute to a localized label. Any value not listed falls back to the literal
		/// "Unknown".
		/// </summary>
		public string ComponentType
		{
			get
			{
				if (cssCompModelAttribute == CssCompModelAttribute.Concrete)
				{
					return Resources.Concrete;
				}

				if (cssCompModelAttribute == CssCompModelAttribute.Reinforcement)
				{
					return Resources.Reinforcement;
				}

				if (cssCompModelAttribute == CssCompModelAttribute.Tendon)
				{
					return Resources.Tendon;
				}

				if (cssCompModelAttribute == CssCompModelAttribute.None)
				{
					return Resources.Total;
				}

				return "Unknown";
			}
		}

		public double Time
		{
			get
			{
				return time;
			}
		}

		public InternalForce Forces { get; set; }

		public InternalForce MovedForces { get; set; }
	}
}
