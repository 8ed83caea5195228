/*
 * Stores the dimensions of several concrete beam cross-section shapes as XML and rebuilds shapes
 * from it, with a Save and usually a Load method per shape class. A Save casts the region to its
 * shape class and gets the settings root from LoadOrCreateRoot. It then gets a per-shape element
 * named after the ShapeType value, appends one child per dimension and writes the root back
 * through SaveRoot. A Load starts from a default-constructed shape and looks up the same element
 * through TryFindShapeElement. It reads each child with DoubleConvertFrom and applies all values
 * in one SetDimensions call. Child names must match between Save and Load, but child order does
 * not matter because lookups go by name.
 */
using CI.Common;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using System;
using System.Xml.Linq;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        /// <summary>
        /// Writes the ten dimensions of a BeamShapeIHaunchChamferAssym. The region is expected to
        /// be that class, because the as-cast yields null for any other type and value is read
        /// without a check.
        /// </summary>
        private void SaveShapeBeamShapeIHaunchChamferAssym(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeIHaunchChamferAssym value = region as BeamShapeIHaunchChamferAssym;
            // The root is obtained again on every save rather than kept in a field. When
            // LoadOrCreateRoot returns null, the whole save is skipped and the method returns
            // without error.
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                // The element name is the enum member name of shapeType. A later load must pass
                // the same ShapeType value, because a different value addresses a different
                // element.
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                // XElement formats each double through XmlConvert, so the stored text is
                // culture-invariant and uses a dot as the decimal separator whatever the current
                // culture.
                shapeElement.Add(new XElement("Bbf", value.Bbf));

                shapeElement.Add(new XElement("Hbf", value.Hbf));
                shapeElement.Add(new XElement("Hbfh", value.Hbfh));
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("Bwh", value.Bwh));
                shapeElement.Add(new XElement("H", value.H));
                shapeElement.Add(new XElement("Htfh", value.Htfh));
                shapeElement.Add(new XElement("Htf", value.Htf));
                shapeElement.Add(new XElement("Btfl", value.Btfl));
                shapeElement.Add(new XElement("Btfr", value.Btfr));
                // SaveRoot runs once, only after every child has been added to the element.
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeIrevDegen from stored XML. When no element exists for shapeType, the
        /// default-constructed shape is returned as it is, so the result is never null.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeIrevDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeIrevDegen shape = new BeamShapeIrevDegen();
            // TryFindShapeElement takes only the element name and finds the root itself, unlike
            // the save path, which passes the root it loaded.
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                // Element returns null when a child is absent, and the default shape's own value
                // is passed alongside it as the fallback. For example, a stored element holding
                // Bbf 500 and no Bw child gives Bbf 500 while Bw keeps the default.
                double Bbf = DoubleConvertFrom(shapeElement.Element("Bbf"), shape.Bbf);
                double Bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double Hbf = DoubleConvertFrom(shapeElement.Element("Hbf"), shape.Hbf);
                double Hbfh = DoubleConvertFrom(shapeElement.Element("Hbfh"), shape.Hbfh);
                double H = DoubleConvertFrom(shapeElement.Element("H"), shape.H);
                double Htfh = DoubleConvertFrom(shapeElement.Element("Htfh"), shape.Htfh);
                double Btf = DoubleConvertFrom(shapeElement.Element("Btf"), shape.Btf);
                // All seven values are applied together, in SetDimensions parameter order; here
                // that order matches the order the save writes them.
                shape.SetDimensions(Bbf, Bw, Hbf, Hbfh, H, Htfh, Btf);
            }
            return shape;
        }
        /// <summary>
        /// Writes the seven values that LoadShapeBeamShapeIrevDegen reads back, under the same
        /// child names Bbf, Bw, Hbf, Hbfh, H, Htfh and Btf.
        /// </summary>
        private void SaveShapeBeamShapeIrevDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeIrevDegen value = region as BeamShapeIrevDegen;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeElement.Add(new XElement("Bbf", value.Bbf));
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("Hbf", value.Hbf));
                shapeElement.Add(new XElement("Hbfh", value.Hbfh));
                shapeElement.Add(new XElement("H", value.H));
                shapeElement.Add(new XElement("Htfh", value.Htfh));
                shapeElement.Add(new XElement("Btf", value.Btf));
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeIrevDegenAdd. Compared with BeamShapeIrevDegen it stores H2 in place
        /// of H and adds Hc, L and R, ten values in all.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeIrevDegenAdd(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeIrevDegenAdd shape = new BeamShapeIrevDegenAdd();
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double Bbf = DoubleConvertFrom(shapeElement.Element("Bbf"), shape.Bbf);
                double Bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double Hbf = DoubleConvertFrom(shapeElement.Element("Hbf"), shape.Hbf);
                double Hbfh = DoubleConvertFrom(shapeElement.Element("Hbfh"), shape.Hbfh);
                double H2 = DoubleConvertFrom(shapeElement.Element("H2"), shape.H2);
                double Htfh = DoubleConvertFrom(shapeElement.Element("Htfh"), shape.Htfh);
                double Hc = DoubleConvertFrom(shapeElement.Element("Hc"), shape.Hc);
                double Btf = DoubleConvertFrom(shapeElement.Element("Btf"), shape.Btf);
                double L = DoubleConvertFrom(shapeElement.Element("L"), shape.L);
                double R = DoubleConvertFrom(shapeElement.Element("R"), shape.R);
                // The arguments are positional and all of them are double. A reordering of
                // SetDimensions parameters must therefore be mirrored here, because swapping L and
                // R, for instance, still compiles and exchanges the two values.
                shape.SetDimensions(Bbf, Bw, Hbf, Hbfh, H2, Htfh, Hc, Btf, L, R);
            }
            return shape;
        }
        /// <summary>
        /// Writes the ten children that LoadShapeBeamShapeIrevDegenAdd reads, including H2 rather
        /// than H, so the two shape variants never read each other's height child.
        /// </summary>
        private void SaveShapeBeamShapeIrevDegenAdd(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeIrevDegenAdd value = region as BeamShapeIrevDegenAdd;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());

                shapeElement.Add(new XElement("Bbf", value.Bbf));

                shapeElement.Add(new XElement("Bw", value.Bw));

                shapeElement.Add(new XElement("Hbf", value.Hbf));
                shapeElement.Add(new XElement("Hbfh", value.Hbfh));
                shapeElement.Add(new XElement("H2", value.H2));
                shapeElement.Add(new XElement("Htfh", value.Htfh));
                shapeElement.Add(new XElement("Hc", value.Hc));
                shapeElement.Add(new XElement("Btf", value.Btf));
                shapeElement.Add(new XElement("L", value.L));
                shapeElement.Add(new XElement("R", value.R));
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeIZDegen from nine values. Several child names such as Bn, Hn, Hc, L
        /// and R are shared with BeamShapeZDegen, but each shape reads only from the element named
        /// by its own ShapeType.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeIZDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeIZDegen shape = new BeamShapeIZDegen();
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                // Bn3 and Hc3 exist only for this shape, while BeamShapeZDegen has Hn3 instead.
                double Bn = DoubleConvertFrom(shapeElement.Element("Bn"), shape.Bn);
                double Bn3 = DoubleConvertFrom(shapeElement.Element("Bn3"), shape.Bn3);
                double Hn = DoubleConvertFrom(shapeElement.Element("Hn"), shape.Hn);
                double Hc = DoubleConvertFrom(shapeElement.Element("Hc"), shape.Hc);
                double L = DoubleConvertFrom(shapeElement.Element("L"), shape.L);
                double Hn2 = DoubleConvertFrom(shapeElement.Element("Hn2"), shape.Hn2);
                double Hc2 = DoubleConvertFrom(shapeElement.Element("Hc2"), shape.Hc2);
                double Hc3 = DoubleConvertFrom(shapeElement.Element("Hc3"), shape.Hc3);
                double R = DoubleConvertFrom(shapeElement.Element("R"), shape.R);
                // The argument order Bn, Bn3, Hn, Hc, L, Hn2, Hc2, Hc3, R is the same order the
                // save method writes the children.
                shape.SetDimensions(Bn, Bn3, Hn, Hc, L, Hn2, Hc2, Hc3, R);
            }
            return shape;
        }
        /// <summary>
        /// Writes the nine children read by LoadShapeBeamShapeIZDegen. An earlier save for the same
        /// ShapeType goes through FindAndClearOrCreateElement before these children are added.
        /// </summary>
        private void SaveShapeBeamShapeIZDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeIZDegen value = region as BeamShapeIZDegen;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());

                shapeElement.Add(new XElement("Bn", value.Bn));
                shapeElement.Add(new XElement("Bn3", value.Bn3));
                shapeElement.Add(new XElement("Hn", value.Hn));
                shapeElement.Add(new XElement("Hc", value.Hc));
                shapeElement.Add(new XElement("L", value.L));
                shapeElement.Add(new XElement("Hn2", value.Hn2));
                shapeElement.Add(new XElement("Hc2", value.Hc2));
                shapeElement.Add(new XElement("Hc3", value.Hc3));
                shapeElement.Add(new XElement("R", value.R));
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeLDegen from six values: Bw, H, H2, Bw2, Bw3 and Bla. Any child
        /// missing from the stored element leaves that dimension at the default shape's value.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeLDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeLDegen shape = new BeamShapeLDegen();
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double Bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double H = DoubleConvertFrom(shapeElement.Element("H"), shape.H);
                double H2 = DoubleConvertFrom(shapeElement.Element("H2"), shape.H2);
                double Bw2 = DoubleConvertFrom(shapeElement.Element("Bw2"), shape.Bw2);
                double Bw3 = DoubleConvertFrom(shapeElement.Element("Bw3"), shape.Bw3);
                double Bla = DoubleConvertFrom(shapeElement.Element("Bla"), shape.Bla);
                // SetDimensions receives all six values in one call instead of six property
                // assignments, so the shape gets the full set at once.
                shape.SetDimensions(Bw, H, H2, Bw2, Bw3, Bla);
            }
            return shape;
        }
        /// <summary>
        /// Writes the six children read by LoadShapeBeamShapeLDegen, in the same order as its
        /// SetDimensions arguments.
        /// </summary>
        private void SaveShapeBeamShapeLDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeLDegen value = region as BeamShapeLDegen;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("H", value.H));
                shapeElement.Add(new XElement("H2", value.H2));
                shapeElement.Add(new XElement("Bw2", value.Bw2));
                shapeElement.Add(new XElement("Bw3", value.Bw3));
                shapeElement.Add(new XElement("Bla", value.Bla));

                SaveRoot(root);
            }
        }
        /// <summary>
        /// BeamShapeRevU is constructed with the argument true. The matching save records only the
        /// five dimensions, so that constructor argument is not read from XML.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeRevU(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeRevU shape = new BeamShapeRevU(true);
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                // Tl and Tr are separate children, so the two values are stored and restored
                // independently of each other.
                double H = DoubleConvertFrom(shapeElement.Element("H"), shape.H);
                double B = DoubleConvertFrom(shapeElement.Element("B"), shape.B);
                double Tl = DoubleConvertFrom(shapeElement.Element("Tl"), shape.Tl);
                double Tr = DoubleConvertFrom(shapeElement.Element("Tr"), shape.Tr);
                double Tb = DoubleConvertFrom(shapeElement.Element("Tb"), shape.Tb);

                // SetDimensions takes H before B here, the same order in which the save writes
                // them.
                shape.SetDimensions(H, B, Tl, Tr, Tb);
            }
            return shape;
        }
        /// <summary>
        /// Writes the five children H, B, Tl, Tr and Tb, the only values LoadShapeBeamShapeRevU
        /// restores.
        /// </summary>
        private void SaveShapeBeamShapeRevU(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeRevU value = region as BeamShapeRevU;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeElement.Add(new XElement("H", value.H));
                shapeElement.Add(new XElement("B", value.B));
                shapeElement.Add(new XElement("Tl", value.Tl));
                shapeElement.Add(new XElement("Tr", value.Tr));
                shapeElement.Add(new XElement("Tb", value.Tb));

                SaveRoot(root);
            }
        }

        /// <summary>
        /// Rebuilds a BeamShapeTrevChamferHaunchD from eight values, also starting from a shape
        /// constructed with true. The local named height carries the child named H.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeTrevChamferHaunchD(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeTrevChamferHaunchD shape = new BeamShapeTrevChamferHaunchD(true);
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double bbf = DoubleConvertFrom(shapeElement.Element("Bbf"), shape.Bbf);
                double bbfh = DoubleConvertFrom(shapeElement.Element("Bbfh"), shape.Bbfh);
                double bbfh2 = DoubleConvertFrom(shapeElement.Element("Bbfh2"), shape.Bbfh2);

                double hbf = DoubleConvertFrom(shapeElement.Element("Hbf"), shape.Hbf);
                double hbf2 = DoubleConvertFrom(shapeElement.Element("Hbf2"), shape.Hbf2);
                double hbf3 = DoubleConvertFrom(shapeElement.Element("Hbf3"), shape.Hbf3);
                double bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double height = DoubleConvertFrom(shapeElement.Element("H"), shape.H);

                // The argument order bbf, bbfh, bbfh2, hbf, hbf2, hbf3, bw, height matches the
                // order the save writes Bbf through H.
                shape.SetDimensions(bbf, bbfh, bbfh2, hbf, hbf2, hbf3, bw, height);
            }
            return shape;
        }
        /// <summary>
        /// Writes the eight children that LoadShapeBeamShapeTrevChamferHaunchD reads.
        /// </summary>
        private void SaveShapeBeamShapeTrevChamferHaunchD(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeTrevChamferHaunchD value = region as BeamShapeTrevChamferHaunchD;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());

                shapeElement.Add(new XElement("Bbf", value.Bbf));
                shapeElement.Add(new XElement("Bbfh", value.Bbfh));
                shapeElement.Add(new XElement("Bbfh2", value.Bbfh2));
                shapeElement.Add(new XElement("Hbf", value.Hbf));
                shapeElement.Add(new XElement("Hbf2", value.Hbf2));
                shapeElement.Add(new XElement("Hbf3", value.Hbf3));
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("H", value.H));
                SaveRoot(root);
            }
        }


        /// <summary>
        /// Rebuilds a BeamShapeTrevChamferHaunchS. It stores the same children as the D variant
        /// except Bbfh, seven values in all.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeTrevChamferHaunchS(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {

            BeamShapeTrevChamferHaunchS shape = new BeamShapeTrevChamferHaunchS(true);
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double bbf = DoubleConvertFrom(shapeElement.Element("Bbf"), shape.Bbf);

                double hbf = DoubleConvertFrom(shapeElement.Element("Hbf"), shape.Hbf);
                double hbf2 = DoubleConvertFrom(shapeElement.Element("Hbf2"), shape.Hbf2);
                double hbf3 = DoubleConvertFrom(shapeElement.Element("Hbf3"), shape.Hbf3);
                double bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double bbfh2 = DoubleConvertFrom(shapeElement.Element("Bbfh2"), shape.Bbfh2);

                double height = DoubleConvertFrom(shapeElement.Element("H"), shape.H);

                // Unlike the D variant, SetDimensions here takes bbfh2 after bw. Copying the D
                // variant's argument order would put the values in the wrong parameters.
                shape.SetDimensions(bbf, hbf, hbf2, hbf3, bw, bbfh2, height);
            }
            return shape;
        }
        /// <summary>
        /// Writes Bbfh2 after Bw, mirroring the SetDimensions order of
        /// LoadShapeBeamShapeTrevChamferHaunchS; reading still works in any order because lookups
        /// go by name.
        /// </summary>
        private void SaveShapeBeamShapeTrevChamferHaunchS(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeTrevChamferHaunchS value = region as BeamShapeTrevChamferHaunchS;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());

                shapeElement.Add(new XElement("Bbf", value.Bbf));
                shapeElement.Add(new XElement("Hbf", value.Hbf));
                shapeElement.Add(new XElement("Hbf2", value.Hbf2));
                shapeElement.Add(new XElement("Hbf3", value.Hbf3));
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("Bbfh2", value.Bbfh2));
                shapeElement.Add(new XElement("H", value.H));
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeTrevDegen from seven values. Bc2 is the only child it shares with
        /// BeamShapeTrevDegenAdd that the other T variants lack.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeTrevDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeTrevDegen shape = new BeamShapeTrevDegen();
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double Bbf = DoubleConvertFrom(shapeElement.Element("Bbf"), shape.Bbf);
                double Bbfh = DoubleConvertFrom(shapeElement.Element("Bbfh"), shape.Bbfh);
                double Bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double Hbf = DoubleConvertFrom(shapeElement.Element("Hbf"), shape.Hbf);
                double Hbfh = DoubleConvertFrom(shapeElement.Element("Hbfh"), shape.Hbfh);
                double H = DoubleConvertFrom(shapeElement.Element("H"), shape.H);
                double Bc2 = DoubleConvertFrom(shapeElement.Element("Bc2"), shape.Bc2);
                // The seven values go in the order Bbf, Bbfh, Bw, Hbf, Hbfh, H, Bc2, the same
                // order the save writes them.
                shape.SetDimensions(Bbf, Bbfh, Bw, Hbf, Hbfh, H, Bc2);
            }
            return shape;
        }
        /// <summary>
        /// Writes the seven children read by LoadShapeBeamShapeTrevDegen.
        /// </summary>
        private void SaveShapeBeamShapeTrevDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeTrevDegen value = region as BeamShapeTrevDegen;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeElement.Add(new XElement("Bbf", value.Bbf));
                shapeElement.Add(new XElement("Bbfh", value.Bbfh));
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("Hbf", value.Hbf));
                shapeElement.Add(new XElement("Hbfh", value.Hbfh));
                shapeElement.Add(new XElement("H", value.H));
                shapeElement.Add(new XElement("Bc2", value.Bc2));
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeTrevDegenAdd from six values. It has no Bbf, Bbfh or Hbf child and
        /// adds H3 and Bc.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeTrevDegenAdd(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeTrevDegenAdd shape = new BeamShapeTrevDegenAdd();
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double Bw = DoubleConvertFrom(shapeElement.Element("Bw"), shape.Bw);
                double Hbfh = DoubleConvertFrom(shapeElement.Element("Hbfh"), shape.Hbfh);
                double H = DoubleConvertFrom(shapeElement.Element("H"), shape.H);
                double H3 = DoubleConvertFrom(shapeElement.Element("H3"), shape.H3);
                double Bc = DoubleConvertFrom(shapeElement.Element("Bc"), shape.Bc);
                double Bc2 = DoubleConvertFrom(shapeElement.Element("Bc2"), shape.Bc2);
                // SetDimensions takes Bw first, then Hbfh, H, H3, Bc and Bc2, matching the order
                // the save writes them.
                shape.SetDimensions(Bw, Hbfh, H, H3, Bc, Bc2);
            }
            return shape;
        }
        /// <summary>
        /// Writes the six children read by LoadShapeBeamShapeTrevDegenAdd.
        /// </summary>
        private void SaveShapeBeamShapeTrevDegenAdd(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeTrevDegenAdd value = region as BeamShapeTrevDegenAdd;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeElement.Add(new XElement("Bw", value.Bw));
                shapeElement.Add(new XElement("Hbfh", value.Hbfh));
                shapeElement.Add(new XElement("H", value.H));
                shapeElement.Add(new XElement("H3", value.H3));
                shapeElement.Add(new XElement("Bc", value.Bc));
                shapeElement.Add(new XElement("Bc2", value.Bc2));
                SaveRoot(root);
            }
        }
        /// <summary>
        /// Rebuilds a BeamShapeZDegen from eight values. Its Hn3 child has no counterpart in
        /// BeamShapeIZDegen, which stores Bn3 and Hc3 instead.
        /// </summary>
        private IRegion2D LoadShapeBeamShapeZDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType)
        {
            BeamShapeZDegen shape = new BeamShapeZDegen();
            XElement shapeElement = TryFindShapeElement(shapeType.ToString());
            if (shapeElement != null)
            {
                double Bn = DoubleConvertFrom(shapeElement.Element("Bn"), shape.Bn);
                double Hn = DoubleConvertFrom(shapeElement.Element("Hn"), shape.Hn);
                double Hc = DoubleConvertFrom(shapeElement.Element("Hc"), shape.Hc);
                double L = DoubleConvertFrom(shapeElement.Element("L"), shape.L);
                double Hn2 = DoubleConvertFrom(shapeElement.Element("Hn2"), shape.Hn2);
                double Hn3 = DoubleConvertFrom(shapeElement.Element("Hn3"), shape.Hn3);
                double Hc2 = DoubleConvertFrom(shapeElement.Element("Hc2"), shape.Hc2);
                double R = DoubleConvertFrom(shapeElement.Element("R"), shape.R);
                // The arguments Bn, Hn, Hc, L, Hn2, Hn3, Hc2, R follow the order the save writes
                // them.
                shape.SetDimensions(Bn, Hn, Hc, L, Hn2, Hn3, Hc2, R);
            }
            return shape;
        }
        /// <summary>
        /// Writes the eight children read by LoadShapeBeamShapeZDegen and persists the root through
        /// SaveRoot once all of them are added.
        /// </summary>
        private void SaveShapeBeamShapeZDegen(GALVENO.Services.Concrete.ReinforcedSection.ShapeType shapeType, IRegion2D region)
        {
            BeamShapeZDegen value = region as BeamShapeZDegen;
            XElement root = LoadOrCreateRoot();
            if (root != null)
            {
                XElement shapeElement = FindAndClearOrCreateElement(root, shapeType.ToString());
                shapeElement.Add(new XElement("Bn", value.Bn));
                shapeElement.Add(new XElement("Hn", value.Hn));
                shapeElement.Add(new XElement("Hc", value.Hc));
                shapeElement.Add(new XElement("L", value.L));
                shapeElement.Add(new XElement("Hn2", value.Hn2));
                shapeElement.Add(new XElement("Hn3", value.Hn3));
                shapeElement.Add(new XElement("Hc2", value.Hc2));
                shapeElement.Add(new XElement("R", value.R));
                SaveRoot(root);
            }
        }

    }
}
