/*
 * Builds piecewise-linear diagrams for concrete, reinforcement and steel materials as sequences of
 * Point values, passing each point with the caller's polygon to SingletonHolder0984. Points always
 * go from the negative side through the origin (0, 0) to the positive side. Each method first
 * takes a base value from the material. When an IConcreteSettings object is given, it replaces
 * that value with one computed from the material and the settings. A diagram type read from the
 * material picks the branch, and a type that matches no branch passes no points at all.
 */
using CI.ApplicationSettings.Concrete;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using System.Windows;

namespace AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatch
    {
        /// <summary>
        /// The concrete diagram runs from the point at the negative end to the origin, then along a
        /// short tension branch. Without settings, the value from SingletonHolder0674 is used
        /// unchanged as designStrength.
        /// </summary>
        private void DrawConcreteDiagram(IMatConcreteECEN material, IPolygon2D polygon, IConcreteSettings settings = null)
        {
            double designStrength = Singletons.SingletonHolder0674.Invoke(material);
            if (settings != null)
            {
                double alpha = Singletons.SingletonHolder0265.Invoke(settings);
                double deltaFiCrCreep = Singletons.InstanceHolder0302.Invoke(settings);
                designStrength = Singletons.InstanceHolder0622.Invoke(material, alpha, deltaFiCrCreep);
            }
            // The Bilinear case passes five points: the outer compressive point, the knee, the
            // origin and two tension points.
            if (Singletons.StaticHolder117.Invoke(material) == ConcDiagramType.Bilinear)
            {
                // softModulus is the value from SingletonHolder0074 scaled by 1E-05; for example,
                // 30000 gives 0.3. It is the slope of the segment from the outer point to the knee
                // and of the last tension segment.
                double softModulus = Singletons.SingletonHolder0074.Invoke(material) * 1E-05;
                // kneeStress is where a line of slope softModulus through (Holder054,
                // designStrength) meets a line of slope SingletonHolder0074 through the origin.
                // With 30000, 0.0035 and 20, it gives (20 - 0.00105) / 0.99999, about 19.9992, so
                // kneeStrain is about 0.00066664.
                double kneeStress = (Singletons.Holder054.Invoke(material) * Singletons.SingletonHolder0074.Invoke(material) * softModulus - designStrength * Singletons.SingletonHolder0074.Invoke(material)) / (softModulus - Singletons.SingletonHolder0074.Invoke(material));
                double kneeStrain = kneeStress / Singletons.SingletonHolder0074.Invoke(material);
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.Holder054.Invoke(material), -designStrength));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-kneeStrain, -kneeStress));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
                // The tension stress is designStrength scaled by 1E-05. When InstanceHolder0923
                // returns true for the resulting x, the stress is reset so that x becomes 1E-08.
                double tensionStress = designStrength * 1E-05;
                if (Singletons.InstanceHolder0923.Evaluate(tensionStress / Singletons.SingletonHolder0074.Invoke(material), 1E-08, 1E-10))
                {
                    tensionStress = 1E-08 * Singletons.SingletonHolder0074.Invoke(material);
                }
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(tensionStress / Singletons.SingletonHolder0074.Invoke(material), tensionStress));
                // The last point lies 0.06 further along x and keeps the slope softModulus, so the
                // polygon ends with a sloped segment rather than at the tension point.
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(tensionStress / Singletons.SingletonHolder0074.Invoke(material) + 0.06, tensionStress + 0.06 * softModulus));
                return;
            }
            // The Parabolic case replaces the straight segment from the knee to the origin with 19
            // sampled points that run from the peak strain down to zero.
            if (Singletons.StaticHolder117.Invoke(material) == ConcDiagramType.Parabolic)
            {
                double ultimateStrain = Singletons.InstanceHolder0863.Invoke(material);
                // When Sentinel42 returns true for ultimateStrain and the peak value,
                // ultimateStrain is moved 1E-06 past the peak, which keeps the first two x values
                // distinct.
                if (Singletons.Sentinel42.Evaluate(ultimateStrain, Singletons.SingletonHolder0842.Invoke(material), 1E-08))
                {
                    ultimateStrain = Singletons.SingletonHolder0842.Invoke(material) + 1E-06;
                }
                double softModulus = Singletons.SingletonHolder0074.Invoke(material) * 1E-05;
                // This uses the same intersection as the bilinear knee, but with ultimateStrain in
                // place of Holder054. The result is then placed at peakStrain, not at kneeStress
                // divided by SingletonHolder0074.
                double kneeStress = (ultimateStrain * Singletons.SingletonHolder0074.Invoke(material) * softModulus - designStrength * Singletons.SingletonHolder0074.Invoke(material)) / (softModulus - Singletons.SingletonHolder0074.Invoke(material));
                double peakStrain = Singletons.SingletonHolder0842.Invoke(material);
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-ultimateStrain, -designStrength));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-peakStrain, -kneeStress));
                // The peak strain is split into 20 steps. The peak and the origin are passed
                // separately, so the loop covers only the 19 inner samples.
                double strainStep = peakStrain / 20.0;
                for (int i = 1; i < 20; i++)
                {
                    // The strain falls as i rises, from 0.95 of peakStrain at i = 1 to 0.05 at i =
                    // 19, which keeps the x values increasing toward zero.
                    double strain = (20 - i) * strainStep;
                    // The stress is kneeStress times one minus Holder052's result. That result
                    // takes 1 - strain / peakStrain, which is 0.05 at i = 1, together with
                    // InstanceHolder1122's value.
                    double stress = kneeStress * (1.0 - Singletons.Holder052.Evaluate(1.0 - strain / peakStrain, Singletons.InstanceHolder1122.Invoke(material)));
                    Singletons.SingletonHolder0984.Invoke(polygon, new Point(-strain, -stress));
                }
                // The origin closes the compressive curve. The tension branch after it repeats the
                // bilinear tension steps exactly.
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
                double tensionStress = designStrength * 1E-05;
                if (Singletons.InstanceHolder0923.Evaluate(tensionStress / Singletons.SingletonHolder0074.Invoke(material), 1E-08, 1E-10))
                {
                    tensionStress = 1E-08 * Singletons.SingletonHolder0074.Invoke(material);
                }
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(tensionStress / Singletons.SingletonHolder0074.Invoke(material), tensionStress));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(tensionStress / Singletons.SingletonHolder0074.Invoke(material) + 0.06, tensionStress + 0.06 * softModulus));
            }
        }

        /// <summary>
        /// The reinforcement diagram is symmetric about the origin and has flat zero-stress tails
        /// outside plus or minus SingletonHolder1382. Without settings, fiSu is the value from
        /// InstanceHolder096.
        /// </summary>
        private void DrawReinforcementDiagram(IMatReinforcementECEN material, IPolygon2D polygon, IConcreteSettings settings = null)
        {
            double fiSu = Singletons.InstanceHolder096.Invoke(material);
            if (settings != null)
            {
                double deltaFiCrCreep = Singletons.InstanceHolder1432.Invoke(settings);
                fiSu = Singletons.SingletonHolder0605.Invoke(material, deltaFiCrCreep);
            }
            // The HorizontalTopBranch case passes nine mirrored points, and each outer point
            // carries the full fiSu.
            if (Singletons.SingletonHolder1252.Invoke(material) == ReinfDiagramType.HorizontalTopBranch)
            {
                // Two points at zero stress, 2E-05 and 1E-05 beyond the outer strain, make the
                // stress drop to zero just past the last point of the branch.
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material) - 2E-05, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material) - 1E-05, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material), -fiSu));
                // The x of the point next to the origin divides the material's own
                // InstanceHolder096 value, not fiSu. A settings-based fiSu therefore changes only
                // this point's stress.
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.InstanceHolder096.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material), -fiSu));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.InstanceHolder096.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material), fiSu));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material), fiSu));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material) + 1E-05, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material) + 2E-05, 0.0));
                return;
            }
            // The InclinedTopBranch case uses the same nine points as the horizontal case, except
            // that each outer stress is fiSu times InstanceHolder0972's value.
            if (Singletons.SingletonHolder1252.Invoke(material) == ReinfDiagramType.InclinedTopBranch)
            {
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material) - 2E-05, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material) - 1E-05, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material), -fiSu * Singletons.InstanceHolder0972.Invoke(material)));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.InstanceHolder096.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material), -fiSu));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.InstanceHolder096.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material), fiSu));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material), fiSu * Singletons.InstanceHolder0972.Invoke(material)));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material) + 1E-05, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material) + 2E-05, 0.0));
            }
        }

        /// <summary>
        /// This diagram has no zero-stress tails. Its horizontal case puts a knee below
        /// designStrength, and its inclined case scales the outer stress.
        /// </summary>
        private void DrawReinforcementHardeningDiagram(IMatReinforcementECEN material, IPolygon2D polygon, IConcreteSettings settings = null)
        {
            double designStrength = Singletons.InstanceHolder096.Invoke(material);
            if (settings != null)
            {
                double deltaFiCrCreep = Singletons.InstanceHolder1432.Invoke(settings);
                designStrength = Singletons.SingletonHolder0605.Invoke(material, deltaFiCrCreep);
            }
            if (Singletons.SingletonHolder1252.Invoke(material) == ReinfDiagramType.HorizontalTopBranch)
            {
                // softModulus is SingletonHolder0074's value times 1E-05. It is the slope between
                // the knee and the outer point at SingletonHolder1382's strain.
                double softModulus = Singletons.SingletonHolder0074.Invoke(material) * 1E-05;
                // The knee lies where a line of slope softModulus through (SingletonHolder1382,
                // designStrength) meets a line of slope SingletonHolder0074 through the origin.
                // With 200000, 0.01 and 434.8, kneeStress is about 434.784 and its strain is about
                // 0.002174.
                double kneeStress = (Singletons.SingletonHolder1382.Invoke(material) * softModulus - designStrength) * Singletons.SingletonHolder0074.Invoke(material) / (softModulus - Singletons.SingletonHolder0074.Invoke(material));
                // Five points are passed here, and the tension side mirrors the compression side
                // exactly.
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material), -designStrength));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-kneeStress / Singletons.SingletonHolder0074.Invoke(material), -kneeStress));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(kneeStress / Singletons.SingletonHolder0074.Invoke(material), kneeStress));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material), designStrength));
                return;
            }
            // Unlike DrawReinforcementDiagram, the inner x here is computed from the
            // settings-adjusted designStrength. The outer stress is designStrength times
            // InstanceHolder0972's value.
            if (Singletons.SingletonHolder1252.Invoke(material) == ReinfDiagramType.InclinedTopBranch)
            {
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.SingletonHolder1382.Invoke(material), -designStrength * Singletons.InstanceHolder0972.Invoke(material)));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(-designStrength / Singletons.SingletonHolder0074.Invoke(material), -designStrength));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(designStrength / Singletons.SingletonHolder0074.Invoke(material), designStrength));
                Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.SingletonHolder1382.Invoke(material), designStrength * Singletons.InstanceHolder0972.Invoke(material)));
            }
        }

        /// <summary>
        /// The steel diagram takes no settings. It has a fixed limit strain of 0.025 and the same
        /// mirrored layout with zero-stress tails as the reinforcement diagram.
        /// </summary>
        private void DrawSteelDiagram(IMatSteelECEN material, IPolygon2D polygon)
        {
            // The branch past the yield point has a slope of one thousandth of
            // SingletonHolder0074's value.
            double hardeningModulus = Singletons.SingletonHolder0074.Invoke(material) * 0.001;
            double limitStrain = 0.025;
            double yieldStrain = Singletons.InstanceHolder1212.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material);
            // limitStress extends the yield stress along the hardening slope up to the limit
            // strain. With 235 and 210000, yieldStrain is about 0.001119 and limitStress is about
            // 240.015.
            double limitStress = (limitStrain - yieldStrain) * hardeningModulus + Singletons.InstanceHolder1212.Invoke(material);
            // The two zero-stress points just past minus limitStrain, and their mirror pair at the
            // end, drop the diagram to zero beyond the limit strain.
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(-limitStrain - 2E-05, 0.0));
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(-limitStrain - 1E-05, 0.0));
            // This compressive point has a negative stress, like the yield point after it, and
            // mirrors the tension-side point.
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0 - limitStrain, 0.0 - limitStress));
            // The yield point, with x equal to InstanceHolder1212 divided by SingletonHolder0074,
            // is computed inline here and in its tension mirror rather than taken from
            // yieldStrain.
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(-Singletons.InstanceHolder1212.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material), 0.0 - Singletons.InstanceHolder1212.Invoke(material)));
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(0.0, 0.0));
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(Singletons.InstanceHolder1212.Invoke(material) / Singletons.SingletonHolder0074.Invoke(material), Singletons.InstanceHolder1212.Invoke(material)));
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(limitStrain, limitStress));
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(limitStrain + 1E-05, 0.0));
            Singletons.SingletonHolder0984.Invoke(polygon, new Point(limitStrain + 2E-05, 0.0));
        }
    }
}
