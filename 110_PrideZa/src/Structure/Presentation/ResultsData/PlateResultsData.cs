/*
 * Holds plate material limits and one result row per plate and load case. A row passes when its
 * maximum strain does not exceed the limit strain, while MaxSelector measures stress utilisation
 * instead.
 */
using System;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public sealed class PlateDesignData
    {
        public PlateDesignData()
        {
        }

        public double Fy { get; internal set; }

        public double LimitStrain { get; internal set; }

        public string MaterialName { get; internal set; }
    }

    public sealed class PlateResultData
    {
        public PlateResultData()
        {
        }

        /// <summary>
        /// Divides stress by limit stress, e.g. 180 / 235 ≈ 0.77; a zero LimitStress gives infinity
        /// or NaN rather than an exception.
        /// </summary>
        internal static Func<PlateResultData,double> MaxSelector = i => i.MaxStress / i.LimitStress;

        public string Group { get; set; }

        public int Id { get; set; }

        public double LimitStrain { get; set; }

        public double LimitStress { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        public string MaterialName { get; set; }

        public double MaxStrain { get; set; }

        public double MaxStress { get; set; }

        public string Name { get; set; }

        public bool Status
        {
            get
            {
                return this.MaxStrain <= this.LimitStrain;
            }
        }

        /// <summary>Whether the plate passes: its Status.</summary>
        public bool IsFine => this.Status;

        public double Thickness { get; set; }

        /// <summary>
        /// Rows are equal when Group, load case and plate id all match; the other values are
        /// ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            PlateResultData item = obj as PlateResultData;
            if (item == null)
            {
                return false;
            }
            return item.Group == this.Group && item.LoadCaseId == this.LoadCaseId && item.Id == this.Id;
        }

        public override int GetHashCode()
        {
            // Calls Group.GetHashCode directly, so hashing needs a non-null Group even though
            // Equals accepts a null one.
            return Group.GetHashCode() ^ LoadCaseId ^ Id;
        }
    }
}
