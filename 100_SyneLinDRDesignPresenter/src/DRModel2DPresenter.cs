/*
 * Draws the bearing plates of a 2D model into a CAD scene in up to three passes, all sharing one
 * presentation matrix and colors taken from the setup. The first pass handles plates whose command
 * group is of the wall-creation type, and it draws the member part of the selected group's plate.
 * The second pass highlights the selected group's client rectangle, but only when a nonconformity
 * item refers to that group. The third pass outlines plates that have rectangular bearing plate
 * parameters but no point-support parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        private static void DrawBearingPlates(IDRModel2D m2d, Scene2D cad, Scene2D highlighted, DRModel2DPresenterSetup setup)
        {
            // Nothing is drawn when the view kind matches either of the two resource strings and
            // columns are shown as axes.
            if ((setup.ViewKind == ResourceStringLoader.GetString(1677)
                || setup.ViewKind == ResourceStringLoader.GetString(1646))
                && setup.DisplayColumn == WallPresentType.Axis)
            {
               return; 
            }

            // The matrix and colors are computed once and reused for every plate; the line and
            // fill colors both come from GetDesignColor.
            var matr = GetPresentationMatrix(setup);

            var colorLinesNormal = GetDesignColor(setup);
            var colorfillOpaque = GetDesignColor(setup);
            var colorFillAnchorage = GetAnchorageColor(setup);
            bool groupSelected = IsGroupSelected(setup);
            bool mirrorNeeded = false;

            foreach (var bearingPlate in m2d.Member.Parts.OfType<BearingPlate2D>())
            {
			    bool paraType = IsClassTypeOf(DRDesignCmdTypes.CreateWallCommandGuid, bearingPlate.CmdGroup, setup);
			    if (paraType)
                {
				    // When a group is selected and this plate belongs to it, the plate is drawn in
				    // the anchorage color. Otherwise it is drawn only if it is attached to a cross
				    // wall.
				    bool wallCol = groupSelected && bearingPlate.CmdGroup == setup.DrawedCmdGroupNum;
				    if (wallCol || HasPlateOnModel(m2d, bearingPlate))
                    {
					    DrawShape(matr, bearingPlate, cad, wallCol ? GetAnchorageColor(setup) : colorLinesNormal,
                            colorfillOpaque, setup.ShowAxes, 0);
                    }

                    if (bearingPlate.CmdGroup == setup.DrawedCmdGroupNum && groupSelected)
                    {
                        // The member part of the rectangular plate parameter takes priority, and
                        // continue skips the point-support lookup. That lookup runs only when
                        // rectParam or its MemberPart is null.
                        var rectParam = GetRectBearingPlateParam(m2d, setup.DrawedCmdGroupNum);
                        if (rectParam?.MemberPart != null)
                        {
                            DrawMemberPart(matr, m2d, cad, colorFillAnchorage, rectParam.MemberPart.CmdGroup,
                                rectParam.MemberType, false, mirrorNeeded, false, 0);
                            continue;
                        }
					    var param = m2d.Param(setup.DrawedCmdGroupNum) as IPointSupportParam;
					     //если к стене выделенной группы пр.опорка - рисуем тоже
					     if (param?.RectBearingPlateParam != null && param.RectBearingPlateParam.MemberPart != null)
                        {
						    DrawMemberPart(matr, m2d, cad, colorFillAnchorage, param.RectBearingPlateParam.MemberPart.CmdGroup,
                                param.RectBearingPlateParam.MemberType, false, mirrorNeeded, false, 0);
					    }
				     }
			     }
            }

            if (groupSelected)
            {
                // This runs only if some nonconformity item carries the selected group number;
                // with no items, nothing is highlighted.
                var hasCrossPlates = m2d.Nonconformity.Items.Any(item => item.CmdGroup == setup.DrawedCmdGroupNum);
                if (hasCrossPlates)
                {
                    var rectParam = GetRectBearingPlateParam(m2d, setup.DrawedCmdGroupNum);
                    if (rectParam != null)
                    {
				        // When the parameter or the client rectangle is null, nothing is drawn.
				        // Otherwise the first tuple item becomes a region drawn on the parameter's
				        // layer.
				        var clientRectTuple = m2d.GetClientRect(rectParam);
				        if (clientRectTuple != null)
                        {
					        var polyRegion = Region2D.Create(clientRectTuple.Item1);
					        DrawShape(matr, polyRegion, cad, GetAnchorageColor(setup), colorfillOpaque,
							        rectParam.LayerName, setup.ShowAxes, null, 0);
					        // The same null check on MemberPart that guards the first loop is
					        // made here.
					        if (rectParam.MemberPart != null)
					            DrawMemberPart(matr, m2d, cad, colorFillAnchorage, rectParam.MemberPart.CmdGroup,
                                    rectParam.MemberType, false, mirrorNeeded, false, 0);
				        }
                    }
			    }
            }

            if (IsMemberTypeShown(setup, typeof(BearingPlate2D)))
            {
                var ignoredCommand = new List<int>();
                foreach (var bearingPlatePart2D in m2d.Member.Parts.OfType<BearingPlate2D>())
                {
                    IPointSupportParam supportParam = null;
                    IRectBearingPlateParam bearingPlateParam = null;
                    bearingPlateParam = GetRectBearingPlateParam(m2d, bearingPlatePart2D.CmdGroup);
                    supportParam = m2d.Param(bearingPlatePart2D.CmdGroup) as IPointSupportParam;
                    // Plates with point-support parameters, or lacking a rectangle parameter or a
                    // region, are skipped here. The outline uses the anchorage color for the
                    // selected group and the default color for the rest.
                    if (supportParam == null && bearingPlateParam != null && bearingPlatePart2D.Region != null)
                    {
                        if (!ignoredCommand.Any(r => r == bearingPlatePart2D.CmdGroup))
                        {
                            var colorLines = IsGroupSelected(setup) && bearingPlatePart2D.CmdGroup == setup.DrawedCmdGroupNum
                                ? GetAnchorageColor(setup) : GetDefaultColor();
                            DrawOutline(matr, cad, colorLines, bearingPlatePart2D.Region.Outline,
                                bearingPlateParam.LayerName, bearingPlatePart2D);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the model's cross-wall attachment test, which decides whether unselected
        /// wall-group plates are drawn in the first pass.
        /// </summary>
        private static bool HasPlateOnModel(IDRModel2D m2d, BearingPlate2D bearingPlate)
        {
            return m2d.IsAttachedToCrossWall(bearingPlate);
        }
    }
}
