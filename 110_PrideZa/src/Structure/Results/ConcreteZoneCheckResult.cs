/*
 * Wraps one overall check result for a stretch of a section, from ZoneBegin to ZoneEnd, and serves
 * it through the check-result interfaces. The constructor stores the stretch, the overall result,
 * the section id and a map from single results to load ids. Result, CheckValue, LimitCheckValue,
 * NonConformityInSection and Check forward to the stored result and fall back to fixed values when
 * it is null. GetResult picks one calculator's entry out of the overall result, and GetLoadId
 * finds the load id mapped to such an entry.
 */
namespace PrideZa.Structure.Results
{
	using CI.DataModel;
    using GALVENO.Results;
    using GALVENO.Results.Checks;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.NonConformity;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ConcreteZoneCheckResult : PersistentBase, IResultCheckBase, IConcreteZoneCheckResult
    {
        double zoneBegin;
        public double ZoneBegin{
			get{
				return zoneBegin;
			}set{
				zoneBegin = value;
			}
		}

        double zoneEnd;
        public double ZoneEnd{
			get{
				return zoneEnd;
			}set{
				zoneEnd = value;
			}
		}
        public IResultCheckBase OveralResult
        {
            get
            {
                return result;
            }
        }

        public int SectionId { get { return sectionId; } }
        IResultCheckBase result;
        int sectionId;

        /// <summary>
        /// No argument is checked, and the map is stored by reference rather than copied, so later
        /// changes made by the caller show up in GetLoadId.
        /// </summary>
        public ConcreteZoneCheckResult(double zoneBegin, double zoneEnd, IResultCheckBase result, int sectionId, IDictionary<IResultCheckBase, int> mapResultLoad)
        {
            this.zoneBegin = zoneBegin;
            this.zoneEnd = zoneEnd;
            this.result = result;
            this.sectionId = sectionId;
            this.mapResultLoad = mapResultLoad;
        }

        public IResultCheckBase GetResult(Guid calculatorId)
        {
            // This needs the overall result to be a ResOverallCheck. It returns the first
            // available result whose CalculatorId matches, or null if none matches.
            return (result as ResOverallCheck).AllAvailableResult.FirstOrDefault(c => c.CalculatorId == calculatorId);
        }

        IDictionary<IResultCheckBase, int> mapResultLoad;
        public int GetLoadId(IResultCheckBase result)
        {
            // The lookup uses the dictionary's own key comparison, so the entry passed in must be
            // the same key object or compare equal to it.
            if (mapResultLoad.TryGetValue(result, out int liLoad))
            {
                return liLoad;
            }

            // A return of -1 means the result has no load id in the map.
            return -1;
        }


        public CheckResult Result
        {
            get
            {
                // With no overall result the zone reports UnSet rather than a pass or a fail.
                if (result != null)
                    return result.Result;
                return CheckResult.UnSet;
            }     
        }

        public double CheckValue
        {
            get
            {
                // With no overall result both CheckValue and LimitCheckValue read 0.
                if (result != null)
                    return result.CheckValue;
                return 0;
            }
        }

        public double LimitCheckValue
        {
            get
            {
                if (result != null)
                    return result.LimitCheckValue;
                return 0;
            }
        }

        public virtual INonConformityInSection NonConformityInSection
        {
            get
            {
                if (result != null)
                    return result.NonConformityInSection;
                return null;
            }
        }

        public Guid CalculatorId
        {
            get
            {
                // A zone has no single calculator, so reading this throws; use GetResult with an
                // id to reach one calculator's result.
                throw new NotSupportedException();
            }
            set
            {
                // A zone has no calculator of its own, so none can be set either.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The names the member app's result views read the zone by.
        /// </summary>
        public double Start => ZoneBegin;

        public double End => ZoneEnd;

        /// <summary>
        /// OverallCheck and MainResult both return the same stored overall result as OveralResult.
        /// </summary>
        public IResultCheckBase OverallCheck => OveralResult;

        public IResultCheckBase MainResult => OveralResult;

        public IResultCheckBase GetCheckResult(Guid calculatorId) => GetResult(calculatorId);

        public CalculationType Check
        {
            get
            {
                // With no overall result, Check defaults to ConcreteCSS.
                if (result != null)
                    return result.Check;
                return CalculationType.ConcreteCSS;
            }
        }
    }
    
}
