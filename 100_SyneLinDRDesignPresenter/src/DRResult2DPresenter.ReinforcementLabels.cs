/*
 * For each part scene that has a direction vector in arrowData, draws two perpendicular arrows
 * near the scene's bounds origin and puts a translated label at each arrow tip. The size comes
 * from the scene's bounds. The label alignments and the anchor offset are chosen from the vector's
 * components. The two colors swap roles when partCt is nonzero.
 */
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Models;
using SyneLin.DRDesign.Models.Base;
using SyneLin.DRDesignResults;
using SyneLin.DRDesignResults.Models;
using SyneLin.DRDesignResults.Models.Strategy;
using SyneLin.DRDesignResults.Result2DExpert;
using SyneLin.DRDesignResults.Result2DExpert.Models;
using SyneLin.DRDesignResults.Result2DExpert.Models.PaperForce;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.V56_1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Presenter = GALVENO.Presenter;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
        private static void DrawReinforcementLabels(IDictionary<Scene2D, ReinforcementScene> dicPartReinforcement, IDictionary<Scene2D, Vector> arrowData, int partCt)
        {
            // When partCt is 0 the vt arrow and its label use color 1 and the perpendicular arrow
            // uses color 2; any other count swaps them.
            var xAxisColor = partCt == 0 ? Config.Result2DArrowMFxAxisColor1 : Config.Result2DArrowMFxAxisColor2;
            var yAxisColor = partCt == 0 ? Config.Result2DArrowMFxAxisColor2 : Config.Result2DArrowMFxAxisColor1;

            var fontUx = Scene2D.CreateFontPattern(string.Empty, xAxisColor);

            var fontUy = Scene2D.CreateFontPattern(string.Empty, yAxisColor);



            var penUx = Scene2D.CreatePen(xAxisColor);
            var penUy = Scene2D.CreatePen(yAxisColor);

            foreach (KeyValuePair<Scene2D, ReinforcementScene> keyValue in dicPartReinforcement)
            {
                // A scene with no entry in arrowData gets no arrows or labels.
                if (arrowData.ContainsKey(keyValue.Key) == false) continue;

                //기울어진 구조에 대해 변곡점이 아닌 반대 벽면에 표시되어 삭제되는 이슈로 방향에 따라 작도 기준선 위치 변경

                var scb = keyValue.Key.GetBounds();
                // The unit is one fifteenth of the larger bounds dimension, so bounds of 300 by
                // 150 give a unit of 20.
                double unit = Math.Max(scb.Width, scb.Height);
                unit /= 15d;
                var vt = arrowData[keyValue.Key];

                // The anchor sits unit/10 in from the bounds location on both axes, which is an
                // offset of (2, 2) for a unit of 20.
                var center = scb.Location + new Vector(unit / 10d, unit / 10d);
                Scene2D.TextAlign alignPart1 = Scene2D.TextAlign.BOTTOM_CENTER;
                Scene2D.TextAlign alignPart2 = Scene2D.TextAlign.MIDDLE_CENTER;

                // A zero vector moves the anchor right by one unit, and a purely vertical vector
                // moves it up by one unit. A purely horizontal vector keeps the default anchor and
                // alignments.
                if (vt.X.FloatingEqual(0))
                {
                    //중심축일때
                    if (vt.Y.FloatingEqual(0))
                    {
                        //ux방향
                        center += new Vector(unit, 0);
                        alignPart2 = Scene2D.TextAlign.MIDDLE_RIGHT;
                    }
                    else
                    {
                        //uy방향
                        center += new Vector(0, unit);
                        alignPart1 = Scene2D.TextAlign.MIDDLE_CENTER;
                        alignPart2 = Scene2D.TextAlign.MIDDLE_RIGHT;
                    }
                }
                else if (vt.Y.FloatingEqual(0) == false)
                {
                    //대각선일때
                    alignPart1 = Scene2D.TextAlign.MIDDLE_RIGHT;
                    alignPart2 = Scene2D.TextAlign.BOTTOM_CENTER;
                }


                Scene2D.CreateArrow(keyValue.Key, center, center + vt * unit, null, Scene2D.CommonShape.Arrow, unit / 3d, penUx);
                // The second arrow points along vt rotated 90 degrees counterclockwise, so (1, 0)
                // gives (0, 1). Each arrow is the vector's length times unit long, with a head
                // size of unit/3.
                Scene2D.CreateArrow(keyValue.Key, center, center + new Vector(-vt.Y, vt.X) * unit, null, Scene2D.CommonShape.Arrow, unit / 3d, penUy);

                // Each label is anchored at the tip of its matching arrow.
                Scene2D.CreateText(keyValue.Key, ThreeD.TranslationFU("0165"), -0.003, center + vt * unit, 0, alignPart1, fontUx);
                Scene2D.CreateText(keyValue.Key, ThreeD.TranslationFU("0166"), -0.003, center + new Vector(-vt.Y, vt.X) * unit, 0, alignPart2, fontUy);
            }

        }
    }
}
