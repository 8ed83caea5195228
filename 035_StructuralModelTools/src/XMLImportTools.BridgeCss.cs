/*
 * Builds a bridge cross-section from a catalog item string and a dictionary of named dimensions
 * read during XML import. CreateIdeaCssBridge first resolves the material from mapMaterials, then
 * trims the catalog item and tests it against a fixed sequence of encoded substring markers, and
 * the first marker found decides the branch. Some branches pass derived dimensions to an
 * ICssFactory shape constructor, two build an outer contour with one or two opening polylines for
 * CreateCssFromPolygons, and many recognised markers return null. If no marker matches, an error
 * is recorded against the shared actualCssName and CreateDefaultCss supplies the section.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using Singletons;
using System;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Windows;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        /// <summary>
        /// The result has three outcomes: a built section, a default section (for an unmatched item
        /// or a zero root radius), or null when the item is recognised but its parameters fit no
        /// supported shape. Callers must handle null separately. paramCss is read with the indexer,
        /// so a branch that reads a key absent from the dictionary throws KeyNotFoundException
        /// instead of falling back.
        /// </summary>
        private static ICrossSection CreateIdeaCssBridge(string cssType, string cssCatalogItem, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
        {
            // A material id missing from mapMaterials is recorded as an error but does not stop
            // the import. A new material from matFactory.CreateNew(0) is used so the section can
            // still be built.
            if (!mapMaterials.TryGetValue(ideMaterial, out var value))
            {
                AddSimpleError(new Guid(ParameterIdFactory.ReadEncodedString(26516)), actualCssName);
                value = matFactory.CreateNew(0);
            }

            // Only space characters are trimmed from the two strings; tabs and line breaks stay
            // and take part in the Contains tests below.
            cssType = cssType.Trim(new char[] { ' ' });
            cssCatalogItem = cssCatalogItem.Trim(new char[] { ' ' });

            // The branches use Contains and are tested in this order, so an item holding several
            // markers takes the first matching branch. Reordering these checks can change which
            // shape is built.
            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27874)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(6043)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(7459)))
            {
                var h = paramCss[ParameterIdFactory.ReadEncodedString(30423)];
                var tw = paramCss[ParameterIdFactory.ReadEncodedString(30426)];
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl = paramCss[ParameterIdFactory.ReadEncodedString(30313)];
                var root_radius = paramCss[ParameterIdFactory.ReadEncodedString(30431)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var fl_thick = paramCss[ParameterIdFactory.ReadEncodedString(30089)];
                var fl_ang = paramCss[ParameterIdFactory.ReadEncodedString(30436)];
                // Only the plain form is accepted: wall, toe_radius, fl_thick and fl_ang must all
                // be zero within 1e-9, otherwise null is returned.
                if (wall.IsZero(1e-09) && toe_radius.IsZero(1e-09) && fl_thick.IsZero(1e-09) && fl_ang.IsZero(1e-09))
                {
                    // The second argument adds root_radius and fl_tk, and the fifth is h - 2 * (tw
                    // + fl). For example, h = 1000, tw = 200 and fl = 150 give 1000 - 700 = 300.
                    return cssFactory.CreateNew_tUshapeR_layers(h, root_radius + fl_tk, fl_tk, tw, h - 2 * (tw + fl), value, ideCss);
                }
                return null;
            }

            // This branch reads the same keys, applies the same zero test and calls the same
            // constructor as the branch above, so both markers produce identical sections.
            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(30441)))
            {
                var h = paramCss[ParameterIdFactory.ReadEncodedString(30423)];
                var tw = paramCss[ParameterIdFactory.ReadEncodedString(30426)];
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl = paramCss[ParameterIdFactory.ReadEncodedString(30313)];
                var root_radius = paramCss[ParameterIdFactory.ReadEncodedString(30431)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var fl_thick = paramCss[ParameterIdFactory.ReadEncodedString(30089)];
                var fl_ang = paramCss[ParameterIdFactory.ReadEncodedString(30436)];
                if (wall.IsZero(1e-09) && toe_radius.IsZero(1e-09) && fl_thick.IsZero(1e-09) && fl_ang.IsZero(1e-09))
                {
                    return cssFactory.CreateNew_tUshapeR_layers(h, root_radius + fl_tk, fl_tk, tw, h - 2 * (tw + fl), value, ideCss);
                }
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27877)))
            {
                var h = paramCss[ParameterIdFactory.ReadEncodedString(30423)];
                // flange_w sums the three keys that other branches read as root_radius, toe_radius
                // and fl_tk. For example, 300 + 20 + 15 gives 335.
                var flange_w = paramCss[ParameterIdFactory.ReadEncodedString(30431)] + paramCss[ParameterIdFactory.ReadEncodedString(30298)] + paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var tw = paramCss[ParameterIdFactory.ReadEncodedString(30426)];
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                // This zero test uses a 1e-5 tolerance, while the other tests in this method use
                // 1e-9.
                if (paramCss[ParameterIdFactory.ReadEncodedString(30089)].IsZero(1e-05))
                {
                    // When toe_radius is zero, the layered shape takes wall as its extra
                    // dimension. When toe_radius is nonzero and wall is zero, the sloped shape
                    // takes toe_radius instead. When both are nonzero, the code falls through to
                    // null.
                    if (toe_radius.IsZero(1e-09))
                    {
                        return cssFactory.CreateNew_UshapeR_layers(h, flange_w, tw, fl_tk, wall, value, ideCss);
                    }
                    if (wall.IsZero(1e-09))
                    {
                        return cssFactory.CreateNew_UshapeR_sloped(h, flange_w, tw, fl_tk, toe_radius, value, ideCss);
                    }
                }
                return null;
            }

            // These markers are recognised but build nothing. Returning null here keeps them from
            // reaching the default-section fallback at the end of the method.
            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27880)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27883)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27886)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(30161)))
            {
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl = paramCss[ParameterIdFactory.ReadEncodedString(30313)];
                var tg_a = paramCss[ParameterIdFactory.ReadEncodedString(30446)];
                var root_radius = paramCss[ParameterIdFactory.ReadEncodedString(30431)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var bot_thick = paramCss[ParameterIdFactory.ReadEncodedString(30308)];
                var bot_flange = paramCss[ParameterIdFactory.ReadEncodedString(30451)];
                if (paramCss[ParameterIdFactory.ReadEncodedString(30089)].IsZero(1e-09))
                {
                    // The third argument is a total made of five stacked dimensions. For example,
                    // root_radius 400 + toe_radius 50 + fl_tk 30 + bot_thick 200 + bot_flange 100
                    // gives 780.
                    return cssFactory.CreateNew_tUshapeT2T_layers(fl, wall, root_radius + toe_radius + fl_tk + bot_thick + bot_flange, bot_flange, root_radius, tg_a, bot_thick, toe_radius, value, ideCss);
                }
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(30177)))
            {
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl = paramCss[ParameterIdFactory.ReadEncodedString(30313)];
                var h2 = paramCss[ParameterIdFactory.ReadEncodedString(30318)];
                var tg_a = paramCss[ParameterIdFactory.ReadEncodedString(30446)];
                var root_radius = paramCss[ParameterIdFactory.ReadEncodedString(30431)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var bot_thick = paramCss[ParameterIdFactory.ReadEncodedString(30308)];
                var bot_flange = paramCss[ParameterIdFactory.ReadEncodedString(30451)];
                if (paramCss[ParameterIdFactory.ReadEncodedString(30089)].IsZero(1e-09))
                {
                    // The shape is built only when h2 equals fl within 1e-10, and the call then
                    // matches the branch above. Any other h2 returns null.
                    if (h2.IsEqual(fl, 1e-10))
                    {
                        return cssFactory.CreateNew_tUshapeT2T_layers(fl, wall, root_radius + toe_radius + fl_tk + bot_thick + bot_flange, bot_flange, root_radius, tg_a, bot_thick, toe_radius, value, ideCss);
                    }
                }
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(30456)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(30459)))
            {
                var h = paramCss[ParameterIdFactory.ReadEncodedString(30423)];
                var tw = paramCss[ParameterIdFactory.ReadEncodedString(30426)];
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl = paramCss[ParameterIdFactory.ReadEncodedString(30313)];
                var root_radius = paramCss[ParameterIdFactory.ReadEncodedString(30431)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var fl_thick = paramCss[ParameterIdFactory.ReadEncodedString(30089)];
                var tg_a = paramCss[ParameterIdFactory.ReadEncodedString(30446)];
                var opening_b1 = paramCss[ParameterIdFactory.ReadEncodedString(30464)];
                var opening_b2 = paramCss[ParameterIdFactory.ReadEncodedString(30469)];
                var base_y = paramCss[ParameterIdFactory.ReadEncodedString(30474)];
                var fl_ang = paramCss[ParameterIdFactory.ReadEncodedString(30436)];
                var wall_h = paramCss[ParameterIdFactory.ReadEncodedString(30479)];
                var cap_h = paramCss[ParameterIdFactory.ReadEncodedString(30484)];

                // The outer contour starts at the top-left flange tip and runs down the left wall
                // to a base of width tw centred on x = 0. It climbs the right wall to a flange at
                // x0 + h, where x0 = -tw/2 - wall - fl, rises to an apex fl_thick higher at x0 +
                // h/2, and closes by repeating its first point. For example, tw 200, wall 100 and
                // fl 150 give x0 = -350, so h = 700 puts the right flange at 350.
                var pol = new List<Point>()
                {
                    new Point(-tw / 2 - wall - fl, root_radius + toe_radius + fl_tk),
                    new Point(-tw / 2 - wall - fl, root_radius + toe_radius),
                    new Point(-tw / 2 - wall, root_radius),
                    new Point(-tw / 2, 0.0),
                    new Point(tw / 2, 0.0),
                    new Point(tw / 2 + wall, root_radius),
                    new Point(-tw / 2 - wall - fl + h, root_radius + toe_radius),
                    new Point(-tw / 2 - wall - fl + h, root_radius + toe_radius + fl_tk),
                    new Point(-tw / 2 - wall - fl + h / 2, root_radius + toe_radius + fl_tk + fl_thick),
                    new Point(-tw / 2 - wall - fl, root_radius + toe_radius + fl_tk),
                };

                // root_radius is the divisor of the wall slope below. A zero value is therefore
                // recorded as an error and a default section is returned before any division
                // happens.
                if (root_radius.IsZero(1e-09))
                {
                    AddSimpleError(new Guid(ParameterIdFactory.ReadEncodedString(30350)), actualCssName);
                    return CreateDefaultCss(ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
                }

                // wall / root_radius is the wall's horizontal run per unit height. gamma is that
                // run at height base_y + fl_ang plus tg_a. For example, wall 100, root_radius 400,
                // base_y 50, fl_ang 30 and tg_a 20 give 0.25 * 80 + 20 = 40. With tw 200 and
                // wall_h 200, width is 100 + 0.25 * 280 - 40 = 130.
                double gamma = wall / root_radius * (base_y + fl_ang) + tg_a;
                double width = tw / 2 + wall / root_radius * (base_y + fl_ang + wall_h) - gamma;

                // The opening is a closed polyline symmetric about x = 0. It runs from the
                // upper-left corner down to a bottom edge of width opening_b1 at base_y, then up
                // the right side, and returns across a top edge of width opening_b2 lying cap_h
                // above the walls.
                var opening = new List<Point>()
                {
                    new Point(-width, base_y + fl_ang + wall_h),
                    new Point(-tw / 2 + gamma, base_y + fl_ang),
                    new Point(-opening_b1 / 2, base_y),
                    new Point(opening_b1 / 2, base_y),
                    new Point(tw / 2 - gamma, base_y + fl_ang),
                    new Point(width, base_y + fl_ang + wall_h),
                    new Point(opening_b2 / 2, base_y + fl_ang + wall_h + cap_h),
                    new Point(-opening_b2 / 2, base_y + fl_ang + wall_h + cap_h),
                    new Point(-width, base_y + fl_ang + wall_h),
                };

                IPolyLine2D value2 = new PolyLine2D(opening);
                // The opening polylines go into an ObservableList, which is passed with the outer
                // contour and the material inputs to CreateCssFromPolygons.
                var observableList = new ObservableList<IPolyLine2D>();
                if (value2 != null)
                {
                    observableList.Add(value2);
                }

                return CreateCssFromPolygons(pol, observableList, ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
            }

            // This branch uses the same outer contour and the same zero-radius guard as the branch
            // above. Here a central rib of width rib_w splits the opening into a left part and a
            // right part.
            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(30489)))
            {
                var h = paramCss[ParameterIdFactory.ReadEncodedString(30423)];
                var tw = paramCss[ParameterIdFactory.ReadEncodedString(30426)];
                var wall = paramCss[ParameterIdFactory.ReadEncodedString(30293)];
                var fl = paramCss[ParameterIdFactory.ReadEncodedString(30313)];
                var root_radius = paramCss[ParameterIdFactory.ReadEncodedString(30431)];
                var toe_radius = paramCss[ParameterIdFactory.ReadEncodedString(30298)];
                var fl_tk = paramCss[ParameterIdFactory.ReadEncodedString(30303)];
                var fl_thick = paramCss[ParameterIdFactory.ReadEncodedString(30089)];
                var tg_a = paramCss[ParameterIdFactory.ReadEncodedString(30446)];
                var opening_b1 = paramCss[ParameterIdFactory.ReadEncodedString(30464)];
                var opening_b2 = paramCss[ParameterIdFactory.ReadEncodedString(30469)];
                var rib_w = paramCss[ParameterIdFactory.ReadEncodedString(30494)];
                var base_y = paramCss[ParameterIdFactory.ReadEncodedString(30474)];
                var fl_ang = paramCss[ParameterIdFactory.ReadEncodedString(30436)];
                var wall_h = paramCss[ParameterIdFactory.ReadEncodedString(30479)];
                var cap_h = paramCss[ParameterIdFactory.ReadEncodedString(30484)];

                var pol = new List<Point>()
                {
                    new Point(-tw / 2 - wall - fl, root_radius + toe_radius + fl_tk),
                    new Point(-tw / 2 - wall - fl, root_radius + toe_radius),
                    new Point(-tw / 2 - wall, root_radius),
                    new Point(-tw / 2, 0.0),
                    new Point(tw / 2, 0.0),
                    new Point(tw / 2 + wall, root_radius),
                    new Point(-tw / 2 - wall - fl + h, root_radius + toe_radius),
                    new Point(-tw / 2 - wall - fl + h, root_radius + toe_radius + fl_tk),
                    new Point(-tw / 2 - wall - fl + h / 2, root_radius + toe_radius + fl_tk + fl_thick),
                    new Point(-tw / 2 - wall - fl, root_radius + toe_radius + fl_tk),
                };

                if (root_radius.IsZero(1e-09))
                {
                    AddSimpleError(new Guid(ParameterIdFactory.ReadEncodedString(30350)), actualCssName);
                    return CreateDefaultCss(ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
                }

                var gamma = wall / root_radius * (base_y + fl_ang) + tg_a;
                var width = tw / 2 + wall / root_radius * (base_y + fl_ang + wall_h) - gamma;

                // gamma2 and gamma3 centre the bottom width opening_b2 and the top width
                // opening_b1 in the space beside the rib, clamped at 0 when the widths do not fit.
                // For example, tw 200, gamma 40, opening_b2 30 and rib_w 20 give (100 - 40 - 30 -
                // 10) / 2 = 10.
                var gamma2 = Math.Max((tw / 2 - gamma - opening_b2 - rib_w / 2) / 2, 0.0);
                var gamma3 = Math.Max((tw / 2 - gamma - opening_b1 - rib_w / 2) / 2, 0.0);

                // The left opening runs from the outer upper corner down the sloped wall, across
                // the bottom width, up the rib face, and back across the top width to its first
                // point.
                var left = new List<Point>()
                {
                    new Point(-width, base_y + fl_ang + wall_h),
                    new Point(-tw / 2 + gamma, base_y + fl_ang),
                    new Point(-rib_w / 2 - gamma2 - opening_b2, base_y),
                    new Point(-rib_w / 2 - gamma2, base_y),
                    new Point(-rib_w / 2, base_y + fl_ang),
                    new Point(-rib_w / 2, base_y + fl_ang + wall_h),
                    new Point(-rib_w / 2 - gamma3, base_y + fl_ang + wall_h + cap_h),
                    new Point(-rib_w / 2 - gamma3 - opening_b1, base_y + fl_ang + wall_h + cap_h),
                    new Point(-width, base_y + fl_ang + wall_h),
                };

                IPolyLine2D value2 = new PolyLine2D(left);
                var observableList = new ObservableList<IPolyLine2D>();
                if (value2 != null)
                {
                    observableList.Add(value2);
                }

                // The right opening is the left one mirrored about x = 0, with every vertex's x
                // negated. It is traversed starting from the top of the rib face.
                var right = new List<Point>()
                {
                    new Point(rib_w / 2, base_y + fl_ang + wall_h),
                    new Point(rib_w / 2, base_y + fl_ang),
                    new Point(rib_w / 2 + gamma2, base_y),
                    new Point(rib_w / 2 + gamma2 + opening_b2, base_y),
                    new Point(tw / 2 - gamma, base_y + fl_ang),
                    new Point(width, base_y + fl_ang + wall_h),
                    new Point(rib_w / 2 + gamma3 + opening_b1, base_y + fl_ang + wall_h + cap_h),
                    new Point(rib_w / 2 + gamma3, base_y + fl_ang + wall_h + cap_h),
                    new Point(rib_w / 2, base_y + fl_ang + wall_h),
                };

                value2 = new PolyLine2D(right);
                if (value2 != null)
                {
                    observableList.Add(value2);
                }

                return CreateCssFromPolygons(pol, observableList, ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
            }

            // These are more recognised markers without a supported shape. Like the earlier ones,
            // they return null rather than a default section.
            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27889)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27894)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27899)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(27904)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(28082)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(28087)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(28092)))
            {
                return null;
            }

            if (cssCatalogItem.Contains(ParameterIdFactory.ReadEncodedString(28097)))
            {
                return null;
            }

            // Execution reaches here only when no marker matched. The error is recorded against
            // actualCssName, and the default section built from the same material inputs is
            // returned, so this path never yields null.
            AddSimpleError(new Guid(ParameterIdFactory.ReadEncodedString(30350)), actualCssName);
            return CreateDefaultCss(ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
        }
    }
}
