/*
 * Persists the dimensions of several composite beam cross-section shapes as child elements of an
 * XML root and rebuilds shape objects from it, exposes read-only accessors that pick the last
 * matching section from the project's section container, and steps the selected section forward or
 * backward with wraparound. Each Save method gets or creates the root, gets the element named
 * after the shape type, appends one child per dimension and writes the root back through SaveRoot.
 * Each Load method starts from a default-constructed shape, looks up the same element and, only if
 * it exists, passes all read values to SetDimensions at once. A Save and its Load must use the
 * same child names, or stored values will not be read back.
 */
namespace GALVENO.UI.Concrete.ServicePoint
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using System.Xml.Linq;

	using CI.Common;
	using GALVENO.ConcServicePresentation;
	using GALVENO.Concrete;
	using GALVENO.Concrete.SingleCheckProject;
	using GALVENO.Concrete.SingleCheckProject.Protocol;
	using CI.DataModel.Decorator;
	using CI.Geometry2D;
	using GALVENO.MaM.Storage.Concrete.Materials.ConcreteND;
	using CI.Math.Numerics;
	using GALVENO.ServiceTypes.CalculationControl;
	using GALVENO.StructModel.Structure;
	using GALVENO.UI.Common;
	using GALVENO.UI.Concrete.ServicePoint.Presenters;
	using GALVENO.Services.Concrete.ReinforcedSection;
	using GALVENO.Services.Concrete.ServicePoint;

	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IDisposable, IServiceViewModel
	{
        #region Auxiliary methods

        /// <summary>
        /// Writes the seven dimensions of a CompositeBeamTresT shape under an element keyed by the
        /// shape type's string form; the region passed in must actually be a CompositeBeamTresT,
        /// because the result of the as cast is dereferenced without a check.
        /// </summary>
        private void SaveShapeCompositeBeamTresT(ShapeType shapeType, IRegions2D region)
        {
            var compositeBeamTresT = region as CompositeBeamTresT;
            // A null root means nothing can be stored, so the method then returns without writing
            // anything.
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                // The element is keyed only by the shapeType string passed in, so the caller has
                // to pass the shape type that matches the region's class, or a later load will
                // read another shape's values.
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                // LINQ to XML turns each double into text with XmlConvert, so the stored numbers
                // do not depend on the current culture.
                element.Add(new XElement("Bw", compositeBeamTresT.Bw));
                element.Add(new XElement("Bwh", compositeBeamTresT.Bwh));
                element.Add(new XElement("Hf", compositeBeamTresT.Hf));
                element.Add(new XElement("H2", compositeBeamTresT.H2));
                element.Add(new XElement("Htf", compositeBeamTresT.Htf));
                element.Add(new XElement("Bc", compositeBeamTresT.Bc));
                element.Add(new XElement("Hc", compositeBeamTresT.Hc));
                // Nothing reaches storage until this call, so the whole element is built in memory
                // first and then written in one step.
                this.SaveRoot(root);
            }
        }

        /// <summary>
        /// Builds a CompositeBeamTrev from the stored element; if no element exists for this shape
        /// type, the shape is returned exactly as its constructor left it.
        /// </summary>
        private IRegions2D LoadShapeCompositeBeamTrev(ShapeType shapeType)
        {
            CompositeBeamTrev region = new CompositeBeamTrev();
            // The lookup uses the same shapeType string that SaveShapeCompositeBeamTrev uses to
            // key the element.
            var element = this.TryFindShapeElement(shapeType.ToString());

            if (element != null)
            {
                // For each dimension, the second argument is the fresh region's own value, which
                // is the constructor default for that dimension.
                double Bbf = this.DoubleConvertFrom(element.Element("Bbf"), region.Bbf);
                double Hbf = this.DoubleConvertFrom(element.Element("Hbf"), region.Hbf);
                double Hbf2 = this.DoubleConvertFrom(element.Element("Hbf2"), region.Hbf2);
                double Hbf3 = this.DoubleConvertFrom(element.Element("Hbf3"), region.Hbf3);
                double Bw = this.DoubleConvertFrom(element.Element("Bw"), region.Bw);
                double Bbfh2 = this.DoubleConvertFrom(element.Element("Bbfh2"), region.Bbfh2);
                double H2 = this.DoubleConvertFrom(element.Element("H2"), region.H2);
                double Hc = this.DoubleConvertFrom(element.Element("Hc"), region.Hc);
                double Hc2 = this.DoubleConvertFrom(element.Element("Hc2"), region.Hc2);
                double L = this.DoubleConvertFrom(element.Element("L"), region.L);
                double R = this.DoubleConvertFrom(element.Element("R"), region.R);
                // SetDimensions takes its arguments by position and all of them are doubles, so
                // swapping two here would compile but silently exchange those dimensions; the
                // order must follow the method's parameter list, not the order of the child
                // elements.
                region.SetDimensions(Bbf, Hbf, Hbf2, Hbf3, Bw, Bbfh2, H2, Hc, Hc2, L, R);
            }

            return region;
        }

        /// <summary>
        /// Counterpart of LoadShapeCompositeBeamTrev; it writes the same eleven child names that
        /// the load reads, so a save followed by a load restores every dimension.
        /// </summary>
        private void SaveShapeCompositeBeamTrev(ShapeType shapeType, IRegions2D region)
        {
            // The as cast yields null for any other shape class, and the property reads below
            // would then throw, so only CompositeBeamTrev regions may be passed.
            var compositeBeamTrev = region as CompositeBeamTrev;
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                element.Add(new XElement("Bbf", compositeBeamTrev.Bbf));
                element.Add(new XElement("Hbf", compositeBeamTrev.Hbf));
                element.Add(new XElement("Hbf2", compositeBeamTrev.Hbf2));
                element.Add(new XElement("Hbf3", compositeBeamTrev.Hbf3));
                element.Add(new XElement("Bw", compositeBeamTrev.Bw));
                element.Add(new XElement("Bbfh2", compositeBeamTrev.Bbfh2));
                element.Add(new XElement("H2", compositeBeamTrev.H2));
                element.Add(new XElement("Hc", compositeBeamTrev.Hc));
                element.Add(new XElement("Hc2", compositeBeamTrev.Hc2));
                element.Add(new XElement("L", compositeBeamTrev.L));
                element.Add(new XElement("R", compositeBeamTrev.R));
                // The root is saved only after all children are added, so storage never holds an
                // element with only some of its children.
                this.SaveRoot(root);
            }
        }

        /// <summary>
        /// Reads the eleven dimensions of a CompositeBeamTrevResI; children that are absent still
        /// go through DoubleConvertFrom together with the region's own current value.
        /// </summary>
        private IRegions2D LoadShapeCompositeBeamTrevResI(ShapeType shapeType)
        {
            CompositeBeamTrevResI region = new CompositeBeamTrevResI();
            var element = this.TryFindShapeElement(shapeType.ToString());

            if (element != null)
            {
                double Bbf = this.DoubleConvertFrom(element.Element("Bbf"), region.Bbf);
                double Bbfh = this.DoubleConvertFrom(element.Element("Bbfh"), region.Bbfh);
                double Bbfh2 = this.DoubleConvertFrom(element.Element("Bbfh2"), region.Bbfh2);
                double Hbf = this.DoubleConvertFrom(element.Element("Hbf"), region.Hbf);
                double Hbf2 = this.DoubleConvertFrom(element.Element("Hbf2"), region.Hbf2);
                double Hbf3 = this.DoubleConvertFrom(element.Element("Hbf3"), region.Hbf3);
                double Bw = this.DoubleConvertFrom(element.Element("Bw"), region.Bw);
                double H2 = this.DoubleConvertFrom(element.Element("H2"), region.H2);
                double Hc = this.DoubleConvertFrom(element.Element("Hc"), region.Hc);
                double L = this.DoubleConvertFrom(element.Element("L"), region.L);
                double R = this.DoubleConvertFrom(element.Element("R"), region.R);

                // Here the argument order starts Bbf, Bbfh, Bbfh2, which differs from
                // CompositeBeamTrev's SetDimensions, so the orders cannot be copied between shape
                // types.
                region.SetDimensions(Bbf, Bbfh, Bbfh2, Hbf, Hbf2, Hbf3, Bw, H2, Hc, L, R);
            }

            return region;
        }

        /// <summary>
        /// Writes the same eleven children that LoadShapeCompositeBeamTrevResI reads; the local is
        /// named compositeBeamTrev but holds a CompositeBeamTrevResI.
        /// </summary>
        private void SaveShapeCompositeBeamTrevResI(ShapeType shapeType, IRegions2D region)
        {
            var compositeBeamTrev = region as CompositeBeamTrevResI;
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                // The writing order here does not affect loading, because the load method finds
                // each child by name.
                element.Add(new XElement("Bbf", compositeBeamTrev.Bbf));
                element.Add(new XElement("Bbfh", compositeBeamTrev.Bbfh));
                element.Add(new XElement("Bbfh2", compositeBeamTrev.Bbfh2));
                element.Add(new XElement("Hbf", compositeBeamTrev.Hbf));
                element.Add(new XElement("Hbf2", compositeBeamTrev.Hbf2));
                element.Add(new XElement("Hbf3", compositeBeamTrev.Hbf3));
                element.Add(new XElement("Bw", compositeBeamTrev.Bw));
                element.Add(new XElement("H2", compositeBeamTrev.H2));
                element.Add(new XElement("Hc", compositeBeamTrev.Hc));
                element.Add(new XElement("L", compositeBeamTrev.L));
                element.Add(new XElement("R", compositeBeamTrev.R));
                this.SaveRoot(root);
            }
        }

        /// <summary>
        /// Uses the same child names and SetDimensions order as the ResI loader; the two shape
        /// types stay apart in storage only because each is keyed by its own shapeType string.
        /// </summary>
        private IRegions2D LoadShapeCompositeBeamTrevResI1(ShapeType shapeType)
        {
            CompositeBeamTrevResI1 region = new CompositeBeamTrevResI1();
            var element = this.TryFindShapeElement(shapeType.ToString());

            if (element != null)
            {
                double Bbf = this.DoubleConvertFrom(element.Element("Bbf"), region.Bbf);
                double Bbfh = this.DoubleConvertFrom(element.Element("Bbfh"), region.Bbfh);
                double Bbfh2 = this.DoubleConvertFrom(element.Element("Bbfh2"), region.Bbfh2);
                double Hbf = this.DoubleConvertFrom(element.Element("Hbf"), region.Hbf);
                double Hbf2 = this.DoubleConvertFrom(element.Element("Hbf2"), region.Hbf2);
                double Hbf3 = this.DoubleConvertFrom(element.Element("Hbf3"), region.Hbf3);
                double Bw = this.DoubleConvertFrom(element.Element("Bw"), region.Bw);
                double H2 = this.DoubleConvertFrom(element.Element("H2"), region.H2);
                double Hc = this.DoubleConvertFrom(element.Element("Hc"), region.Hc);
                double L = this.DoubleConvertFrom(element.Element("L"), region.L);
                double R = this.DoubleConvertFrom(element.Element("R"), region.R);

                // The eleven values are passed in the same order as for CompositeBeamTrevResI.
                region.SetDimensions(Bbf, Bbfh, Bbfh2, Hbf, Hbf2, Hbf3, Bw, H2, Hc, L, R);
            }

            return region;
        }

        /// <summary>
        /// Stores a CompositeBeamTrevResI1 with the same child layout as the ResI save, under the
        /// element for the given shape type.
        /// </summary>
        private void SaveShapeCompositeBeamTrevResI1(ShapeType shapeType, IRegions2D region)
        {
            var compositeBeamTrev = region as CompositeBeamTrevResI1;
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                element.Add(new XElement("Bbf", compositeBeamTrev.Bbf));
                element.Add(new XElement("Bbfh", compositeBeamTrev.Bbfh));
                element.Add(new XElement("Bbfh2", compositeBeamTrev.Bbfh2));
                element.Add(new XElement("Hbf", compositeBeamTrev.Hbf));
                element.Add(new XElement("Hbf2", compositeBeamTrev.Hbf2));
                element.Add(new XElement("Hbf3", compositeBeamTrev.Hbf3));
                element.Add(new XElement("Bw", compositeBeamTrev.Bw));
                element.Add(new XElement("H2", compositeBeamTrev.H2));
                element.Add(new XElement("Hc", compositeBeamTrev.Hc));
                element.Add(new XElement("L", compositeBeamTrev.L));
                element.Add(new XElement("R", compositeBeamTrev.R));
                this.SaveRoot(root);
            }
        }

        /// <summary>
        /// Rebuilds a CompositeBeamTrevResR from ten stored dimensions, among them Htfh and Btf,
        /// which the other loaders do not read.
        /// </summary>
        private IRegions2D LoadShapeCompositeBeamTrevResR(ShapeType shapeType)
        {
            CompositeBeamTrevResR region = new CompositeBeamTrevResR();
            var element = this.TryFindShapeElement(shapeType.ToString());

            if (element != null)
            {
                double Bbf = this.DoubleConvertFrom(element.Element("Bbf"), region.Bbf);
                double Bw = this.DoubleConvertFrom(element.Element("Bw"), region.Bw);
                double Hbf = this.DoubleConvertFrom(element.Element("Hbf"), region.Hbf);
                double Hbfh = this.DoubleConvertFrom(element.Element("Hbfh"), region.Hbfh);
                double H2 = this.DoubleConvertFrom(element.Element("H2"), region.H2);
                double Htfh = this.DoubleConvertFrom(element.Element("Htfh"), region.Htfh);
                double Hc = this.DoubleConvertFrom(element.Element("Hc"), region.Hc);
                double Btf = this.DoubleConvertFrom(element.Element("Btf"), region.Btf);
                double L = this.DoubleConvertFrom(element.Element("L"), region.L);
                double R = this.DoubleConvertFrom(element.Element("R"), region.R);

                // In this ten-argument order Bw comes second, right after Bbf.
                region.SetDimensions(Bbf, Bw, Hbf, Hbfh, H2, Htfh, Hc, Btf, L, R);
            }

            return region;
        }

        /// <summary>
        /// Writes the ten children that LoadShapeCompositeBeamTrevResR expects; the region must be
        /// a CompositeBeamTrevResR.
        /// </summary>
        private void SaveShapeCompositeBeamTrevResR(ShapeType shapeType, IRegions2D region)
        {
            var compositeBeamTrev = region as CompositeBeamTrevResR;
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                element.Add(new XElement("Bbf", compositeBeamTrev.Bbf));
                element.Add(new XElement("Bw", compositeBeamTrev.Bw));
                element.Add(new XElement("Hbf", compositeBeamTrev.Hbf));
                element.Add(new XElement("Hbfh", compositeBeamTrev.Hbfh));
                element.Add(new XElement("H2", compositeBeamTrev.H2));
                element.Add(new XElement("Htfh", compositeBeamTrev.Htfh));
                element.Add(new XElement("Hc", compositeBeamTrev.Hc));
                element.Add(new XElement("Btf", compositeBeamTrev.Btf));
                element.Add(new XElement("L", compositeBeamTrev.L));
                element.Add(new XElement("R", compositeBeamTrev.R));
                this.SaveRoot(root);
            }
        }

        /// <summary>
        /// Reads the eight dimensions of a CompositeBeamTrevResR1; unlike most of the loaders here,
        /// it reads no L or R child.
        /// </summary>
        private IRegions2D LoadShapeCompositeBeamTrevResR1(ShapeType shapeType)
        {
            CompositeBeamTrevResR1 region = new CompositeBeamTrevResR1();
            var element = this.TryFindShapeElement(shapeType.ToString());

            if (element != null)
            {
                double Bbf = this.DoubleConvertFrom(element.Element("Bbf"), region.Bbf);
                double Bbfh = this.DoubleConvertFrom(element.Element("Bbfh"), region.Bbfh);
                double Bw = this.DoubleConvertFrom(element.Element("Bw"), region.Bw);
                double Hbf = this.DoubleConvertFrom(element.Element("Hbf"), region.Hbf);
                double Hbfh = this.DoubleConvertFrom(element.Element("Hbfh"), region.Hbfh);
                double H2 = this.DoubleConvertFrom(element.Element("H2"), region.H2);
                double Bc2 = this.DoubleConvertFrom(element.Element("Bc2"), region.Bc2);
                double H3 = this.DoubleConvertFrom(element.Element("H3"), region.H3);

                // The eight values go to SetDimensions in one call, so the shape receives either
                // all of them or, when the element is absent, none of them.
                region.SetDimensions(Bbf, Bbfh, Bw, Hbf, Hbfh, H2, Bc2, H3);
            }

            return region;
        }

        /// <summary>
        /// Saves the eight children Bbf through H3 that LoadShapeCompositeBeamTrevResR1 reads back.
        /// </summary>
        private void SaveShapeCompositeBeamTrevResR1(ShapeType shapeType, IRegions2D region)
        {
            var compositeBeamTrev = region as CompositeBeamTrevResR1;
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                element.Add(new XElement("Bbf", compositeBeamTrev.Bbf));
                element.Add(new XElement("Bbfh", compositeBeamTrev.Bbfh));
                element.Add(new XElement("Bw", compositeBeamTrev.Bw));
                element.Add(new XElement("Hbf", compositeBeamTrev.Hbf));
                element.Add(new XElement("Hbfh", compositeBeamTrev.Hbfh));
                element.Add(new XElement("H2", compositeBeamTrev.H2));
                element.Add(new XElement("Bc2", compositeBeamTrev.Bc2));
                element.Add(new XElement("H3", compositeBeamTrev.H3));
                this.SaveRoot(root);
            }
        }

        /// <summary>
        /// Rebuilds a CompositeBeamTrevT from thirteen stored dimensions, the largest set in this
        /// file, including Hn and Bn.
        /// </summary>
        private IRegions2D LoadShapeCompositeBeamTrevT(ShapeType shapeType)
        {
            CompositeBeamTrevT region = new CompositeBeamTrevT();
            var element = this.TryFindShapeElement(shapeType.ToString());

            if (element != null)
            {
                double Bbf = this.DoubleConvertFrom(element.Element("Bbf"), region.Bbf);
                double Bbfh = this.DoubleConvertFrom(element.Element("Bbfh"), region.Bbfh);
                double Bbfh2 = this.DoubleConvertFrom(element.Element("Bbfh2"), region.Bbfh2);
                double Hbf = this.DoubleConvertFrom(element.Element("Hbf"), region.Hbf);
                double Hbf2 = this.DoubleConvertFrom(element.Element("Hbf2"), region.Hbf2);
                double Hbf3 = this.DoubleConvertFrom(element.Element("Hbf3"), region.Hbf3);
                double Bw = this.DoubleConvertFrom(element.Element("Bw"), region.Bw);
                double H2 = this.DoubleConvertFrom(element.Element("H2"), region.H2);
                double Hc = this.DoubleConvertFrom(element.Element("Hc"), region.Hc);
                double Hn = this.DoubleConvertFrom(element.Element("Hn"), region.Hn);
                double Bn = this.DoubleConvertFrom(element.Element("Bn"), region.Bn);
                double L = this.DoubleConvertFrom(element.Element("L"), region.L);
                double R = this.DoubleConvertFrom(element.Element("R"), region.R);

                // Hn and Bn go between Hc and L, which matches the order in which they are read
                // above.
                region.SetDimensions(Bbf, Bbfh, Bbfh2, Hbf, Hbf2, Hbf3, Bw, H2, Hc, Hn, Bn, L, R);
            }

            return region;
        }

        /// <summary>
        /// Writes the thirteen children of a CompositeBeamTrevT; adding a dimension later means
        /// changing this method, the matching loader and the SetDimensions call together.
        /// </summary>
        private void SaveShapeCompositeBeamTrevT(ShapeType shapeType, IRegions2D region)
        {
            var compositeBeamTrev = region as CompositeBeamTrevT;
            var root = this.LoadOrCreateRoot();

            if (root != null)
            {
                var element = this.FindAndClearOrCreateElement(root, shapeType.ToString());
                element.Add(new XElement("Bbf", compositeBeamTrev.Bbf));
                element.Add(new XElement("Bbfh", compositeBeamTrev.Bbfh));
                element.Add(new XElement("Bbfh2", compositeBeamTrev.Bbfh2));
                element.Add(new XElement("Hbf", compositeBeamTrev.Hbf));
                element.Add(new XElement("Hbf2", compositeBeamTrev.Hbf2));
                element.Add(new XElement("Hbf3", compositeBeamTrev.Hbf3));
                element.Add(new XElement("Bw", compositeBeamTrev.Bw));
                element.Add(new XElement("H2", compositeBeamTrev.H2));
                element.Add(new XElement("Hc", compositeBeamTrev.Hc));
                element.Add(new XElement("Hn", compositeBeamTrev.Hn));
                element.Add(new XElement("Bn", compositeBeamTrev.Bn));
                element.Add(new XElement("L", compositeBeamTrev.L));
                element.Add(new XElement("R", compositeBeamTrev.R));
                this.SaveRoot(root);
            }
        }

        #endregion

        #region Member export compatibility properties

        /// <summary>
        /// Returns the actualSectionExtreme field as it is; nothing is computed here.
        /// </summary>
        public ISingleCheckSection SelectedSingleCheckSection
        {
            get
            {
                return this.actualSectionExtreme;
            }
        }

        /// <summary>
        /// Returns the actualSection field, which is a different field from the one behind
        /// SelectedSingleCheckSection.
        /// </summary>
        public ISingleCheckSection SelectedCheckSection
        {
            get
            {
                return this.actualSection;
            }
        }

        /// <summary>
        /// Gives the reinforced section of the last StandardSection or StagedSection in the
        /// project's section container, or null if there is none; the value is worked out again on
        /// every read.
        /// </summary>
        private IReinforcedSection LastReinforcedSection
        {
            get
            {
                // The inner collection copies the container's values, Where keeps only standard
                // and staged sections, and the outer collection turns the filtered result into a
                // list so that Count and Last can be used; "last" follows whatever enumeration
                // order the container returns.
                var sections =
                    new ObservableCollection<ISingleCheckSection>(
                        new ObservableCollection<ISingleCheckSection>(
                            this.Project.ContainerStorage.GetContainer<ISingleCheckSection>()
                                .GetElements()
                                .Values).Where(
                                    (ISingleCheckSection s) =>
                                        s is StandardSection || s is StagedSection));


                // This count check returns null when no matching section exists, because Last
                // would otherwise throw on an empty collection.
                if (sections != null && sections.Count > 0)
                {
                    return sections.Last().ReinfSection;
                }

                return null;
            }

            // Any value assigned is ignored; the getter always reads from the container.
            set
            {
            }
        }

        /// <summary>
        /// Same lookup as LastReinforcedSection, but it keeps only StandardSlab entries, so slabs
        /// and beam sections are found separately.
        /// </summary>
        private IReinforcedSection LastReinforcedSlab
        {
            get
            {
                var sections =
                    new ObservableCollection<ISingleCheckSection>(
                        new ObservableCollection<ISingleCheckSection>(
                            this.Project.ContainerStorage.GetContainer<ISingleCheckSection>()
                                .GetElements()
                                .Values).Where(
                                    (ISingleCheckSection s) =>
                                        s is StandardSlab));


                if (sections != null && sections.Count > 0)
                {
                    return sections.Last().ReinfSection;
                }

                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gives the section document settings from the report settings of the last entry in the
        /// section container, whatever its kind, with no type filter.
        /// </summary>
        private ISectionDocumentSetting LastSectionDocumentSettings
        {
            get
            {
                // The elements are enumerated as key/value pairs, which is why the next line reads
                // .Value before going to the report settings.
                var sections = this.Project.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements();

                // Enumerable.Last throws InvalidOperationException on an empty sequence, so this
                // getter needs at least one stored section.
                return sections.Last().Value.ReportSetting.SectionDocumentSettings;
            }

            // The empty setter discards any assignment, as the other compatibility properties do.
            set
            {
            }
        }

        /// <summary>
        /// Uses the same standard-or-staged filter as LastReinforcedSection but returns that
        /// section's CheckMember instead, or null if no such section exists.
        /// </summary>
        private ICheckMember LastCheckMember
        {
            get
            {
                var sections =
                    new ObservableCollection<ISingleCheckSection>(
                        new ObservableCollection<ISingleCheckSection>(
                            this.Project.ContainerStorage.GetContainer<ISingleCheckSection>()
                                .GetElements()
                                .Values).Where(
                                    (ISingleCheckSection s) =>
                                        s is StandardSection || s is StagedSection));


                if (sections != null && sections.Count > 0)
                {
                    return sections.Last().CheckMember;
                }

                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gives the CheckMember of the last StandardSlab, or null if the container holds no slab.
        /// </summary>
        private ICheckMember LastCheckMemberSlab
        {
            get
            {
                var sections =
                    new ObservableCollection<ISingleCheckSection>(
                        new ObservableCollection<ISingleCheckSection>(
                            this.Project.ContainerStorage.GetContainer<ISingleCheckSection>()
                                .GetElements()
                                .Values).Where(
                                    (ISingleCheckSection s) =>
                                        s is StandardSlab));


                if (sections != null && sections.Count > 0)
                {
                    return sections.Last().CheckMember;
                }

                return null;
            }

            set
            {
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Moves SectionsViewModel.SelectedSection one place forward or backward and wraps around
        /// at the ends; a null argument or any other state value does nothing. Example with three
        /// sections: from index 2, NextSection selects index 0, and from index 0, PreviousSection
        /// selects index 2.
        /// </summary>
        private void ChangeSelectedSection(ConcServicePresentStateEnum? arg)
        {
            if (arg == ConcServicePresentStateEnum.NextSection)
            {
                // With an empty list there is nothing to select, and indexing [0] below would
                // throw.
                int count = this.SectionsViewModel.Count;
                if (count == 0)
                {
                    return;
                }
                // The current position is found by comparing each item with SelectedSection using
                // ==; -1 means the selection is not in the list, for example when nothing is
                // selected yet.
                int currentIndex = -1;
                for (int i = 0; i < count; i++)
                {
                    if (this.SectionsViewModel[i] == this.SectionsViewModel.SelectedSection)
                    {
                        currentIndex = i;
                        break;
                    }
                }
                // Both "not found" and "on the last item" go to the first item, so from no
                // selection, NextSection always starts at index 0.
                if (currentIndex == -1 || currentIndex == count - 1)
                {
                    this.SectionsViewModel.SelectedSection = this.SectionsViewModel[0];
                }
                else
                {
                    currentIndex++;
                    this.SectionsViewModel.SelectedSection = this.SectionsViewModel[currentIndex];
                }

            }
            else if (arg == ConcServicePresentStateEnum.PreviousSection)
            {
                // The backward branch repeats the empty check and the search so that it does not
                // depend on the forward branch.
                int count = this.SectionsViewModel.Count;
                if (count == 0)
                {
                    return;
                }
                int currentIndex = -1;
                for (int i = 0; i < count; i++)
                {
                    if (this.SectionsViewModel[i] == this.SectionsViewModel.SelectedSection)
                    {
                        currentIndex = i;
                        break;
                    }
                }
                // Both "not found" and "on the first item" go to the last item (Count - 1), so
                // from no selection, PreviousSection starts at the end of the list.
                if (currentIndex == -1 || currentIndex == 0)
                {
                    this.SectionsViewModel.SelectedSection = this.SectionsViewModel[this.SectionsViewModel.Count - 1];
                }
                else
                {
                    currentIndex--;
                    this.SectionsViewModel.SelectedSection = this.SectionsViewModel[currentIndex];
                }
            }
        }

        /// <summary>
        /// Returns false only while CurrentCalculationStatus is Running, whichever direction is
        /// asked for; the argument itself is not examined.
        /// </summary>
        private bool CanChangeSelectedSection(ConcServicePresentStateEnum? arg)
        {
            return this.CurrentCalculationStatus != CalculationStatus.Running;
        }

        #endregion
    }
}
