using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.ProductInformation;
using GALVENO.Services.Concrete;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Structure;
using static GALVENO.StructModel.Structure.CheckMember;

namespace SyneLin.Services.Concrete.ServiceOne
{
    /// <summary>
    /// Splits a design member into check zones, with every position expressed as a fraction of the
    /// member length from 0 to 1.
    /// </summary>
    public static class CalculationsDmHelper
    {
		/// <summary>Gets the list of longitudinal positions of zones on design member.</summary>
		/// <param name="setup">The concrete setup.</param>
		/// <param name="dm">The design member.</param>
		/// <returns>The list of longitudinal positions of zones on design member.</returns>
		public static IList<double> GetZonesPositions(IConcSetup setup, ICompoundCheckMember1D dm)
        {
            // create zones
            double totalLen = CalculationsDmHelper.GetLength(dm);
            // A zero length would make every relative position a division by zero, so the member
            // is rejected outright.
            if (totalLen == 0)
            {
                throw new CalcServiceException(
                    ProductInformation.ProductVersionProvider.Get().ProductName + " cannot create zones for " + dm + ". Length of member is 0.");
            }

            // Capacity covers the zone positions plus the two ends; joint positions can still grow
            // it.
            List<double> zonePositions = new List<double>(dm.CheckZones.Count() + 2);
            zonePositions.Add(0.0);

            // position of each zone is added
            foreach (ICheckZone zone in dm.CheckZones)
            {
                CheckZoneOnDesignMember1D z1d = (CheckZoneOnDesignMember1D)zone;

                if (z1d != null)
                {
                    zonePositions.Add(z1d.Position);
                }
            }

            // get position of joint on design member and add it to the list of positions
            if (dm.Member as IDesignMember != null)
            {
                double len = 0;
                // Running sum of element lengths gives each joint as a fraction of the total, e.g.
                // elements 2 m and 3 m on a 5 m member add 0.4 and 1.0.
                foreach (IElement1D el in (dm.Member as IDesignMember).Members.SelectMany(m => (m as IMember1D).Elements1D))
                {
                    len += el.Length();

                    zonePositions.Add(len / totalLen);
                }
            }

            zonePositions.Add(1.0);
            // Joints often coincide with zone positions or the ends, so duplicates are dropped
            // before sorting; only exactly equal values merge.
            zonePositions = zonePositions.Distinct().ToList();
            zonePositions.Sort();

            // fill in zone positions that are too long

            // get important values
            double zoneLen = MaxZoneConstantStiffnessLength(setup, totalLen);
            int i = 1;
            while (i < zonePositions.Count)
            {
                // Gap converted from a fraction back to metres so it can be compared with the zone
                // length.
                double fillLengthGap = (zonePositions[i] - zonePositions[i - 1]) * totalLen;

                // check for too long parts
                if (fillLengthGap > zoneLen)
                {
                    // positions to be inserted
                    int fillInCount = (int)(fillLengthGap / zoneLen);

                    // A remainder means the plain quotient would leave parts longer than the
                    // limit, so one more part is used, e.g. a 2.5 m gap with a 1 m limit gives 3
                    // parts of about 0.83 m.
                    if (fillLengthGap % zoneLen != 0)
                    {
                        ++fillInCount;
                    }

                    double fillLenPart = (zonePositions[i] - zonePositions[i - 1]) / fillInCount;

                    // insert new positions
                    for (int j = 1; j < fillInCount; ++j)
                    {
                        // Each insert pushes the current end position one index up, so i is
                        // advanced to keep pointing at that end.
                        zonePositions.Insert(i, zonePositions[i - 1] + fillLenPart);
                        ++i;
                    }
                }

                ++i;
            }

            return zonePositions;
        }

		/// <summary>
		/// Gets MaxConstantStiffnessLength.
		/// </summary>
		/// <param name="setup">The concrete setup.</param>
		/// <param name="dmLength">The length of the design member.</param>
		/// <returns>MaxConstantStiffnessLength.</returns>
		private static double MaxZoneConstantStiffnessLength(IConcSetup setup, double dmLength)
        {
            int numOfZones = 10;
            double lenGap = 1;

            if (setup != null)
            {
                numOfZones = setup.InteractionDiagramCurveResolution;
                lenGap = setup.InteractionDiagramSeekerGap;
            }

            // Default is ten zones with a 1 m upper bound when no setup is given.
            double zoneLen = dmLength / numOfZones;

            // limit max Zone length
            zoneLen = Math.Max(0.1, zoneLen); // done so a gap is at least 0.1 m
            // Applied after the 0.1 m floor, so a user gap below 0.1 m still wins.
            zoneLen = Math.Min(lenGap, zoneLen); // done so a gap is at most the gap set by the user

            return zoneLen;
        }

		/// <summary>
		/// Gets the length of the design member.
		/// </summary>
		/// <param name="dm">The design memebr.</param>
		/// <returns>The length of the design member.</returns>
		private static double GetLength(ICompoundCheckMember1D dm)
        {
            if (dm.Member as IDesignMember != null)
            {
                return (dm.Member as IDesignMember).Members.Sum(m => (m as IMember1D).Length());
            }

            return 0d;
        }
    }
}
