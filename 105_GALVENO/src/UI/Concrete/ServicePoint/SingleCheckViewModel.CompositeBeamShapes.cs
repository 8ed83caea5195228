/*
 * Stores and restores the dimensions of several composite beam cross-section shapes for the
 * single-check view model, using an XML tree keyed by shape type. Each load method builds a new
 * shape object and looks up the element named after the ShapeType value. It reads one child
 * element per dimension through DoubleConvertFrom and passes the results by position to
 * SetDimensions. Each save method casts the region to the matching shape class, takes the root
 * from LoadOrCreateRoot, fills the element from FindAndClearOrCreateElement with one child per
 * property, and hands the root to SaveRoot. A load and its save must use the same child names for
 * a value to survive a round trip.
 */
namespace GALVENO.UI.Concrete.ServicePoint
{
    using GALVENO.Services.Concrete.ReinforcedSection;

    #region SingleCheck
    public partial class SingleCheckViewModel
    {
        #region ShapeCompositeBeamShapeChamf

        /// <summary>
        /// Returns a CompositeBeamShapeChamf in every case. When no element is found for the shape
        /// type, the object comes back exactly as its constructor left it, and SetDimensions is
        /// never called.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamShapeChamf(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamShapeChamf();
            // The ShapeType member name is the lookup key here and also the name the save method
            // writes under. Renaming an enum member therefore changes which element both sides
            // use.
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                // XElement.Element returns null when no child has that name. DoubleConvertFrom
                // then gets null together with the fresh shape's own value for that dimension.
                // Children are found by name, so their order in the stored XML does not matter.
                double tbbf = DoubleConvertFrom(root.Element("Bbf"), shape.Bbf);
                double thbf = DoubleConvertFrom(root.Element("Hbf"), shape.Hbf);
                double thbfh = DoubleConvertFrom(root.Element("Hbfh"), shape.Hbfh);
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double tbwh = DoubleConvertFrom(root.Element("Bwh"), shape.Bwh);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                // The Htfh child feeds th2h and the Htf child feeds th2b. These locals keep
                // H2-style names but carry the Htfh and Htf values.
                double th2h = DoubleConvertFrom(root.Element("Htfh"), shape.Htfh);
                double th2b = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                double tbtf = DoubleConvertFrom(root.Element("Btf"), shape.Btf);
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);
                double tr = DoubleConvertFrom(root.Element("R"), shape.R);

