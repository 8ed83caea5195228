/*
 * Builds a vertical legend scene for the crack states of a non-linear result, and maps a
 * characteristic value to a signed zone factor. Each legend row is a coloured rounded swatch with
 * a text label. The rows are collected into a list and then stacked by the block inserter into the
 * output scene. The zone factor helper does not use the legend code.
 */
namespace SyneLin.DRDesignPresenter
{
    using CI.GiCL2D;
    using CI.SceneDrw2D;
    using SyneLin.DRDesign;
    using SyneLin.DRDesignCalculator.Result;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    public static partial class DRResult2DPresenter
    {
        public static void DrawCrackSemaphore2Legende(IDRDResultNonLinear result, out Scene2D sceneLegend)
        {
            IList<Scene2D> dataSce = new List<Scene2D>();

            // Each pass builds one legend row, for crack states 1 to 5.
            for (int i = 1; i < 6; i++)
            {
                // The state 1 row appears only when the analysis stopped for INCREMENTS or
                // ITERATIONS, so otherwise the legend has four rows.
                if (i == 1 && result.getStopReasonType() != AnalysisModel.StopReasonType.INCREMENTS && result.getStopReasonType() != AnalysisModel.StopReasonType.ITERATIONS)
                {
                    continue;
                }

                Color dk = Colors.Orange;
                string crackSemaphoreType = TFI_DR_ANALYSIS;
                switch (i)
                {
                    case 5:
                        crackSemaphoreType = CrackStateText5;
                        dk = CrackStateColor5;
                        break;
                    case 4:
                        crackSemaphoreType = CrackStateText4;
                        dk = CrackStateColor4;
                        break;
                    case 3:
                        crackSemaphoreType = CrackStateText3;
                        dk = CrackStateColor3;
                        break;
                    case 2:
                        crackSemaphoreType = CrackStateText2;
                        dk = CrackStateColor2;
                        break;
                    case 1:
                        crackSemaphoreType = TfiArmLineSection.CrackStateText1;
                        dk = CrackStateColor1;
                        break;
                }

                Scene2D crackTypeSce = new Scene2D();
                // The swatch is a 1.70 by 1 rectangle at the origin, and the label at x 2.0, y 0.5
                // sits just right of it, centred on its height.
                Path2D cp = ElementHatched2Drw.CreateRectRoundPath(new Rect2D(0.0, 0.0, 1.70, 1), true, null);
                Scene2D.AddItem(crackTypeSce, cp, new ItemStyle(dk), null);
                Scene2D.AddText(crackTypeSce, crackSemaphoreType, -0.003, new System.Windows.Point(2.0, 0.5), 0.0, Scene2D.TextAlign.LEFT, null, null);
                // The row goes into the ordered list, which the final stacking reads.
                InserOfBlockCreator.AddSceneIntoOrderedSceneList(dataSce, crackTypeSce);
            }

            sceneLegend = new Scene2D();
            // The collected rows are stacked vertically into a fresh legend scene, which replaces
            // whatever the out parameter held.
            Scene2D.InserOfBlockCreator(sceneLegend, dataSce, 0.0, new System.Windows.Point(), -0.002, Scene2D.BlockInsertStack.Orientation.VERTICAL, null);
        }

        /// <summary>
        /// The factor's sign follows charak, with exactly zero giving 0. Its size steps through
        /// 0.1, 0.75, 0.98 and 2 as each threshold is passed.
        /// </summary>
        private static double GetStrainZoneFactor(CharacteristicsDiagramPoints cp, double charak, double junctionBoltArea, double maxStrainAcceptedFactor)
        {
            if (charak < 0)
            {
                // On the negative side, the 95 and low thresholds are scaled by junctionBoltArea
                // but minStrain is not. For example, with minStrain -0.003, minStrain95 -0.002,
                // area 1 and charak -0.0025, the result is -0.98.
                if (charak < cp.minStrain)
                {
                    return -2;
                }
                else if (charak <= cp.minStrain95 * junctionBoltArea)
                {
                    return -0.98d;
                }
                else if (charak <= cp.minStrainLow * junctionBoltArea)
                {
                    return -0.75d;
                }
                else
                {
                    return -0.1;
                }
            }
            else if (charak > 0)
            {
                // The positive side uses strict comparisons against unscaled thresholds, so a
                // value equal to maxStrain95 falls through to 0.75 or lower.
                if (charak > cp.maxStrain)
                {
                    return 2;
                }
                else if (charak > cp.maxStrain95)
                {
                    return 0.98d;
                }
                else if (charak > cp.maxStrainLow)
                {
                    return 0.75d;
                }
                else
                {
                    return 0.1;
                }
            }
            else
            {
                return 0.0;
            }
        }
    }
}
