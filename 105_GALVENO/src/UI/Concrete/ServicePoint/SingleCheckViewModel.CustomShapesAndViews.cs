/*
 * Keeps the dimensions of custom cross-section shapes in an XML store and redraws the single-check
 * view. Each Load method builds a default shape for a ShapeType and overrides its dimensions from
 * the child elements of the element named after that type. Each Save method writes the same child
 * names back through LoadOrCreateRoot, FindAndClearOrCreateElement and SaveRoot. The view part
 * sends each redraw either to a per-check result presenter or to a drawing of the reinforced
 * section. That drawing is built into a new Scene2D, kept in Scene or SceneStrain, and pushed to
 * the "concrResultView" view. Selection methods set one of the actSelected fields and redraw with
 * that object in red, and actSelectedViewObject keeps the last highlighted object for later
 * redraws.
 */
using System;
using CI.Common;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.SceneDrw2D;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.ConcServicePresentation.Protocol;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region Custom shape section methods

        /// <summary>
        /// Builds a T-shape of the class that matches shapeType and fills it from the stored
        /// element of that type; with no stored element the constructor's dimensions come back
        /// unchanged.
        /// </summary>
        private IRegion2D LoadShapeTrev(ShapeType shapeType)
        {
            // Trev, TrevL and TrevR each get their own subclass; every other type falls back to
            // the plain ShapeTrevBase.
            ShapeTrevBase shape = shapeType switch
            {
                ShapeType.Trev => new ShapeTrev(true),
                ShapeType.TrevL => new ShapeTrev1(true),
                ShapeType.TrevR => new ShapeTrev2(true),
                _ => new ShapeTrevBase(true)
            };

            // The element is looked up by the enum member's name, e.g. "TrevL", so the data saved
            // for one ShapeType is only read back for that same type.
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                // Each child is paired with the value the new shape already has for that
                // dimension; the names B, H, Tf, Tw, Tfh and Twh must match those written by
                // SaveShapeTrev and SaveShapeT.
                double width = DoubleConvertFrom(shapeRoot.Element("B"), shape.Width);
                double height = DoubleConvertFrom(shapeRoot.Element("H"), shape.Height);
                double Tf = DoubleConvertFrom(shapeRoot.Element("Tf"), shape.TopFlangeWidth);
                double Tw = DoubleConvertFrom(shapeRoot.Element("Tw"), shape.WallWidth);
                double Tfh = DoubleConvertFrom(shapeRoot.Element("Tfh"), shape.TopFlangeHaunch);
                double Twh = DoubleConvertFrom(shapeRoot.Element("Twh"), shape.WallHaunch);

                // All six values are read before SetDimensions is called once, so the shape gets
                // the whole set together.
                shape.SetDimensions(width, height, Tf, Tw, Tfh, Twh);
            }

            return shape;
        }

        /// <summary>
        /// Writes a T-shape's six dimensions under the element named after shapeType; region must
        /// be a ShapeTBase, because s is used without a check.
        /// </summary>
        private void SaveShapeT(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeTBase;
            // When no root is returned, nothing is written and the call ends quietly.
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                // The shape type's element is fetched or made here, and then one child per
                // dimension is appended to it.
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("B", s.Width));
                shapeRoot.Add(new XElement("H", s.Height));
                shapeRoot.Add(new XElement("Tf", s.TopFlangeWidth));
                shapeRoot.Add(new XElement("Tw", s.WallWidth));
                shapeRoot.Add(new XElement("Tfh", s.TopFlangeHaunch));
                shapeRoot.Add(new XElement("Twh", s.WallHaunch));
                // Saved only after every child is added, so the stored root holds the full set of
                // dimensions.
                SaveRoot(root);
            }
        }

        /// <summary>
        /// Uses the same six child names as SaveShapeT, so LoadShapeTrev can read what either one
        /// writes; region must be a ShapeTrevBase.
        /// </summary>
        private void SaveShapeTrev(ShapeType shapeType, IRegion2D region)
        {
            var shape = region as ShapeTrevBase;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("B", shape.Width));
                shapeRoot.Add(new XElement("H", shape.Height));
                shapeRoot.Add(new XElement("Tf", shape.TopFlangeWidth));
                shapeRoot.Add(new XElement("Tw", shape.WallWidth));
                shapeRoot.Add(new XElement("Tfh", shape.TopFlangeHaunch));
                shapeRoot.Add(new XElement("Twh", shape.WallHaunch));
                SaveRoot(root);
            }
        }

        /// <summary>
        /// A solid circle needs a single stored value, its diameter under "D".
        /// </summary>
        private IRegion2D LoadShapeO(ShapeType shapeType)
        {
            var shape = new ShapeO(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                // The shape's constructor diameter is passed along with the element, and the
                // result goes to SetDimensions.
                double default_D = DoubleConvertFrom(shapeRoot.Element("D"), shape.Diameter);
                shape.SetDimensions(default_D);

            }

            return shape;
        }
        /// <summary>
        /// Stores the circle's diameter as "D", the one child that LoadShapeO reads; region must be
        /// a ShapeO.
        /// </summary>
        private void SaveShapeO(ShapeType shapeType, IRegion2D region)
        {
            var shape_O = region as ShapeO;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("D", shape_O.Diameter));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// A hollow circle is stored by radius "R" and wall thickness "T", not by its diameter.
        /// </summary>
        private IRegion2D LoadShapeOHollow(ShapeType shapeType)
        {
            var shape = new ShapeOHollow(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {

                // Both values are read before SetDimensions(radius, thickness) is called.
                double default_R = DoubleConvertFrom(shapeRoot.Element("R"), shape.Radius);
                double default_T = DoubleConvertFrom(shapeRoot.Element("T"), shape.Thickness);
                shape.SetDimensions(default_R, default_T);
            }

            return shape;
        }
        /// <summary>
        /// Writes "R" and "T", matching LoadShapeOHollow; region must be a ShapeOHollow.
        /// </summary>
        private void SaveShapeOHollow(ShapeType shapeType, IRegion2D region)
        {
            var shape_o = region as ShapeOHollow;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("R", shape_o.Radius));
                shapeRoot.Add(new XElement("T", shape_o.Thickness));
                SaveRoot(root);
            }
        }

        /// <summary>
        /// The oval is read and set through its Rectangle2D view, so "W" and "H" are that
        /// rectangle's width and height.
        /// </summary>
        private IRegion2D LoadShapeOval(ShapeType shapeType)
        {
            var shape = new ShapeOval(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                // The cast to Rectangle2D is used both for the values passed in and for the
                // SetDimensions call below, and SaveShapeOval reads through the same cast.
                double w = DoubleConvertFrom(shapeRoot.Element("W"), ((Rectangle2D)shape).Width);
                double h = DoubleConvertFrom(shapeRoot.Element("H"), ((Rectangle2D)shape).Height);
                ((Rectangle2D)shape).SetDimensions(w, h);
            }

            return shape;
        }
        /// <summary>
        /// Writes the Rectangle2D width and height as "W" and "H"; region must be a ShapeOval.
        /// </summary>
        private void SaveShapeOval(ShapeType shapeType, IRegion2D region)
        {
            ShapeOval shape_o = region as ShapeOval;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("W", ((Rectangle2D)shape_o).Width));
                shapeRoot.Add(new XElement("H", ((Rectangle2D)shape_o).Height));
                SaveRoot(root);

            }
        }


        /// <summary>
        /// Loads a ShapeLl; the stored "Tf" and "Tw" map onto the shape's Th and Sh.
        /// </summary>
        private IRegion2D LoadShapeLl(ShapeType shapeType)
        {
            var shape = new ShapeLl(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                double B = DoubleConvertFrom(shapeRoot.Element("B"), shape.B);
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Tf = DoubleConvertFrom(shapeRoot.Element("Tf"), shape.Th);
                double Tw = DoubleConvertFrom(shapeRoot.Element("Tw"), shape.Sh);
                // SetDimensions takes the height first, so B and H are swapped relative to the
                // order they are read in.
                shape.SetDimensions(H,B, Tf,Tw);
            }

            return shape;
        }
        /// <summary>
        /// Writes B, H and the Th/Sh pair as "Tf"/"Tw", the same names LoadShapeLl reads; region
        /// must be a ShapeLl.
        /// </summary>
        private void SaveShapeLl(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeLl;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("B", s.B));
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Tf", s.Th));
                shapeRoot.Add(new XElement("Tw", s.Sh));
                SaveRoot(root);
            }
        }

        /// <summary>
        /// Loads a ShapeU from "B", "H", "Tb", "Tl" and "Tr".
        /// </summary>
        private IRegion2D LoadShapeU(ShapeType shapeType)
        {
            var shape = new ShapeU(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                // The locals Tf, Tw and Tl hold the stored Tb, Tl and Tr in that order, and they
                // reach SetDimensions(H, B, Tb, Tl, Tr) in that order.
                double B = DoubleConvertFrom(shapeRoot.Element("B"), shape.B);
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Tf = DoubleConvertFrom(shapeRoot.Element("Tb"), shape.Tb);
                double Tw = DoubleConvertFrom(shapeRoot.Element("Tl"), shape.Tl);
                double Tl = DoubleConvertFrom(shapeRoot.Element("Tr"), shape.Tr);
                shape.SetDimensions(H, B, Tf, Tw, Tl);
            }

            return shape;
        }
        /// <summary>
        /// Writes the five U dimensions under the same child names that LoadShapeU reads; region
        /// must be a ShapeU.
        /// </summary>
        private void SaveShapeU(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeU;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("B", s.B));
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Tb", s.Tb));
                shapeRoot.Add(new XElement("Tl", s.Tl));
                shapeRoot.Add(new XElement("Tr", s.Tr));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// Loads a ShapeZ from six children: top and bottom widths Bt and Bb, height H, Bw, Tb and
        /// Tt.
        /// </summary>
        private IRegion2D LoadShapeZ(ShapeType shapeType)
        {
            var shape = new ShapeZ(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                double Bt = DoubleConvertFrom(shapeRoot.Element("Bt"), shape.Bt);
                double Bb = DoubleConvertFrom(shapeRoot.Element("Bb"), shape.Bb);
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Bw = DoubleConvertFrom(shapeRoot.Element("Bw"), shape.Bw);
                double Tb = DoubleConvertFrom(shapeRoot.Element("Tb"), shape.Tb);
                double Tt = DoubleConvertFrom(shapeRoot.Element("Tt"), shape.Tt);
                // The argument order (H, Bt, Bb, Bw, Tt, Tb) differs from the read order, with H
                // first and Tt before Tb; a change to either list must keep the two in step.
                shape.SetDimensions(H, Bt, Bb, Bw, Tt, Tb);
            }

            return shape;
        }
        /// <summary>
        /// Writes the six Z children; region must be a ShapeZ.
        /// </summary>
        private void SaveShapeZ(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeZ;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("Bt", s.Bt));
                shapeRoot.Add(new XElement("Bb", s.Bb));
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Bw", s.Bw));
                shapeRoot.Add(new XElement("Tb", s.Tb));
                shapeRoot.Add(new XElement("Tt", s.Tt));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// ShapeS is stored with exactly the same six child names and SetDimensions order as
        /// ShapeZ.
        /// </summary>
        private IRegion2D LoadShapeS(ShapeType shapeType)
        {
            var shape = new ShapeS(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                double Bt = DoubleConvertFrom(shapeRoot.Element("Bt"), shape.Bt);
                double Bb = DoubleConvertFrom(shapeRoot.Element("Bb"), shape.Bb);
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Bw = DoubleConvertFrom(shapeRoot.Element("Bw"), shape.Bw);
                double Tb = DoubleConvertFrom(shapeRoot.Element("Tb"), shape.Tb);
                double Tt = DoubleConvertFrom(shapeRoot.Element("Tt"), shape.Tt);
                // Same argument order as the Z shape: height first, then Bt, Bb, Bw, and Tt before
                // Tb.
                shape.SetDimensions(H, Bt, Bb, Bw, Tt, Tb);
            }

            return shape;
        }
        /// <summary>
        /// Writes the six S children; region must be a ShapeS.
        /// </summary>
        private void SaveShapeS(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeS;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("Bt", s.Bt));
                shapeRoot.Add(new XElement("Bb", s.Bb));
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Bw", s.Bw));
                shapeRoot.Add(new XElement("Tb", s.Tb));
                shapeRoot.Add(new XElement("Tt", s.Tt));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// Every ShapeType routed here builds a Trapezoid1, whatever the type; only its stored
        /// element name differs.
        /// </summary>
        private IRegion2D LoadShapeTrapezoid(ShapeType shapeType)
        {
            var shape = new Trapezoid1(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Bt = DoubleConvertFrom(shapeRoot.Element("Bt"), shape.Bt);
                double Bb = DoubleConvertFrom(shapeRoot.Element("Bb"), shape.Bb);
                // Height comes first, then the top and bottom widths, the same order as the stored
                // children.
                shape.SetDimensions(H,Bt,Bb);
            }

            return shape;
        }
        /// <summary>
        /// Writes H, Bt and Bb; region must be a Trapezoid1.
        /// </summary>
        private void SaveShapeTrapezoid(ShapeType shapeType, IRegion2D region)
        {
            var s = region as Trapezoid1;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Bt", s.Bt));
                shapeRoot.Add(new XElement("Bb", s.Bb));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// Builds a ShapeL with the same four child names as the Ll shape, stored under its own
        /// ShapeType's element.
        /// </summary>
        private IRegion2D LoadShapeLr(ShapeType shapeType)
        {
            var shape = new ShapeL(true);
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                double B = DoubleConvertFrom(shapeRoot.Element("B"), shape.B);
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Tf = DoubleConvertFrom(shapeRoot.Element("Tf"), shape.Th);
                double Tw = DoubleConvertFrom(shapeRoot.Element("Tw"), shape.Sh);
                // As in LoadShapeLl, the height is passed before the width.
                shape.SetDimensions(H, B, Tf, Tw);
            }

            return shape;
        }
        /// <summary>
        /// Writes B, H, and Th/Sh as "Tf"/"Tw"; region must be a ShapeL.
        /// </summary>
        private void SaveShapeLr(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeL;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("B", s.B));
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Tf", s.Th));
                shapeRoot.Add(new XElement("Tw", s.Sh));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// Only ShapeType.I builds a ShapeI; any other type routed here gets a plain ShapeIBase.
        /// </summary>
        private IRegion2D LoadShapeI(ShapeType shapeType)
        {
            ShapeIBase shape = shapeType switch
            {
                ShapeType.I => new ShapeI(true),
                _ => new ShapeIBase(true)
            };

            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                // Stored names map onto the shape's members as Bt↔Bh, Bb↔Bs, Tft↔Th, Tfb↔Ts,
                // Hht↔Tfh and Hhb↔Bfh; SaveShapeI uses the same pairs.
                double Bt = DoubleConvertFrom(shapeRoot.Element("Bt"), shape.Bh);
                double Bb = DoubleConvertFrom(shapeRoot.Element("Bb"), shape.Bs);
                double H = DoubleConvertFrom(shapeRoot.Element("H"), shape.H);
                double Tft = DoubleConvertFrom(shapeRoot.Element("Tft"), shape.Th);
                double Tfb = DoubleConvertFrom(shapeRoot.Element("Tfb"), shape.Ts);
                double Tw = DoubleConvertFrom(shapeRoot.Element("Tw"), shape.Tw);
                double Hht = DoubleConvertFrom(shapeRoot.Element("Hht"), shape.Tfh);
                double Hhb = DoubleConvertFrom(shapeRoot.Element("Hhb"), shape.Bfh);
                // SetDimensions takes the two widths before the height, unlike the L, U, Z and S
                // shapes, which take the height first.
                shape.SetDimensions(Bt, Bb, H, Tft, Tfb, Tw, Hht, Hhb);
            }

            return shape;
        }
        private void SaveShapeI(ShapeType shapeType, IRegion2D region)
        {
            var s = region as ShapeIBase;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("Bt", s.Bh));
                shapeRoot.Add(new XElement("Bb", s.Bs));
                shapeRoot.Add(new XElement("H", s.H));
                shapeRoot.Add(new XElement("Tft", s.Th));
                shapeRoot.Add(new XElement("Tfb", s.Ts));
                shapeRoot.Add(new XElement("Tw", s.Tw));
                shapeRoot.Add(new XElement("Hht", s.Tfh));
                shapeRoot.Add(new XElement("Hhb", s.Bfh));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// A double-T shape: TT builds ShapeTT, TTp builds ShapeTT1, and other types get
        /// ShapeTTBase.
        /// </summary>
        private IRegion2D LoadShapeTT(ShapeType shapeType)
        {
            ShapeTTBase shape = shapeType switch
            {
                ShapeType.TT => new ShapeTT(true),
                ShapeType.TTp => new ShapeTT1(true),
                _ => new ShapeTTBase(true)
            };
            XElement? shapeRoot = TryFindShapeElement(shapeType.ToString());

            if (shapeRoot != null)
            {
                double width = DoubleConvertFrom(shapeRoot.Element("B"), shape.Width);
                double height = DoubleConvertFrom(shapeRoot.Element("H"), shape.Height);
                double Tf = DoubleConvertFrom(shapeRoot.Element("Tf"), shape.TopFlangeWidth);
                double Tw = DoubleConvertFrom(shapeRoot.Element("Tw"), shape.WallWidth);
                double Tfh = DoubleConvertFrom(shapeRoot.Element("Tfh"), shape.TopFlangeHaunch);
                // Two wall haunches, "Twh1" and "Twh2", and the wall spacing "S" extend the T
                // layout used by LoadShapeTrev.
                double Twh1 = DoubleConvertFrom(shapeRoot.Element("Twh1"), shape.WallHaunch1);
                double Twh2 = DoubleConvertFrom(shapeRoot.Element("Twh2"), shape.WallHaunch2);
                double S = DoubleConvertFrom(shapeRoot.Element("S"), shape.WallSpace);

                // All eight values go to SetDimensions in the order they were read.
                shape.SetDimensions(width, height, Tf, Tw, Tfh, Twh1, Twh2, S);
            }

            return shape;
        }
        /// <summary>
        /// Writes the eight double-T children; region must be a ShapeTTBase.
        /// </summary>
        private void SaveShapeTT(ShapeType shapeType, IRegion2D region)
        {
            var shape = region as ShapeTTBase;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeRoot.Add(new XElement("B", shape.Width));
                shapeRoot.Add(new XElement("H", shape.Height));
                shapeRoot.Add(new XElement("Tf", shape.TopFlangeWidth));
                shapeRoot.Add(new XElement("Tw", shape.WallWidth));
                shapeRoot.Add(new XElement("Tfh", shape.TopFlangeHaunch));
                shapeRoot.Add(new XElement("Twh1", shape.WallHaunch1));
                shapeRoot.Add(new XElement("Twh2", shape.WallHaunch2));
                shapeRoot.Add(new XElement("S", shape.WallSpace));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// Writes all 38 outer, inner and joint dimensions of a cell shape under the shape type's
        /// element; region must be a CellBase.
        /// </summary>
        private void SaveShapeCellBase(ShapeType shapeType, IRegion2D region)
        {
            var shape = region as CellBase;
            XElement? root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeRoot = FindAndClearOrCreateElement(root, shapeType.ToString());
                // Each child name is the name of the CellBase member it stores, so any reader has
                // to use the same names.
                shapeRoot.Add(new XElement("HOut1", shape.HOut1));
                shapeRoot.Add(new XElement("HOut2", shape.HOut2));
                shapeRoot.Add(new XElement("HOut21", shape.HOut21));
                shapeRoot.Add(new XElement("HOut22", shape.HOut22));
                shapeRoot.Add(new XElement("HOut3", shape.HOut3));
                shapeRoot.Add(new XElement("HOut31", shape.HOut31));
                shapeRoot.Add(new XElement("BOut1", shape.BOut1));
                shapeRoot.Add(new XElement("BOut11", shape.BOut11));
                shapeRoot.Add(new XElement("BOut12", shape.BOut12));
                shapeRoot.Add(new XElement("BOut2", shape.BOut2));
                shapeRoot.Add(new XElement("BOut21", shape.BOut21));
                shapeRoot.Add(new XElement("BOut3", shape.BOut3));
                shapeRoot.Add(new XElement("HIn1", shape.HIn1));
                shapeRoot.Add(new XElement("HIn2", shape.HIn2));
                shapeRoot.Add(new XElement("HIn21", shape.HIn21));
                shapeRoot.Add(new XElement("HIn22", shape.HIn22));
                shapeRoot.Add(new XElement("HIn3", shape.HIn3));
                shapeRoot.Add(new XElement("HIn31", shape.HIn31));
                shapeRoot.Add(new XElement("HIn4", shape.HIn4));
                shapeRoot.Add(new XElement("HIn41", shape.HIn41));
                shapeRoot.Add(new XElement("HIn42", shape.HIn42));
                shapeRoot.Add(new XElement("HIn5", shape.HIn5));
                shapeRoot.Add(new XElement("BIn1", shape.BIn1));
                shapeRoot.Add(new XElement("BIn11", shape.BIn11));
                shapeRoot.Add(new XElement("BIn12", shape.BIn12));
                shapeRoot.Add(new XElement("BIn21", shape.BIn21));
                shapeRoot.Add(new XElement("BIn3", shape.BIn3));
                shapeRoot.Add(new XElement("BIn31", shape.BIn31));
                shapeRoot.Add(new XElement("BIn32", shape.BIn32));
                shapeRoot.Add(new XElement("BIn4", shape.BIn4));
                shapeRoot.Add(new XElement("JO1", shape.JO1));
                shapeRoot.Add(new XElement("JO2", shape.JO2));
                shapeRoot.Add(new XElement("JO3", shape.JO3));
                shapeRoot.Add(new XElement("JI1", shape.JI1));
                shapeRoot.Add(new XElement("JI2", shape.JI2));
                shapeRoot.Add(new XElement("JI3", shape.JI3));
                shapeRoot.Add(new XElement("JI4", shape.JI4));
                shapeRoot.Add(new XElement("JI5", shape.JI5));
                // Saved once after the last child is added.
                SaveRoot(root);
            }
        }

        #endregion

        #region View updates

        /// <summary>The object drawn as selected in the section's drawing.</summary>
        private object actSelectedViewObject;

        /// <summary>
        /// Redraws what the present state shows: the results of the selected section in a result
        /// state, else its reinforced section; then the section's data panel.
        /// </summary>
        public void UpdateView(object obj = null)
        {
            // With no section to show, nothing is drawn, but "Project" is still raised so that
            // bound controls re-evaluate.
            if (Project == null || SelectedSingleCheckSection == null || SelectedSingleCheckSection.ReinfSection == null)
            {
                OnPropertyChanged("Project");
                return;
            }

            IReinforcedSection reinfSection = SelectedSingleCheckSection.ReinfSection;
            // All results are checked first: ResultPresenter gives null for AllResults, so without
            // this branch that state would fall through to the plain section drawing.
            if (ControlerState == ConcServicePresentStateEnum.AllResults)
                UpdateAllResults();
            else if (ResultPresenter(ControlerState) != null)
                UpdateViewConcreteResult(reinfSection);
            else
                UpdateViewReinfSection(reinfSection, ControlerState.ToString(), actSelectedViewObject);
            // The data panel is refreshed after every branch and is not recreated here (recreate
            // is false), so an existing panel is reused.
            UpdateSectionDataProp(reinfSection, false);
        }

        /// <summary>
        /// The command is enabled whenever a project is loaded, even with no section selected;
        /// UpdateView then takes its early return.
        /// </summary>
        private bool CanUpdateView(object obj)
        {
            return Project != null;
        }

        /// <summary>
        /// Presents the selected section's results of the check that the state (by default the
        /// present one, or the selected tab's in the all-results view) names.
        /// </summary>
        public void UpdateViewConcreteResult(IReinforcedSection reinfSection, ConcServicePresentStateEnum? state = null)
        {
            // The selected section is read once, so the guard and the presenter call use the same
            // section.
            ISingleCheckSection section = SelectedSingleCheckSection;
            if (Project == null || section == null || reinfSection == null)
                return;

            // An explicit state overrides the present one; for example, UpdateViewStrain passes
            // UlsCheckResponse and so reaches UpdateViewResultStrain.
            Action<ISingleCheckSection, IResultInSectionProvider> present = ResultPresenter(state ?? GetControlerStateInclResult());
            if (present != null)
            {
                // The presenter gets the section together with its result provider from
                // GetResultsInCurrectSection.
                present(section, GetResultsInCurrectSection());
                // "SceneStrain" is raised only when a presenter was found; a state with no results
                // leaves the result scene as it was.
                OnPropertyChanged("SceneStrain");
            }
        }

        /// <summary>The code operations' presentation of the check that a state shows, or null where the state shows no results.</summary>
        private Action<ISingleCheckSection, IResultInSectionProvider> ResultPresenter(ConcServicePresentStateEnum state)
        {
            // Without operations there is nothing to present, so every state then yields null.
            SingleCheckViewModelOperations o = viewModelOperations;
            if (o == null)
                return null;
            // Each state maps to a method group bound to the operations object read above; a state
            // not listed, such as AllResults or any drawing page, yields null.
            switch (state)
            {
                // Section, ULS and SLS overviews share one presenter.
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.UlsCheck:
                case ConcServicePresentStateEnum.SlsCheck:
                    return o.UpdateViewResultOveral;
                // Both diagram states use the same diagram presenter.
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    return o.UpdateViewResultDiagram;
                case ConcServicePresentStateEnum.UlsCheckResponse:
                    return o.UpdateViewResultStrain;
                case ConcServicePresentStateEnum.UlsCheckShear:
                    return o.UpdateViewResultShear;
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    return o.UpdateViewResultTorsion;
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    return o.UpdateViewResultInteraction;
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    return o.UpdateViewResultSLSStressLimit;
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    return o.UpdateViewResultCrackWidth;
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    return o.UpdateViewResultSLSStiffness;
                case ConcServicePresentStateEnum.SlsCheckDeflections:
                    return o.UpdateViewResultDeflections;
                case ConcServicePresentStateEnum.CheckFatigue:
                    return o.UpdateViewResultFatigue;
                case ConcServicePresentStateEnum.UlsDetailing:
                    return o.UpdateViewResultDetailing;
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    return o.UpdateViewResultMNKappaDiagram;
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                    return o.UpdateViewResultCrossSectionCharacteristics;
                case ConcServicePresentStateEnum.ConcreteCover:
                    return o.UpdateViewResultConcreteCover;
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                    return o.UpdateViewResultCreepAndShrinkage;
                case ConcServicePresentStateEnum.LinearStress:
                    return o.UpdateViewResultLinearStress;
                case ConcServicePresentStateEnum.LongTermLosses:
                    return o.UpdateViewResultLongTermLosses;
                case ConcServicePresentStateEnum.StateOfCrossSection:
                    return o.UpdateViewResultStateOfCrossSection;
                case ConcServicePresentStateEnum.Redistribution:
                    return o.UpdateViewResultRedistribution;
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:
                    return o.UpdateViewResultInitialStateOfCrossSection;
                case ConcServicePresentStateEnum.DesignReinforcement:
                    return o.UpdateViewResultDesignReinforcement;
                case ConcServicePresentStateEnum.FireResistance:
                    return o.UpdateViewResultFireResistance;
                // A null here makes UpdateView draw the reinforced section instead of results.
                default:
                    return null;
            }
        }

        /// <summary>Refreshes the all-results view (its tabs, then the selected tab's results), or the present results elsewhere.</summary>
        public void UpdateAllResults()
        {
            // Unlike UpdateView, this does not need ReinfSection; the non-all-results branch
            // passes it on, and UpdateViewConcreteResult returns if it is null.
            if (Project == null || SelectedSingleCheckSection == null)
                return;
            if (ControlerState == ConcServicePresentStateEnum.AllResults)
            {
                // The tabs view model is built on the first call; later calls refresh its data
                // with UpdateDataVM instead of building it again.
                if (allResultTabsVM == null)
                    allResultTabsVM = new AllResultTabsVM(this);
                else
                    allResultTabsVM.UpdateDataVM();
                // After the tabs are ready, the results of the selected tab are presented.
                allResultTabsVM.UpdateViewConcreteResult();
            }
            else
            {
                // In any other state, only the present state's results are refreshed.
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
            }
        }

        /// <summary>Sets the ribbon for the check of the selected result tab.</summary>
        public void UpdateAllResultsRibbon(ConcServicePresentStateEnum state)
        {
            // The ribbon is rebuilt only when there is a project and a section, but the property
            // change below is raised in every case.
            if (Project != null && SelectedSingleCheckSection != null)
                UpdateRibbonAndButtons();
            OnPropertyChanged("ResultsControlerState");
        }

        private void UpdateViewStrain(object obj)
        {
            // UlsCheckResponse is forced here, so the strain presenter runs whatever the present
            // state is.
            if (SelectedSingleCheckSection != null)
                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection, ConcServicePresentStateEnum.UlsCheckResponse);
        }

        private bool CanUpdateViewStrain(object obj)
        {
            return Project != null && SelectedSingleCheckSection != null;
        }

        /// <summary>Redraws the results after a result point was picked, with the point as the selected one.</summary>
        private void UpdateViewStressStrainDiagram(IReinforcedSection reinfSection)
        {
            // The results are redrawn first, and then the picked point's property is raised, so
            // bindings see the redrawn results.
            UpdateViewConcreteResult(reinfSection);
            OnPropertyChanged("ActSelectedReinfSectPoint");
        }

        /// <summary>Redraws the selected section's drawing of the present state with the object selected last.</summary>
        public void UpdateViewReinfSection(string which)
        {
            // Reuses the object highlighted last, so a redraw for another page keeps it red when
            // it is drawn there.
            if (SelectedSingleCheckSection != null)
                UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, which, actSelectedViewObject);
        }

        private void UpdateViewReinfSectionByActSelObject()
        {
            // The first non-null selection wins, in this order: reinforcement group, bar, stirrup,
            // looped bar layer, cut, joint, opening. If both a group and a stirrup are set, the
            // group is highlighted.
            object selected = (object)actSelectedReinfGroup ?? (object)actSelectedReinfBar ?? (object)actSelectedStirrup ?? (object)actSelectedLoopedBarLayer
                ?? (object)actSelectedCut ?? (object)actSelectedJoint ?? actSelectedOpening;
            if (SelectedSingleCheckSection != null)
                UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, ControlerState.ToString(), selected);
        }

        /// <summary>
        /// Draws a reinforced section into the window's scene: its components and openings, joints,
        /// and, but for the shape page ("CssShape"), its bars, tendons, ducts and stirrups, the
        /// selected object in red; each item tagged with its object, so that a click selects it.
        /// </summary>
        public void UpdateViewReinfSection(IReinforcedSection reinfSection, string which, object selected = null)
        {
            // The selection is remembered before drawing, so a later UpdateView or
            // UpdateViewReinfSection(string) highlights the same object again.
            actSelectedViewObject = selected;
            // A new scene is built on every call rather than editing the old one.
            Scene2D drawing = new Scene2D();
            // With no section, the empty scene still replaces the old one, which clears the view.
            if (reinfSection != null)
                DrawReinfSection(drawing, reinfSection, which != ConcServicePresentStateEnum.CssShape.ToString(), true, selected);
            Scene = drawing;
            // The new scene also goes to the result view, if that view exists, so the view shows
            // the latest call of this method or of UpdateViewReinfSectionModel.
            RewriteMainScene(drawing);
            OnPropertyChanged("Scene");
        }

        /// <summary>Draws the section whose model a check presents into the result scene.</summary>
        public void UpdateViewReinfSectionModel(IReinforcedSection reinfSection, IReinforcedSectModel model, bool showReinfSectionInfo = true, bool showStirrups = true, object result = null, object selected = null)
        {
            // Both the section and the model must be given, or nothing is drawn and SceneStrain is
            // kept.
            if (reinfSection == null || model == null)
                return;
            Scene2D drawing = new Scene2D();
            // The flags choose whether bars and stirrups are drawn; a false showReinfSectionInfo
            // also leaves out the stirrups.
            DrawReinfSection(drawing, reinfSection, showReinfSectionInfo, showStirrups, selected);
            // The drawing goes to SceneStrain, not Scene, so the section page's scene is left as
            // it was.
            SceneStrain = drawing;
            RewriteMainScene(drawing);
            OnPropertyChanged("SceneStrain");
        }

        /// <summary>
        /// Both scene updates push their drawing into the same "concrResultView" control, so the
        /// last call made decides what it shows.
        /// </summary>
        private void RewriteMainScene(Scene2D drawing)
        {
            // No region manager or no "MainRegion" means there is no view to rewrite; the Scene or
            // SceneStrain property is still set by the caller.
            if (RegionManager == null || !RegionManager.Regions.ContainsRegionWithName("MainRegion"))
                return;
            // The cast yields null when the view is missing or is not a SceneControl2D, and the
            // rewrite is then skipped.
            SceneControl2D view = RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            if (view != null && view.PresenterScene != null)
                view.PresenterScene.RewriteScene(drawing, true);
        }

        /// <summary>
        /// Draws a section in layers (shape, joints, bars, stirrups); each item is tagged with its
        /// model object, and it is red when selected equals that object.
        /// </summary>
        private static void DrawReinfSection(Scene2D drawing, IReinforcedSection reinfSection, bool reinforcement, bool stirrups, object selected)
        {
            // Both pens are built with a width of 0.0 and differ only in colour.
            Scene2D.Pen pen = Scene2D.CreatePen(System.Windows.Media.Colors.Black, 0.0);
            Scene2D.Pen selectedPen = Scene2D.CreatePen(System.Windows.Media.Colors.Red, 0.0);
            if (reinfSection.CrossSection != null)
            {
                // Each component is drawn as its outline polygon and then one polygon per opening,
                // each tagged with its own object so that a click can tell them apart.
                foreach (ICssComponent component in reinfSection.CrossSection.Components)
                {
                    // Components without geometry are skipped instead of stopping the drawing.
                    if (component.Geometry == null)
                        continue;
                    // selected and component are compared by reference (the static type is
                    // object), so only the very instance held by the section turns red.
                    drawing.AddPolygon(PolygonPoints(component.Geometry.Outline), selected == component ? selectedPen : pen, null, component);
                    foreach (IPolyLine2D opening in component.Geometry.Openings)
                        drawing.AddPolygon(PolygonPoints(opening), selected == opening ? selectedPen : pen, null, opening);
                }
                // Joints are drawn as open curves, not filled polygons.
                foreach (ICssJoint joint in reinfSection.CrossSection.Joints)
                {
                    if (joint.Geometry != null)
                        drawing.CreateCurve(PolygonPoints(joint.Geometry), selected == joint ? selectedPen : pen, joint);
                }
            }
            // On the shape page, the drawing ends here, so neither bars nor stirrups appear.
            if (!reinforcement)
                return;
            // Reinforcement groups, tendon layers and tendon duct layers are drawn as one sequence
            // of bar circles.
            foreach (IReinfBarsGroupBase group in reinfSection.LongReinf.Groups.Concat(reinfSection.TendonLayers).Concat(reinfSection.TendonDuctLayers))
            {
                // Each bar is a circle of half its diameter, so a 16 diameter gives radius 8. It
                // turns red when either its group or the bar itself is selected, so selecting a
                // layer highlights all of its bars.
                foreach (IReinfBarBase bar in group.Bars)
                    drawing.AddCircle(bar.CentrePoint, bar.Diameter / 2.0, (selected == group || selected == bar ? selectedPen : pen).Brush, bar);
            }
            // With stirrups off, the bars are drawn but no stirrup shapes are.
            if (!stirrups)
                return;
            // Each stirrup's polyline is built by the shear reinforcement from the stirrup; when
            // it returns null, the stirrup is skipped.
            foreach (IOneStirrup stirrup in reinfSection.ShearReinf.Stirrups)
            {
                IPolyLine2D shape = reinfSection.ShearReinf.CreateStirrupShape(stirrup, true);
                if (shape != null)
                    drawing.CreateCurve(PolygonPoints(shape), selected == stirrup ? selectedPen : pen, stirrup);
            }
        }

        /// <summary>
        /// Turns a polyline into the points of its vertices: the start point and then each
        /// segment's end point. A four-segment closed square gives five points, the last equal to
        /// the first.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Point> PolygonPoints(IPolyLine2D polyline)
        {
            // A null polyline gives an empty sequence, not an exception, so a missing shape draws
            // nothing.
            if (polyline == null)
                yield break;
            // Only end points are yielded, so any curvature within a segment is not carried into
            // the drawing.
            yield return polyline.StartPoint;
            foreach (ISegment2D segment in polyline.Segments)
                yield return segment.EndPoint;
        }

        /// <summary>
        /// Shows the selected section's data panel (its loads and project data) for the present
        /// state, made anew where asked, and zooms its drawing.
        /// </summary>
        public void UpdateSectionDataProp(IReinforcedSection reinfSection, bool recreate, bool zoomAll = true)
        {
            // Without a project, a sections view model or a section, the panel is neither built
            // nor bound.
            if (Project == null || SectionsViewModel == null || reinfSection == null)
                return;
            // Recreate disposes the old panel before a new one is made, so the old panel's
            // resources are not left behind.
            if (recreate && sectDataPropVM != null)
            {
                sectDataPropVM.Dispose();
                sectDataPropVM = null;
            }
            // The panel is created lazily and reused on later calls while recreate is false.
            if (sectDataPropVM == null)
                sectDataPropVM = new SectionDataPropVM(Project, container, SectionsViewModel);
            // The panel becomes the DataContext of every FrameworkElement view in the property
            // region, not only the first.
            if (RegionManager != null && RegionManager.Regions.ContainsRegionWithName(GALVENO.ServiceTypes.ParameterNames.PropertyRegion))
            {
                foreach (System.Windows.FrameworkElement view in RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.PropertyRegion].Views.OfType<System.Windows.FrameworkElement>())
                    view.DataContext = sectDataPropVM;
            }
            // Zooming is skipped when asked or when the panel's scene or presenter is not there
            // yet; ZoomAll gets 3 as its argument.
            if (zoomAll && sectDataPropVM.Scene2D != null && sectDataPropVM.Scene2D.PresenterScene != null)
                sectDataPropVM.Scene2D.PresenterScene.ZoomAll(3);
            OnPropertyChanged("SectDataPropVM");
        }

        /// <summary>
        /// Selects the reinforcement group whose Id matches; no match leaves the group null, and
        /// nothing is drawn red.
        /// </summary>
        internal void UpdateSelectedReinfLayer(int id)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null)
                return;
            // The old selection tag is removed before the new selection is set and drawn.
            DeleteSelectionTag();
            // FirstOrDefault takes the first group when two share an Id.
            actSelectedReinfGroup = reinfSection.LongReinf.Groups.FirstOrDefault(g => g.Id == id);
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssReinforcement.ToString(), actSelectedReinfGroup);
        }

        /// <summary>
        /// Tendon layers share actSelectedReinfGroup with reinforcement groups and are drawn on the
        /// tendon page.
        /// </summary>
        internal void UpdateSelectedTendonLayer(int id)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null)
                return;
            DeleteSelectionTag();
            // A match is looked up among the tendon layers only.
            actSelectedReinfGroup = reinfSection.TendonLayers.FirstOrDefault(g => g.Id == id);
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssTendon.ToString(), actSelectedReinfGroup);
        }

        /// <summary>
        /// Duct layers also go into actSelectedReinfGroup and are drawn on the tendon page.
        /// </summary>
        internal void UpdateSelectedTendonDuctLayer(int id)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null)
                return;
            DeleteSelectionTag();
            actSelectedReinfGroup = reinfSection.TendonDuctLayers.FirstOrDefault(g => g.Id == id);
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssTendon.ToString(), actSelectedReinfGroup);
        }

        /// <summary>
        /// The stirrup is chosen by Id and drawn on the reinforcement page; an unknown Id clears
        /// the stirrup selection.
        /// </summary>
        internal void UpdateSelectedStirrup(int id)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null)
                return;
            DeleteSelectionTag();
            // The stirrup sits in actSelectedStirrup, which comes third in the precedence of
            // UpdateViewReinfSectionByActSelObject.
            actSelectedStirrup = reinfSection.ShearReinf.Stirrups.FirstOrDefault(s => s.Id == id);
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssReinforcement.ToString(), actSelectedStirrup);
        }

        /// <summary>
        /// The looped bar layer is chosen by Id among the shear reinforcement's looped bars and
        /// drawn on the reinforcement page.
        /// </summary>
        internal void UpdateSelectedLoopedBarLayer(int id)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null)
                return;
            DeleteSelectionTag();
            actSelectedLoopedBarLayer = reinfSection.ShearReinf.LoopedBars.FirstOrDefault(l => l.Id == id);
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssReinforcement.ToString(), actSelectedLoopedBarLayer);
        }

        /// <summary>Selects the cut at the index (none where it is out of range).</summary>
        internal void UpdateSelectedCut(int index)
        {
            // Needs the cross-section, since the cuts belong to it.
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null || reinfSection.CrossSection == null)
                return;
            DeleteSelectionTag();
            var cuts = reinfSection.CrossSection.Cuts.Cuts;
            // With two cuts, index 1 picks the second, while index 2 or -1 gives null.
            actSelectedCut = index >= 0 && index < cuts.Count ? cuts[index] : null;
            // "Cut" is not the CssShape name, so bars and stirrups are drawn along with the cut
            // selection.
            UpdateViewReinfSection(reinfSection, "Cut", actSelectedCut);
        }

        /// <summary>Selects the joint at the index; -1 selects none.</summary>
        internal void UpdateSelectedJoint(int index)
        {
            // Drawn on the shape page, so only the shape and joints appear, with the selected
            // joint in red.
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null || reinfSection.CrossSection == null)
                return;
            DeleteSelectionTag();
            var joints = reinfSection.CrossSection.Joints;
            // The same bounds check as for cuts: any index outside the list clears the joint
            // selection.
            actSelectedJoint = index >= 0 && index < joints.Count ? joints[index] : null;
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssShape.ToString(), actSelectedJoint);
        }

        /// <summary>Selects the component at the index, or its opening where one is given (-1 for none).</summary>
        internal void UpdateSelectedComponent(int component, int opening)
        {
            // Needs the cross-section, whose components are indexed here.
            IReinforcedSection reinfSection = SelectedSingleCheckSection?.ReinfSection;
            if (reinfSection == null || reinfSection.CrossSection == null)
                return;
            DeleteSelectionTag();
            // An out-of-range component index gives null, not an exception; its openings are then
            // null as well.
            ICssComponent selectedComponent = reinfSection.CrossSection.Components.ElementAtOrDefault(component);
            IList<IPolyLine2D> openings = selectedComponent?.Geometry?.Openings;
            // Only an opening index inside that component's list selects an opening; otherwise
            // actSelectedOpening is cleared.
            actSelectedOpening = openings != null && opening >= 0 && opening < openings.Count ? openings[opening] : null;
            // A valid opening is drawn red ahead of its component. For example, (1, -1) highlights
            // component 1, and (1, 0) highlights its first opening instead.
            UpdateViewReinfSection(reinfSection, ConcServicePresentStateEnum.CssShape.ToString(), (object)actSelectedOpening ?? selectedComponent);
        }

        /// <summary>The rotation of the selected section's drawing, read from its member's presentation attribute (an extreme's from its section's).</summary>
        internal double SelectedSingleCheckSectionLcsRotation()
        {
            // The section is read once so that the later casts all apply to the same object.
            ISingleCheckSection section = SelectedSingleCheckSection;
            // An extreme section is replaced by the section it belongs to, since the attribute is
            // read from that section.
            ISingleCheckSection realSection = (section as ISectionExtremeBase)?.Section ?? section;
            IPresentationAttribute attribute = (realSection as IMemberAttributes)?.GetAttribute<IPresentationAttribute>();
            // With no presentation attribute, the drawing is not rotated (0.0).
            return attribute != null ? attribute.CssRotation : 0.0;
        }

        /// <summary>How the capacity check is presented, as the project's result setting holds it.</summary>
        private TypePresentResult PresentSectionCheckCapacitty()
        {
            // Without a project or a result setting, None is returned.
            return Project != null && Project.ResultPresentationSetting != null ? Project.ResultPresentationSetting.TypePresentResultCapacity : TypePresentResult.None;
        }

        /// <summary>
        /// Long-term losses that were not calculated are recalculated with the loads, unless the
        /// user recalculates the forces: then the explanation is shown and nothing is presented.
        /// </summary>
        private bool ValidateLongTermLossesResult()
        {
            // All three must hold before the explanation is shown; a missing project or setting
            // lets the caller go ahead.
            if (Project != null && Project.ResultPresentationSetting != null && Project.ResultPresentationSetting.RecalcForcesByUser)
            {
                PresentNotRecalculatedExplanation(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.NotCalculatedLossesExpl);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The concrete's diagram parameters of a section for a check result, as the project's
        /// code reads them (its protocol builder's).
        /// </summary>
        internal IMatDiagramConcreteParam GetMatDiagramConcreteParam(ISingleCheckSection section, IReinforcedSectModelFactory modelFactory, IResultCheckBase result = null, IResultInSectionCaseProvider resultProvider = null)
        {
            // Returns null when there is no project or section, before any builder is made.
            if (Project == null || section == null)
                return null;
            var input = new CalcProtocolBuilder.InputParam(Project, modelFactory);
            // The builder is picked by design code: SIA and GFRP get their own builders, and every
            // other code uses the EN one. The cast makes the conditional's common type the base
            // class.
            CalcProtocolBuilderCode builder = Project.ProjectData.Code == CountryCode.SIA ? new CalcProtocolBuilderCodeSIA(input, null)
                : Project.ProjectData.Code == CountryCode.GFRP ? new CalcProtocolBuilderCodeGFRP(input, null)
                : (CalcProtocolBuilderCode)new CalcProtocolBuilderCodeEN(input, null);
            // An extreme section with no provider given gets the case results of the section it
            // belongs to.
            if (resultProvider == null && section is ISectionExtremeBase)
                resultProvider = Project.ProjectResults.GetResultsInSectionCase((section as ISectionExtremeBase).Section);
            return builder.GetMatDiagramConcreteParam(section, modelFactory, result, resultProvider);
        }

        /// <summary>Hands the dialog request on to the section's data panel, which opens the dialog it names.</summary>
        private void OpenDialog(object obj)
        {
            // A null argument or a panel not yet built makes this a no-op.
            if (sectDataPropVM != null && obj != null)
                sectDataPropVM.OpenDialogCommand.Execute(obj);
        }

        /// <summary>
        /// Enabled as soon as the panel exists, even though a null argument still does nothing.
        /// </summary>
        private bool CanOpenDialog(object obj)
        {
            return sectDataPropVM != null;
        }

        /// <summary>Opens the reinforcement page, where the layer creators stand.</summary>
        private void ReinfLayerCreator(object obj)
        {
            // Only switches the page; no layer is created here.
            Navigate(ConcServicePresentStateEnum.CssReinforcement);
        }

        /// <summary>
        /// Needs a selected section with a reinforced section and its cross-section.
        /// </summary>
        private bool CanReinfLayerCreator(object obj)
        {
            return SelectedSingleCheckSection != null && SelectedSingleCheckSection.ReinfSection != null && SelectedSingleCheckSection.ReinfSection.CrossSection != null;
        }

        private bool CanLoadInternalForces(object obj)
        {
            // The test is on SelectedCheckSection, not SelectedSingleCheckSection, and only a
            // StagedSection passes.
            return Project != null && SelectedCheckSection is StagedSection;
        }

        private void OnStartLM(object obj)
        {
            // What the L manager command starts is in no file.
        }

        public void ResetOwnerComponent()
        {
            // What the default owner component is and how it is reset is in no file.
        }

        /// <summary>
        /// Edits the selected section's reinforced section in the general reinforced section
        /// editor (GrcsHelper's OpenGrssDialog); an edited section replaces it and its results go.
        /// </summary>
        private void StartGRCS(object obj)
        {
            // The section is read once so the checks, the editor call and the replacement all
            // refer to the same section.
            ISingleCheckSection section = SelectedSingleCheckSection;
            // The member data comes from the section's check member; without it the editor gets no
            // member type and is not opened.
            IConcreteMemberData memberData = section?.CheckMember?.GetAttribute<IConcreteMemberData>();
            if (section == null || section.ReinfSection == null || memberData == null)
                return;
            // The editor is found by name through reflection as a public static method, including
            // inherited ones, and is called with a null target. The 16 arguments are matched by
            // position, so their order and count must stay in step with its parameter list.
            IReinforcedSection edited = LoadGrcsAssembly().GetMethod("OpenGrssDialog", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, new object[]
            {
                section.ReinfSection, null, null, Project.StructuralModelFake, CalculatorManager, Project.ConcreteSetup, new NonConformityInSection(), null,
                IsStandAloneRCS, (int)ControlerState, memberData.MemberType, 0.0, SelectedSingleCheckSectionLcsRotation(), null, null, MainView,
            }) as IReinforcedSection;
            // A null result, or one that is not an IReinforcedSection, leaves the section and its
            // results untouched.
            if (edited != null)
            {
                // The order matters: the section is replaced, its old results are dropped, and
                // only then is the view redrawn, so stale results are not shown for the edited
                // section.
                section.ReinfSection = edited;
                DeleteResultsActSection(section);
                UpdateView();
            }
        }

        private bool CanStartGRCS(object obj)
        {
            // Blocked when IsRCSFromTD is set, and otherwise needs the same selected section,
            // reinforced section and cross-section as the layer creator.
            return !IsRCSFromTD && SelectedSingleCheckSection != null && SelectedSingleCheckSection.ReinfSection != null && SelectedSingleCheckSection.ReinfSection.CrossSection != null;
        }

        #endregion
    }
}
