using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Concrete.Results;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// One row of the slab reinforcement summary, built from one uniform two-way slab bar group.
	/// </summary>
	public class ReinfLayersData
	{
		public ReinfLayersData()
		{
		}
		/// <summary>
		/// Gets or sets the Id of layer.
		/// </summary>
		/// <value>The index.</value>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the type layer.
		/// </summary>
		/// <value>The type layer.</value>
		public LayerResultType TypeLayer { get; set; }
		/// <summary>
		/// Gets or sets the diameter of a bar.
		/// </summary>
		/// <value>The diameter.</value>
		public double Diameter { get; set; }
		/// <summary>
		/// Gets or sets the number of bars.
		/// </summary>
		/// <value>The number of bars.</value>
		public double NumberOfBars { get; set; }
		/// <summary>
		/// Gets or sets the bars distance.
		/// </summary>
		/// <value>The bars distance.</value>
		public double BarsDistance { get; set; }
		/// <summary>
		/// Gets or sets the z elevation.
		/// </summary>
		/// <value>The z elevation.</value>
		public double ElevationZ { get; set; }
		/// <summary>
		/// Gets or sets the area.
		/// </summary>
		/// <value>The area.</value>
		public double Area { get; set; }
	}
	/// <summary>
	/// Reinf layers table for result.
	/// </summary>
	public class ReinfLayersTableForResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:ReinfLayersTableForResult"/> class.
		/// </summary>
		public ReinfLayersTableForResult()
		{
		}

		/// <summary>
		/// Creates table.
		/// </summary>
		/// <returns>The table.</returns>
		/// <param name="points">Points.</param>
		/// <param name="reinfSection">Reinf section.</param>
		public static IList<ReinfLayersData> CreateTable(IList<IResultComponentBase> points, IReinforcedSection reinfSection)
		{
            // An empty list, not null, is returned for missing input, so callers can bind it
            // directly.
            IList<ReinfLayersData> succes = new List<ReinfLayersData>();
            if (points == null || reinfSection == null)
                return succes;
            // Only uniform two-way slab groups are summarised; other longitudinal groups are
            // skipped.
            foreach (IReinfBarsGroupBase reinfG in reinfSection.LongReinf.Groups.Where(l => l is IReinfBarsGroupUniformTwoWaySlab))
            {
                int hasBars = 0;
                double areaCoef = 0.0;
                ReinfLayersData reinfData = new ReinfLayersData();
                foreach (IReinfBarBase bar in reinfG.Bars)
                {
                    // Result components carry the bar id offset by 20000, so id 20005 matches bar
                    // 5. Only bars with a result are counted.
                    if (points.Where(r => r is ResultReinforcementComponent && r.Id - 20000 == bar.Id).FirstOrDefault() != null)
                    {
                        // Area is summed over the matched bars, while diameter, elevation and
                        // layer type come from the last matched bar, so a group is assumed to hold
                        // one bar size at one level.
                        reinfData.Area += bar.As;
                        reinfData.Diameter = bar.Diameter;
                        reinfData.ElevationZ = bar.CentrePoint.Y;
                        // Bars above the section's zero axis form the top layer; bars at or below
                        // it, within 1E-10, form the bottom layer.
                        reinfData.TypeLayer = reinfData.ElevationZ.IsGreater(0, 1E-10) ? LayerResultType.Up : LayerResultType.Lo;
                        // Only the last matched bar's coefficient is kept, so all bars in a group
                        // are assumed to share it.
                        areaCoef = bar.AreaCoeff;
                        hasBars++;
                    }
                }
                // Groups with no matched bar are left out of the table.
                if (hasBars > 0)
                {
                    reinfData.Index = reinfG.Id;
                    reinfData.Area = reinfData.Area;
                    // Bar count is matched bars times the area coefficient, for example 4 bars at
                    // 2.5 give 10.
                    reinfData.NumberOfBars = hasBars * areaCoef;
                    // Spacing is the inverse of the count, so 10 bars give 0.1; a zero count
                    // yields 0 instead of dividing by zero.
                    reinfData.BarsDistance = reinfData.NumberOfBars.IsGreater(0, 1E-10) ? 1 / reinfData.NumberOfBars : 0;
                    succes.Add(reinfData);
                }

            }
            return succes;
		}
	}
}