                // Arguments are positional, twelve in all, with Hc tenth, before L and R. The
                // order must follow the SetDimensions signature, not the read order above. Adding
                // a dimension means changing the read, this call and the matching save method
                // together.
                shape.SetDimensions(tbbf, thbf, thbfh, tbw, tbwh, th2, th2h, th2b, tbtf, thc, tl, tr);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamShapeChamf(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must really be a CompositeBeamShapeChamf. The as cast yields null for any
            // other type, and the first property read below then throws NullReferenceException.
            var shape = region as CI.Geometry2D.CompositeBeamShapeChamf;
            // Values are written only when a root is available. A null root makes the method
            // return without touching any node.
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // The node for this shape type receives one child per dimension. Each name must
                // equal the one read in LoadShapeCompositeBeamShapeChamf, or that value falls back
                // on the next load.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                // When an XElement is given double content, LINQ to XML formats it through
                // XmlConvert. The stored text is therefore culture-independent, for example 0.25
                // and never 0,25.
                node.Add(new System.Xml.Linq.XElement("Bbf", shape.Bbf));
                node.Add(new System.Xml.Linq.XElement("Hbf", shape.Hbf));
                node.Add(new System.Xml.Linq.XElement("Hbfh", shape.Hbfh));
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("Bwh", shape.Bwh));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Htfh", shape.Htfh));
                node.Add(new System.Xml.Linq.XElement("Htf", shape.Htf));
                node.Add(new System.Xml.Linq.XElement("Btf", shape.Btf));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));
                node.Add(new System.Xml.Linq.XElement("R", shape.R));

                // SaveRoot is called only after all twelve children are added, so it receives the
                // full set of dimensions for this shape at once.
                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamShapeChamfAssym

        /// <summary>
        /// Same pattern as the symmetric chamfered shape, but two elements, Btfl and Btfr, take the
        /// place of Btf, for thirteen values in all.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamShapeChamfAssym(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamShapeChamfAssym();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbbf = DoubleConvertFrom(root.Element("Bbf"), shape.Bbf);
                double thbf = DoubleConvertFrom(root.Element("Hbf"), shape.Hbf);
                double thbfh = DoubleConvertFrom(root.Element("Hbfh"), shape.Hbfh);
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double tbwh = DoubleConvertFrom(root.Element("Bwh"), shape.Bwh);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double th2h = DoubleConvertFrom(root.Element("Htfh"), shape.Htfh);
                double th2b = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                double tbtfl = DoubleConvertFrom(root.Element("Btfl"), shape.Btfl);
                double tbtfr = DoubleConvertFrom(root.Element("Btfr"), shape.Btfr);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);
                double tr = DoubleConvertFrom(root.Element("R"), shape.R);
                // Hc is read last and is also the last SetDimensions argument, after L and R. The
                // symmetric variant passes Hc before L and R, so the two calls cannot be copied
                // between regions unchanged.
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);

                // Positional order: Btfl is ninth, Btfr tenth, L eleventh, R twelfth and Hc
                // thirteenth. This order is fixed by the signature, not by the XML.
                shape.SetDimensions(tbbf, thbf, thbfh, tbw, tbwh, th2, th2h, th2b, tbtfl, tbtfr, tl, tr, thc);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamShapeChamfAssym(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamShapeChamfAssym. Any other type makes the as cast
            // produce null, and the property reads below throw.
            CI.Geometry2D.CompositeBeamShapeChamfAssym shape = region as CI.Geometry2D.CompositeBeamShapeChamfAssym;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the same thirteen names the load method reads. Btfl and Btfr must stay
                // spelled identically on both sides.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bbf", shape.Bbf));
                node.Add(new System.Xml.Linq.XElement("Hbf", shape.Hbf));
                node.Add(new System.Xml.Linq.XElement("Hbfh", shape.Hbfh));
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("Bwh", shape.Bwh));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Htfh", shape.Htfh));
                node.Add(new System.Xml.Linq.XElement("Htf", shape.Htf));
                node.Add(new System.Xml.Linq.XElement("Btfl", shape.Btfl));
                node.Add(new System.Xml.Linq.XElement("Btfr", shape.Btfr));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));
                node.Add(new System.Xml.Linq.XElement("R", shape.R));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));

                // Persists the root only after all thirteen children are in place.
                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamShapeIgen

        /// <summary>
        /// Eleven values. Unlike the chamfered variants, this shape reads no Bwh, so SetDimensions
        /// has one argument fewer than the symmetric chamfered call.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamShapeIgen(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamShapeIgen();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbbf = DoubleConvertFrom(root.Element("Bbf"), shape.Bbf);
                double thbf = DoubleConvertFrom(root.Element("Hbf"), shape.Hbf);
                double thbfh = DoubleConvertFrom(root.Element("Hbfh"), shape.Hbfh);
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double th2h = DoubleConvertFrom(root.Element("Htfh"), shape.Htfh);
                double th2b = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                double tbtf = DoubleConvertFrom(root.Element("Btf"), shape.Btf);
                // Hc is read before L and R and sits ninth in the SetDimensions call, matching
                // this shape's positional order.
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);
                double tr = DoubleConvertFrom(root.Element("R"), shape.R);

                // Order is Bbf, Hbf, Hbfh, Bw, H2, Htfh, Htf, Btf, Hc, L, R. Any change to the
                // signature must be mirrored here.
                shape.SetDimensions(tbbf, thbf, thbfh, tbw, th2, th2h, th2b, tbtf, thc, tl, tr);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamShapeIgen(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamShapeIgen, or the as cast yields null and the
            // first property access throws.
            var shape = region as CI.Geometry2D.CompositeBeamShapeIgen;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the eleven names read by LoadShapeCompositeBeamShapeIgen and nothing for
                // Bwh.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bbf", shape.Bbf));
                node.Add(new System.Xml.Linq.XElement("Hbf", shape.Hbf));
                node.Add(new System.Xml.Linq.XElement("Hbfh", shape.Hbfh));
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Htfh", shape.Htfh));
                node.Add(new System.Xml.Linq.XElement("Htf", shape.Htf));
                node.Add(new System.Xml.Linq.XElement("Btf", shape.Btf));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));
                node.Add(new System.Xml.Linq.XElement("R", shape.R));

                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamShapeIT

        /// <summary>
        /// Fourteen values: the set used for CompositeBeamShapeIgen plus Bwh, Hn and Bn.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamShapeIT(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamShapeIT();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbbf = DoubleConvertFrom(root.Element("Bbf"), shape.Bbf);
                double thbf = DoubleConvertFrom(root.Element("Hbf"), shape.Hbf);
                double thbfh = DoubleConvertFrom(root.Element("Hbfh"), shape.Hbfh);
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double th2h = DoubleConvertFrom(root.Element("Htfh"), shape.Htfh);
                double th2b = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                double tbtf = DoubleConvertFrom(root.Element("Btf"), shape.Btf);
                // Bwh is read after Btf and passed ninth. In the chamfered shapes it follows Bw as
                // the fifth argument instead.
                double tbwh = DoubleConvertFrom(root.Element("Bwh"), shape.Bwh);
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);
                double tr = DoubleConvertFrom(root.Element("R"), shape.R);
                double thn = DoubleConvertFrom(root.Element("Hn"), shape.Hn);
                double tbn = DoubleConvertFrom(root.Element("Bn"), shape.Bn);

                // Positional order is Bbf, Hbf, Hbfh, Bw, H2, Htfh, Htf, Btf, Bwh, Hc, L, R, Hn,
                // Bn. Hn and Bn close the list.
                shape.SetDimensions(tbbf, thbf, thbfh, tbw, th2, th2h, th2b, tbtf, tbwh, thc, tl, tr, thn, tbn);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamShapeIT(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamShapeIT. The as cast gives null for any other
            // class, and the property reads then throw.
            var shape = region as CI.Geometry2D.CompositeBeamShapeIT;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the fourteen names the load method reads. Hn and Bn are the two this
                // shape adds beyond the chamfered set.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bbf", shape.Bbf));
                node.Add(new System.Xml.Linq.XElement("Hbf", shape.Hbf));
                node.Add(new System.Xml.Linq.XElement("Hbfh", shape.Hbfh));
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Htfh", shape.Htfh));
                node.Add(new System.Xml.Linq.XElement("Htf", shape.Htf));
                node.Add(new System.Xml.Linq.XElement("Btf", shape.Btf));
                node.Add(new System.Xml.Linq.XElement("Bwh", shape.Bwh));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));
                node.Add(new System.Xml.Linq.XElement("R", shape.R));
                node.Add(new System.Xml.Linq.XElement("Hn", shape.Hn));
                node.Add(new System.Xml.Linq.XElement("Bn", shape.Bn));

                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamShapeITAssym

        /// <summary>
        /// Fifteen values: the asymmetric flange pair Btfl and Btfr combined with Bwh, Hn and Bn.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamShapeITAssym(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamShapeITAssym();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbbf = DoubleConvertFrom(root.Element("Bbf"), shape.Bbf);
                double thbf = DoubleConvertFrom(root.Element("Hbf"), shape.Hbf);
                double thbfh = DoubleConvertFrom(root.Element("Hbfh"), shape.Hbfh);
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double tbwh = DoubleConvertFrom(root.Element("Bwh"), shape.Bwh);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double th2h = DoubleConvertFrom(root.Element("Htfh"), shape.Htfh);
                double th2b = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                // tbtf holds Btfl and tr holds Btfr, while tri holds R. Matching to SetDimensions
                // is purely by position, so Btfr goes tenth and R goes thirteenth.
                double tbtf = DoubleConvertFrom(root.Element("Btfl"), shape.Btfl);
                double tr = DoubleConvertFrom(root.Element("Btfr"), shape.Btfr);
                // Hc is read here and passed eleventh, between the flange pair and L.
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);
                double tri = DoubleConvertFrom(root.Element("R"), shape.R);
                double thn = DoubleConvertFrom(root.Element("Hn"), shape.Hn);
                double tbn = DoubleConvertFrom(root.Element("Bn"), shape.Bn);

                // Order: Bbf, Hbf, Hbfh, Bw, Bwh, H2, Htfh, Htf, Btfl, Btfr, Hc, L, R, Hn, Bn.
                shape.SetDimensions(tbbf, thbf, thbfh, tbw, tbwh, th2, th2h, th2b, tbtf, tr, thc, tl, tri, thn, tbn);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamShapeITAssym(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamShapeITAssym. Otherwise the as cast yields null
            // and the reads below throw NullReferenceException.
            CI.Geometry2D.CompositeBeamShapeITAssym shape = region as CI.Geometry2D.CompositeBeamShapeITAssym;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the fifteen names the load method reads. The child order matches the load
                // reads, although loading depends only on names.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bbf", shape.Bbf));
                node.Add(new System.Xml.Linq.XElement("Hbf", shape.Hbf));
                node.Add(new System.Xml.Linq.XElement("Hbfh", shape.Hbfh));
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("Bwh", shape.Bwh));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Htfh", shape.Htfh));
                node.Add(new System.Xml.Linq.XElement("Htf", shape.Htf));
                node.Add(new System.Xml.Linq.XElement("Btfl", shape.Btfl));
                node.Add(new System.Xml.Linq.XElement("Btfr", shape.Btfr));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));
                node.Add(new System.Xml.Linq.XElement("R", shape.R));
                node.Add(new System.Xml.Linq.XElement("Hn", shape.Hn));
                node.Add(new System.Xml.Linq.XElement("Bn", shape.Bn));

                // Persists the root once all fifteen children exist.
                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamShapeTT

        /// <summary>
        /// Nine values from a different set of names (Bwh2, Bs, Hf, B) and no L or R, unlike the
        /// flanged shapes above.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamShapeTT(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamShapeTT();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                // Bw is the first SetDimensions argument here, not the fourth as in the flanged
                // shapes.
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double tbwh = DoubleConvertFrom(root.Element("Bwh"), shape.Bwh);
                double tbwh2 = DoubleConvertFrom(root.Element("Bwh2"), shape.Bwh2);
                double tbs = DoubleConvertFrom(root.Element("Bs"), shape.Bs);
                double thf = DoubleConvertFrom(root.Element("Hf"), shape.Hf);
                double thtf = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double tb = DoubleConvertFrom(root.Element("B"), shape.B);
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);

                // Order: Bw, Bwh, Bwh2, Bs, Hf, Htf, H2, B, Hc. Hc again comes last.
                shape.SetDimensions(tbw, tbwh, tbwh2, tbs, thf, thtf, th2, tb, thc);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamShapeTT(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamShapeTT, or the as cast gives null and the
            // property reads throw.
            var shape = region as CI.Geometry2D.CompositeBeamShapeTT;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the nine names read by LoadShapeCompositeBeamShapeTT.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("Bwh", shape.Bwh));
                node.Add(new System.Xml.Linq.XElement("Bwh2", shape.Bwh2));
                node.Add(new System.Xml.Linq.XElement("Bs", shape.Bs));
                node.Add(new System.Xml.Linq.XElement("Hf", shape.Hf));
                node.Add(new System.Xml.Linq.XElement("Htf", shape.Htf));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("B", shape.B));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));

                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamTLeft

        /// <summary>
        /// Ten values: Bw, H, H2, Bw2 to Bw4, Hn, Hc, Bn2 and L, with no R.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamTLeft(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamTLeft();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                // H is read by this shape alone. None of the other load methods here uses an H
                // child.
                double th = DoubleConvertFrom(root.Element("H"), shape.H);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double tbw2 = DoubleConvertFrom(root.Element("Bw2"), shape.Bw2);
                double tbw3 = DoubleConvertFrom(root.Element("Bw3"), shape.Bw3);
                double tbw4 = DoubleConvertFrom(root.Element("Bw4"), shape.Bw4);
                double thn = DoubleConvertFrom(root.Element("Hn"), shape.Hn);
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);
                double tbn2 = DoubleConvertFrom(root.Element("Bn2"), shape.Bn2);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);

                // Positional order: Bw, H, H2, Bw2, Bw3, Bw4, Hn, Hc, Bn2, L. Hc is eighth, not
                // last.
                shape.SetDimensions(tbw, th, th2, tbw2, tbw3, tbw4, thn, thc, tbn2, tl);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamTLeft(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamTLeft. The as cast yields null for any other type,
            // and the first property read throws.
            var shape = region as CI.Geometry2D.CompositeBeamTLeft;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the ten names read by LoadShapeCompositeBeamTLeft, including Bn2 and L.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bw", shape.Bw));
                node.Add(new System.Xml.Linq.XElement("H", shape.H));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Bw2", shape.Bw2));
                node.Add(new System.Xml.Linq.XElement("Bw3", shape.Bw3));
                node.Add(new System.Xml.Linq.XElement("Bw4", shape.Bw4));
                node.Add(new System.Xml.Linq.XElement("Hn", shape.Hn));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));
                node.Add(new System.Xml.Linq.XElement("Bn2", shape.Bn2));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));

                SaveRoot(root);
            }
        }
        #endregion

        #region ShapeCompositeBeamTrapezoid

        /// <summary>
        /// Six values, the smallest set here: Bb, Bt, H2, Hc, L and R.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamTrapezoid(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamTrapezoid();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbb = DoubleConvertFrom(root.Element("Bb"), shape.Bb);
                double tbt = DoubleConvertFrom(root.Element("Bt"), shape.Bt);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);
                double tl = DoubleConvertFrom(root.Element("L"), shape.L);
                // tri holds the R child and is passed sixth, after L.
                double tri = DoubleConvertFrom(root.Element("R"), shape.R);

                // Order: Bb, Bt, H2, Hc, L, R. If no element exists, the constructed values
                // remain.
                shape.SetDimensions(tbb, tbt, th2, thc, tl, tri);
            }

            return shape;
        }

        /// <summary>
        /// Save Shape
        /// </summary>
        private void SaveShapeCompositeBeamTrapezoid(ShapeType shapeType, CI.Geometry2D.IRegions2D region)
        {
            // The region must be a CompositeBeamTrapezoid. Any other type makes the as cast return
            // null, and the reads below throw.
            var shape = region as CI.Geometry2D.CompositeBeamTrapezoid;
            System.Xml.Linq.XElement root = LoadOrCreateRoot();
            if (root != null)
            {   // + xml create new node
                // Writes the six names read by LoadShapeCompositeBeamTrapezoid, in the same order.
                System.Xml.Linq.XElement node = FindAndClearOrCreateElement(root, shapeType.ToString());
                node.Add(new System.Xml.Linq.XElement("Bb", shape.Bb));
                node.Add(new System.Xml.Linq.XElement("Bt", shape.Bt));
                node.Add(new System.Xml.Linq.XElement("H2", shape.H2));
                node.Add(new System.Xml.Linq.XElement("Hc", shape.Hc));
                node.Add(new System.Xml.Linq.XElement("L", shape.L));
                node.Add(new System.Xml.Linq.XElement("R", shape.R));

                SaveRoot(root);
            }
        }

        #endregion

        #region ShapeCompositeBeamTresT

        /// <summary>
        /// Seven values. The locals tbdw, thdf and tbdf carry the Bwh, Htf and Bc children into
        /// SetDimensions positions two, five and six.
        /// </summary>
        private CI.Geometry2D.IRegions2D LoadShapeCompositeBeamTresT(ShapeType shapeType)
        {
            System.Xml.Linq.XElement root = null;
            var shape = new CI.Geometry2D.CompositeBeamTresT();
            root = TryFindShapeElement(shapeType.ToString());
            if (root != null)
            {
                double tbw = DoubleConvertFrom(root.Element("Bw"), shape.Bw);
                double tbdw = DoubleConvertFrom(root.Element("Bwh"), shape.Bwh);
                double thf = DoubleConvertFrom(root.Element("Hf"), shape.Hf);
                double th2 = DoubleConvertFrom(root.Element("H2"), shape.H2);
                double thdf = DoubleConvertFrom(root.Element("Htf"), shape.Htf);
                // Bc is read by this shape alone and is passed sixth, just before Hc.
                double tbdf = DoubleConvertFrom(root.Element("Bc"), shape.Bc);
                double thc = DoubleConvertFrom(root.Element("Hc"), shape.Hc);

                // Order: Bw, Bwh, Hf, H2, Htf, Bc, Hc. As in the other shapes, the returned object
                // keeps its constructed dimensions when no element was found.
                shape.SetDimensions(tbw, tbdw, thf, th2, thdf, tbdf, thc);
            }

            return shape;
        }
        #endregion
    }
    #endregion
}
