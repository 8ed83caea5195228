/*
 * Holds the per-section results of one element between Begin and End and reduces them to one
 * extreme value.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Structure.Results
{
	public class Element1DResult
	{
		public int FemElementId
		{
			get;
			set;
		}

		public IList<CssResult> CssResults { get; set; } = new List<CssResult>();

		public double Begin
		{
			get;
			set;
		}

		public double End
		{
			get;
			set;
		}

		public int MeshId
		{
			get;
			set;
		}               

        #region Max, Min Value

        /// <summary>
        /// Each result's own extreme is picked with the same maximum flag, and NaN results are
        /// skipped. The method returns NaN when the list is empty or every value is NaN. With
        /// values 3, NaN and 5 it returns 5 for maximum and 3 for minimum.
        /// </summary>
        public float GetValue(CheckValueType valueType, bool maximum)
        {
            float value = float.NaN;
            foreach (CssResult r in CssResults)
            {
                float rValue = r.GetValue(valueType, maximum);
                if (!float.IsNaN(rValue))
                {
                    if (float.IsNaN(value))
                    {
                        value = rValue;
                    }
                    else if (maximum)
                    {
                        value = System.Math.Max(value, rValue);
                    }
                    else
                    {
                        value = System.Math.Min(value, rValue);
                    }
                }
            }
            return value;
        }        
        #endregion
	}
}
