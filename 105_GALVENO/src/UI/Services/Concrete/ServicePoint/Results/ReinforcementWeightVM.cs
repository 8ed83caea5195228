/*
 * Computes the reinforcement mass of a reinforced section and exposes it per metre of a member or
 * per square metre of a slab, plus its ratio to the section area. All the work happens inside
 * IsWeigthOK, which runs on each read of WeightOK. It resets the area and unit label, picks the
 * reference area, then sums longitudinal, bent-up, stirrup and looped-bar masses into fields. The
 * other properties only read those fields, so WeightOK must be read first. A second class pairs a
 * vertex with its list position and the components it lies in.
 */
using System;
using System.Linq;
using System.Text;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Services;
using CI.Geometry2D;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    public class ReinforcementWeightVM
    {
        private IReinforcedSection reinfSection;
        private double cssArea;
        private double reinfWeight;
        private double bentupWeight;
        private double stirrupWeight;

        public ReinforcementWeightVM(IReinforcedSection reinfSection)
        {
            this.reinfSection = reinfSection;
            // NaN marks "no bent-up bars", which is different from a sum of zero, so TotalWeight
            // can leave the term out.
            bentupWeight = double.NaN;
        }

        /// <summary>
        /// Each read recomputes every weight field and cssArea, and overwrites ReinfMassUnit.
        /// </summary>
        public bool WeightOK => IsWeigthOK();

        //  hmotnost v [kg] pro 1 m2 průřezu
        public double ReinfWeight => reinfWeight;

        public double BentUpWeight => bentupWeight;

        public double StirrupWeight => stirrupWeight;

        /// <summary>
        /// Total mass in kg for 1 m2 of CSS
        /// </summary>
        public double TotalWeight
        {
            get
            {
                // Adding the NaN marker would make the whole total NaN, so it is skipped when no
                // bar group had bent-up bars.
                if (double.IsNaN(bentupWeight))
                    return reinfWeight + stirrupWeight;
                else return reinfWeight + bentupWeight + stirrupWeight;
            }
        }

        /// <summary>
        /// Total reinforcement mass in Concr.
        /// </summary>
        public double TotalWeightInConcr
        {
            get
            {
                //  IsWeigthOK() is called from outside before calling TotalWeightInConcr - and the method IsWeigthOK() computes internally the cssArea
                return TotalWeight / cssArea;
            }
        }

        //  unit label of the reinforcement mass
        public string ReinfMassUnit { get; set; }

        private bool IsWeigthOK()
        {
            cssArea = 0;
            // The base unit sign comes from the mass converter. It is wrapped below as "[ sign/m2
            // ]" for slabs or "[ sign/m ]" for members.
            ReinfMassUnit = (string)new CI.Common.UnitConverters.MassConverter().Convert(1.0, typeof(Double), "signOnly", null);

            if (reinfSection == null)
                return false;

            // For a two-way slab the reference is SlabThickness when the section is 2D, otherwise
            // the CSS area if it has components. If neither applies, cssArea stays 0 and the
            // method returns false.
            if (reinfSection.TwoWaySlabSection())
            {
                //  dle standardu EC2 je výztuž stanovována pro 1 m2, proto nevratím osamocenou hmotnost ale hmotnost pro 1 m2
                if (reinfSection is IReinforcedSection2D reinfSect2D)
                {
                    cssArea = (reinfSection as IReinforcedSection2D).SlabThickness;
                }
                else if (reinfSection.CrossSection != null && reinfSection.CrossSection.Components.Items.Count > 0)
                {
                    cssArea = reinfSection.CrossSection.CssCharact.A;
                }
                ReinfMassUnit = "[ " + ReinfMassUnit + "/m2 ]"; // "kg/m2";
            }
            else
            {
                //  U 1D vypocet pouziji skutecnou plochu prurezu
                if (reinfSection.CrossSection == null || reinfSection.CrossSection.Components.Items == null || reinfSection.CrossSection.Components.Items.Count < 1)
                    return false;
                cssArea = reinfSection.CrossSection.CssCharact.A;
                ReinfMassUnit = "[ " + ReinfMassUnit + "/m ]"; // "kg/m";
            }

            //  podelna vyztuz
            reinfWeight = 0.00d;
            bentupWeight = double.NaN;
            if (reinfSection.LongReinf != null)
            {
                foreach (var barGr in reinfSection.LongReinf.Groups)
                {
                    // A group holding any bent-up bar is summed bar by bar, so straight and
                    // bent-up masses go to separate totals. Other groups are weighed as a whole.
                    if (barGr.Bars.Any(b => b.BentUpBar))
                    {
                        foreach (var bar in barGr.Bars)
                        {
                            if (bar.Material != null)
                            {
                                // Bar area times unit mass. For example, a diameter of 0.02 gives
                                // 3.14e-4, and at a unit mass of 7850 that is about 2.47 per
                                // metre.
                                var mass = Math.PI * Math.Pow(bar.Diameter, 2) / 4 * bar.Material.UnitMass;
                                if (bar.BentUpBar)
                                {
                                    // Bent-up mass is spread over BentUpDistance. The 2.47 above
                                    // at a distance of 0.2 becomes about 12.3. A zero distance
                                    // keeps the unscaled mass.
                                    mass = !(GALVENO.Extension.IsZero(bar.BentUpDistance, 1e-06)) ?  mass / bar.BentUpDistance : mass;
                                    bentupWeight = double.IsNaN(bentupWeight)? mass : bentupWeight + mass;
                                }
                                else
                                    reinfWeight += mass;
                            }
                        }
                    }
                    else
                    {
                        // The first bar's material stands for the whole group, and its unit mass
                        // multiplies the group's total layer area.
                        IReinfBarBase bar = barGr.Bars.FirstOrDefault();
                        if (bar != null)
                        {
                            IMaterial mtrl = bar.Material;
                            if (mtrl != null)
                                reinfWeight += barGr.GetAllBarsLayerArea() * mtrl.UnitMass;
                        }
                    }
                }
            }

            stirrupWeight = 0;
            if (reinfSection.ShearReinf != null)
            {
                foreach (IOneStirrup stirrup in reinfSection.ShearReinf.Stirrups)
                {
                    //  stirrup
                    if (stirrup.BaseDistance.IsGreater(0, 0.001) && stirrup.Material != null)
                    {
                        IPolyLine2D stRefShape = reinfSection.ShearReinf.CreateStirrupShape(stirrup, false);
                        if (stRefShape != null)
                            stirrupWeight += Math.PI * Math.Pow(stirrup.Diameter, 2) / 4 * stRefShape.Length * stirrup.Material.UnitMass / stirrup.BaseDistance;
                    }
                }
                //  looped bars
                foreach (var lBars in reinfSection.ShearReinf.LoopedBars)
                {
                    if (lBars.BarsDistanceSecondDir.IsGreater(0, 0.001) && lBars.Material != null)
                    {
                        if (lBars is IShearLoopedBars2D newShear2D)
                        {
                            // Shapes are rebuilt against the result of Clone(). When that result
                            // has no cross-section, it is given a rectangle of width 1 with the
                            // slab's thickness and material.
                            var reinfSect = reinfSection.Clone();
                            IReinforcedSection rs = reinfSect as IReinforcedSection;
                            if(rs.CrossSection == null)
                            {
                                rs.CrossSection = (new GALVENO.StructModel.Libraries.CrossSection.CssFactory(new GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN(null), null)).CreateRectangleTwoWaySlab(1, (reinfSection as IReinforcedSection2D).SlabThickness, (reinfSection as IReinforcedSection2D).Material);
                            }
                            newShear2D.UpdateBarShapes((reinfSect as IReinforcedSection));
                            IOneLoopedBar bar1 = newShear2D.Bars.FirstOrDefault();
                            // Both spacings must be non-zero because the mass is divided by each,
                            // giving mass per square metre scaled by AreaCoeff.
                            if (bar1 != null && bar1.Shape != null
                                && !(GALVENO.Extension.IsZero(lBars.BarsDistanceFirstDir, 0.001))
                                && !(GALVENO.Extension.IsZero(lBars.BarsDistanceSecondDir, 0.001))
                                )
                                stirrupWeight += Math.PI * Math.Pow(lBars.Diameter, 2) / 4 * bar1.Shape.Length * lBars.Material.UnitMass * bar1.AreaCoeff/lBars.BarsDistanceFirstDir/lBars.BarsDistanceSecondDir;
                        }
                        else
                        {
                            // In the 1D case one bar's mass is multiplied by the bar count and
                            // divided only by the second-direction spacing.
                            IOneLoopedBar bar1 = lBars.Bars.FirstOrDefault();
                            if(bar1 != null && bar1.Shape != null)
                                stirrupWeight += Math.PI * Math.Pow(lBars.Diameter, 2) / 4 * bar1.Shape.Length * lBars.Material.UnitMass * lBars.Bars.Count * bar1.AreaCoeff / lBars.BarsDistanceSecondDir;
                        }
                    }
                }
            }

            // The result is valid only when the area exceeds 1e-10 and the total mass exceeds
            // 1e-6. An empty section therefore reports false.
            return cssArea.IsGreater(0, 1e-10) && TotalWeight.IsGreater(0, 1e-6);
        }
    }

    /// <summary>
    /// Plain holder for one vertex, all of it set in the constructor.
    /// </summary>
    public class VertexInList
    {
        public VertexInList(int id, string compInx, int inx, System.Windows.Point p)
        {
            Id = id;
            ComponentIndex = compInx;
            VertexInx = inx;
            Vertex = p;
        }

        /// <summary>
        /// Position in the list of vertexes in the set of points (for slab edge points, some can have the same coordinates)
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Comma separated indexes in which component has the point inx to lie
        /// </summary>
        public string ComponentIndex { get; set; }

        /// <summary>
        /// Index of vertex in the list of vertexes of the component
        /// </summary>
        public int VertexInx { get; set; }

        /// <summary>
        /// Coordinates of the vertex. Several entries may share them, as noted for Id.
        /// </summary>
        public System.Windows.Point Vertex { get; set; }
    }


}
