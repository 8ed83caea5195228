/*
 * Drives the WPF ribbon tab for editing the reinforcement of the selected concrete section. It
 * fills a gallery with reinforcement templates that match the section's shape type, and it shows,
 * hides, enables or disables the tab's groups and buttons. UpdateVisibility is the entry point: it
 * reads the SingleCheckViewModel held in DataContext and assigns ShapeType, whose setter refills
 * the gallery and makes a first pass over group visibility. It then applies rules based on member
 * type, project code, existing bars and RcsModeler functionality. Picking a gallery item builds a
 * new creator of that item's type and passes it to the GeneralReinf command.
 */
using GALVENO.Concrete.SingleCheckProject.Checker;
using GALVENO.Concrete.SingleCheckProject.Controller;
using GALVENO.Concrete.SingleCheckProject.MemberCheckResult;
using GALVENO.Concrete.SingleCheckProject.SlsLimits;
using GALVENO.ConcreteResults.ResultsControl;
using GALVENO.Concrete.SingleCheckProject.StructSetup;
using GALVENO.ConcreteResults.Reinforcement;
using GALVENO.ConcreteResults.Results;
using GALVENO.Concrete.SingleCheckProject.ConcreteSetup;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Concrete.ConcreteSetup;
using GALVENO.Services.Concrete.LibrariesConcrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Concrete.Export;
using GALVENO.UI.Concrete.ServicePoint;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using GALVENO.UI.Concrete.ServicePoint.CheckMember;
using GALVENO.StructModel.Structure;
using CI.Math;
using Fluent;
using Prism.Commands;
using GALVENO.Concrete.SingleCheckProject.ConcreteResults;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for Reinforcement.xaml
    /// </summary>
    public partial class Reinforcement : RibbonTabItem, IDisposable, GALVENO.UI.Concrete.ServicePoint.IUpdateVisibility
    {
        /// <summary>
        /// Backing value for ShapeType. It is null until the first assignment, which
        /// UpdateVisibility makes from the selected section's ReinfSection. The setter and
        /// UpdateVisibility read this field directly, while ReinforcementTemplates reads it through
        /// the private getter.
        /// </summary>
        private ShapeType? shapeType;

        /// <summary>
        /// Builds the XAML tree, subscribes the gallery handler and assigns the gallery's items.
        /// shapeType is still null here. ReinforcementTemplates returns null whenever its switch
        /// matches no case, so the gallery gets its real items only once ShapeType is assigned.
        /// </summary>
        public Reinforcement()
        {
            this.InitializeComponent();
            // The handler turns a picked template into a call of the GeneralReinf command. It is
            // subscribed once per instance, here in the constructor.
            this.Input.TemplateGallery.SelectionChanged += new SelectionChangedEventHandler(this.TemplateGallery_SelectionChanged);
            this.Input.TemplateGallery.ItemsSource = this.ReinforcementTemplates;
        }

        /// <summary>
        /// Outside code can only assign this property, and each assignment refreshes the template
        /// gallery and makes a first pass over stirrup, cover, looped-bar and long-layer
        /// visibility. Reading it inside the class returns the stored value with no side effects.
        /// </summary>
        public GALVENO.Services.Concrete.ReinforcedSection.ShapeType? ShapeType
        {
            private get
            {
                return this.shapeType;
            }

            set
            {
                // The value is stored first because ReinforcementTemplates and every visibility
                // test below read the new value rather than the old one.
                this.shapeType = value;
                // ReinforcementTemplates builds new lists, creator objects and bitmaps on every
                // read, so this test and the assignment below each build a full set. A shape with
                // no matching case gives null and takes the else branch, which hides the gallery.
                if (this.ReinforcementTemplates != null)
                {
                    this.Input.TemplateGallery.Visibility = Visibility.Visible;
                    // Reassigning ItemsSource swaps the gallery contents for the new shape. For
                    // example, a change from BeamRectangle to ColumnShapeO takes the gallery from
                    // four items to one.
                    this.Input.TemplateGallery.ItemsSource = this.ReinforcementTemplates;
                    this.Input.Visibility = Visibility.Visible;
                    // The design button follows the view model's DesingReinfInTemplateAvailable
                    // flag. If DataContext is not a SingleCheckViewModel, the button keeps
                    // whatever visibility it had.
                    if (this.DataContext is SingleCheckViewModel)
                    {
                        this.Input.designReinforcementButton.Visibility = (this.DataContext as SingleCheckViewModel).DesingReinfInTemplateAvailable ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
                else
                {
                    // In this branch the Input group keeps its current visibility; only the design
                    // button and the gallery collapse.
                    this.Input.designReinforcementButton.Visibility = Visibility.Collapsed;
                    this.Input.TemplateGallery.Visibility = Visibility.Collapsed;
                }

                // hide lines from stirrup
                if (this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectangle ||
                    this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectOnTrapezoidSheet ||
                    this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectOnTrapezoidSheetNeg)
                {
                    // The plain slab rectangle and both trapezoid-sheet slabs get no stirrup
                    // group. This is only a first pass, and the project-code rule further down can
                    // collapse the group further but can never reveal it again.
                    this.stirrupGroup.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // hide lines from stirrup when 2-way slab
                    this.stirrupGroup.Visibility = (this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab)
                                                        ? Visibility.Collapsed : Visibility.Visible;
                }

                // hide covers for 2-way slabs and in AU
                SingleCheckViewModel vm = this.DataContext as SingleCheckViewModel;
                // grcs is hidden for AU projects and for TwoWaySlab. vm is used without a null
                // test, so the setter expects a SingleCheckViewModel in DataContext. Because ||
                // short-circuits, shapeType.Value is read only outside AU, and there the setter
                // needs a non-null value.
                this.Input.grcs.Visibility = (vm.Project.ProjectData.Code == CountryCode.AU)||(this.shapeType.Value == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) ? Visibility.Collapsed : Visibility.Visible;

                // loop bar
                UpdateLoopedBarGroupBoxVisibility(this.shapeType);

                // Outside AU the stirrup group always ends up collapsed, and AU keeps the result
                // of the slab and two-way tests above. For example, a BeamRectangle section is
                // Visible after the first pass, stays Visible in an AU project and becomes
                // Collapsed in any other.
                this.stirrupGroup.Visibility = vm.Project.ProjectData.Code == CountryCode.AU ? this.stirrupGroup.Visibility : Visibility.Collapsed;
                // The long-layer group is shown for AU projects or when the section is a
                // ReinfSection2D. A non-AU section of any other ReinfSection type gets it
                // collapsed.
                this.longLayerGroup.Visibility = (vm.Project.ProjectData.Code == CountryCode.AU || vm.SelectedSingleCheckSection.ReinfSection is ReinfSection2D) ? Visibility.Visible : Visibility.Collapsed;
                // This line must come after the looped-bar call above. For AU or 2D sections it
                // keeps whatever that method chose; otherwise it collapses the group, whatever the
                // shape.
                this.loopedBarsGroup.Visibility = (vm.Project.ProjectData.Code == CountryCode.AU || vm.SelectedSingleCheckSection.ReinfSection is ReinfSection2D) ? this.loopedBarsGroup.Visibility : Visibility.Collapsed;

                // Marks the gallery's measure as invalid, so the next WPF layout pass sizes it for
                // its new items and visibility.
                this.Input.TemplateGallery.InvalidateMeasure();

                return;
            }
        }

        /// <summary>
        /// Maps the current ShapeType to its list of templates. Two pairs of shape types share a
        /// list. Null, and any value without a case here, give null, and the ShapeType setter then
        /// collapses the gallery and the design button.
        /// </summary>
        private IEnumerable<GalleryImage> ReinforcementTemplates
        {
            get
            {
                Contract.Requires(this.ShapeType != null);
                // The switch is on a nullable enum, so a null ShapeType matches no case and
                // reaches the final return.
                switch (this.ShapeType)
                {
                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamRectangle:
                        {
                            return BeamRectangleTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamRectangleHollow:
                        {
                            return BeamRectangleHollowTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamTrapezoid:
                        {
                            return BeamTrapezoidTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeT:
                        {
                            return BeamShapeTTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTTopFlangeHaunch:
                        {
                            return BeamShapeTTopFlangeHaunchTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTWallHaunch:
                        {
                            return BeamShapeTWallHaunchTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTrev:
                        {
                            return BeamShapeTrevTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTrev1:
                        {
                            return BeamShapeTrev1Templates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTrev2:
                        {
                            return BeamShapeTrev2Templates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTChamfer:
                        {
                            return BeamShapeTChamferTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTChamfer2:
                        {
                            return BeamShapeTChamfer2Templates;
                        }

                    // BeamShapeTLtype0 and BeamShapeTLType1 fall through to the same doubled-T
                    // list, so both shape types offer identical templates.
                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTLtype0:
                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeTLType1:
                        {
                            return BeamShapeDoubledTTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeI:
                        {
                            return BeamShapeITemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeIGeneral:
                        {
                            return BeamShapeIGeneralTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeL:
                        {
                            return BeamShapeLrTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeLl:
                        {
                            return BeamShapeLlTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnRectangle:
                        {
                            return ColumnRectangleTemplates;
                        }

                    // O and ColumnShapeO fall through to the same list, so both show the single
                    // ColumnShapeO template.
                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.O:
                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnShapeO:
                        {
                            return ColumnShapeOTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnShapeOHollow:
                        {
                            return ColumnShapeOHollowTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnShapeOval:
                        {
                            return ColumnShapeOvalTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectangle:
                        {
                            return SlabRectangleTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab:
                        {
                            return TwoWaySlabTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeU:
                        {
                            return BeamShapeUTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeZ:
                        {
                            return BeamShapeZTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.BeamShapeS:
                        {
                            return BeamShapeSTemplates;
                        }

                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectOnTrapezoidSheet:
                        // This case, and the one after it, return their single-entry lists without
                        // a braced block; they behave the same as the braced cases above.
                        return SlabRectOnTrapezoidSheetTemplates;
                    case GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectOnTrapezoidSheetNeg:
                        return SlabRectOnTrapezoidSheetNegTemplates;
                }

                // Reached for null and for any shape type without a case, such as None or
                // UndistributedRebarRectangle. The setter treats that null as "no templates".
                return null;
            }
        }

        // T
        private IEnumerable<GalleryImage> BeamShapeTTemplates
        {
            // Returns four templates in a fixed gallery order: uniform 2Cut, uniform 4Cut,
            // non-uniform 2Cut and non-uniform 4Cut. LcsRotatadPI changes only the picture: when
            // the section's LCS rotation is π in magnitude, the "bu" file of each image is used.
            // The creator types stay the same either way.
            get
            {
                // Each of the four assignments calls LcsRotatadPI again, so the view model's
                // rotation is read four times per list.
                string left = this.LcsRotatadPI() ? "ReinfShapeTbu.png" : "ReinfShapeT.png";
                string right = this.LcsRotatadPI() ? "ReinfShapeTbu4Cut.png" : "ReinfShapeT4Cut.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeTbu.png" : "ReinfNonUnShapeT.png";
                string nonUniformRight = this.LcsRotatadPI() ? "ReinfNonUnShapeTbu4Cut.png" : "ReinfNonUnShapeT4Cut.png";

                // Pack URI prefix for image resources compiled into the
                // GALVENO.ConcServicePresentation assembly. Each BitmapImage loads one file from
                // this folder by appending its name. Every template getter repeats the same prefix
                // as a local constant.
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        // This creator object is used only for its type. The selection handler
                        // builds a fresh object of the same type with Activator.CreateInstance and
                        // casts it to ReinfCreatorSectBase. Each creator type listed in these
                        // getters therefore needs a public parameterless constructor and must
                        // derive from that base.
                        CommandParameter = new ReinfCreatorSectShapeT2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeT4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeT2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeT4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                    },
                };
            }
        }

        // TTopFlangeHaunch
        private IEnumerable<GalleryImage> BeamShapeTTopFlangeHaunchTemplates
        {
            // Returns two templates, uniform then non-uniform, both built from haunched-flange
            // 2Cut creators. The picture is "Tbu2" when LcsRotatadPI holds and "T1" otherwise.
            get
            {
                // Both image names come from the same rotation test, so the two pictures always
                // switch together.
                string left = this.LcsRotatadPI() ? "ReinfShapeTbu2.png" : "ReinfShapeT1.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeTbu2.png" : "ReinfNonUnShapeT1.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTHaunchFlange2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTHaunchFlange2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                };
            }
        }

        // TWallHaunch
        private IEnumerable<GalleryImage> BeamShapeTWallHaunchTemplates
        {
            // Returns two wall-haunch 2Cut templates, uniform then non-uniform. The picture is
            // "Tbu1" when LcsRotatadPI holds and "T2" otherwise.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeTbu1.png" : "ReinfShapeT2.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeTbu1.png" : "ReinfNonUnShapeT2.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTHaunchWall2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTHaunchWall2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                };
            }
        }

        // Trev
        private IEnumerable<GalleryImage> BeamShapeTrevTemplates
        {
            // Uses the same four image files as BeamShapeTTemplates, but with the rotation test
            // inverted: an unrotated section shows the "Tbu" pictures and a section rotated by π
            // shows the plain "T" ones. The creators are the Trev counterparts, in the same
            // 2Cut/4Cut, uniform/non-uniform order.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeT.png" : "ReinfShapeTbu.png";
                string right = this.LcsRotatadPI() ? "ReinfShapeT4Cut.png" : "ReinfShapeTbu4Cut.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeT.png" : "ReinfNonUnShapeTbu.png";
                string nonUniformRight = this.LcsRotatadPI() ? "ReinfNonUnShapeT4Cut.png" : "ReinfNonUnShapeTbu4Cut.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTrev2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTrev4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTrev2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTrev4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                    },
                };
            }
        }

        // Trev2
        private IEnumerable<GalleryImage> BeamShapeTrev2Templates
        {
            // Uses the wall-haunch image pair of BeamShapeTWallHaunchTemplates with the choice
            // inverted: "T2" when LcsRotatadPI holds and "Tbu1" otherwise. It pairs them with the
            // Trev wall-haunch creators.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeT2.png" : "ReinfShapeTbu1.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeT2.png" : "ReinfNonUnShapeTbu1.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTrevHaunchWall2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTrevHaunchWall2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                };
            }
        }

        // Trev1
        private IEnumerable<GalleryImage> BeamShapeTrev1Templates
        {
            // Uses the flange-haunch image pair of BeamShapeTTopFlangeHaunchTemplates with the
            // choice inverted: "T1" when LcsRotatadPI holds and "Tbu2" otherwise. It pairs them
            // with the Trev flange-haunch creators.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeT1.png" : "ReinfShapeTbu2.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeT1.png" : "ReinfNonUnShapeTbu2.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTrevHaunchFlange2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTrevHaunchFlange2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                };
            }
        }

        // TChamfer
        private IEnumerable<GalleryImage> BeamShapeTChamferTemplates
        {
            // The first and third pictures are the same files as in BeamShapeTTemplates. The
            // second and fourth are chamfer-specific files, and they go with the VarB creator
            // types. The order is again uniform pair first, then the non-uniform pair.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeTbu.png" : "ReinfShapeT.png";
                string right = this.LcsRotatadPI() ? "ReingShapeTbuChamf1.png" : "ReingShapeTChamf1.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeTbu.png" : "ReinfNonUnShapeT.png";
                string nonUniformRight = this.LcsRotatadPI() ? "ReingNonUnShapeTbuChamf1.png" : "ReingNonUnShapeTChamf1.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTChamfer2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTChamfer2CutVarB(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTChamfer2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTChamfer2CutVarB(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                    },
                };
            }
        }

        // TChamfer2
        private IEnumerable<GalleryImage> BeamShapeTChamfer2Templates
        {
            // Shows the same two picture files as the wall-haunch list, chosen by the same
            // rotation test, but with the Chamfer2_2Cut creators.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeTbu1.png" : "ReinfShapeT2.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeTbu1.png" : "ReinfNonUnShapeT2.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTChamfer2_2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTChamfer2_2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                };
            }
        }

        // TT
        private IEnumerable<GalleryImage> BeamShapeDoubledTTemplates
        {
            // Returns two 4Cut templates, uniform then non-uniform. Only the picture name depends
            // on LcsRotatadPI.
            get
            {
                string simple = this.LcsRotatadPI() ? "ReinfShapeTTbu.png" : "ReinfShapeTT.png";
                string nonUniform = this.LcsRotatadPI() ? "ReinfNonUnShapeTTbu.png" : "ReinfNonUnShapeTT.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeTT4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + simple)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeTT4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniform)),
                    },
                };
            }
        }

        // I
        private IEnumerable<GalleryImage> BeamShapeITemplates
        {
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeI2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeI.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeI4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeI4Cut.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeI2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnShapeI.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeI4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnShapeI4Cut.png")),
                    },
                };
            }
        }

        // IGeneral
        private IEnumerable<GalleryImage> BeamShapeIGeneralTemplates
        {
            // Returns two haunched-flange templates with fixed pictures, uniform first.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeIHaunchFlange2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeIGen.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeIHaunchFlange2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnShapeIGen.png")),
                    },
                };
            }
        }

        // Lr
        private IEnumerable<GalleryImage> BeamShapeLrTemplates
        {
            // Which templates appear depends on ShapeLrUp. True offers only the two "up" creators,
            // false only the two plain ones, and null all four in the order plain, up, non-uniform
            // plain, non-uniform up. The left and right picture names swap with LcsRotatadPI; for
            // example, a rotated section shows "ReinfShapeLlUp.png" as its left picture.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeLlUp.png" : "ReinfShapeLr.png";
                string right = this.LcsRotatadPI() ? "ReinfShapeLl.png" : "ReinfShapeLrUp.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeLlUp.png" : "ReinfNonUnShapeLr.png";
                string nonUniformRight = this.LcsRotatadPI() ? "ReinfNonUnShapeLl.png" : "ReinfNonUnShapeLrUp.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                // Computed once per read of this getter, from the first component of the selected
                // section's cross-section.
                bool? shapeUp = this.ShapeLrUp();
                if (shapeUp != null)
                {
                    if (shapeUp == true)
                    {
                        return new List<GalleryImage>()
                        {
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorSectShapeLup2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                            },
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorNonUniformSectShapeLup2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                            },
                        };
                    }
                    else
                    {
                        return new List<GalleryImage>()
                        {
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorSectShapeL2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                            },
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorNonUniformSectShapeL2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                            },
                        };
                    }
                }

                // Reached when ShapeLrUp is null, for example when there is no view model, the
                // first component is not a ShapeL, or B equals Sh. The user then gets both
                // orientations to choose from.
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeL2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeLup2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeL2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeLup2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                    },
                };
            }
        }

        /// <summary>
        /// Returns Sh.IsGreater(B) for the first cross-section component when its geometry is a
        /// ShapeL and B differs from Sh; otherwise it returns null. For example, B = 0.3 and Sh =
        /// 0.5 gives true, B = 0.5 and Sh = 0.3 gives false, and equal values give null.
        /// SelectedSingleCheckSection is read without a null test.
        /// </summary>
        private bool? ShapeLrUp()
        {
            if (this.DataContext is SingleCheckViewModel)
            {
                var reinfSection = (this.DataContext as SingleCheckViewModel).SelectedSingleCheckSection.ReinfSection;
                if (reinfSection != null && reinfSection.CrossSection != null)
                {
                    // Only the first component is examined. An empty component list gives null
                    // here, and the method returns null.
                    var css = reinfSection.CrossSection.Components.Items.FirstOrDefault();
                    if (css != null)
                    {
                        if (css.Geometry is ShapeL)
                        {
                            // exist L
                            if ((css.Geometry as ShapeL).B.IsEqual((css.Geometry as ShapeL).Sh) == false)
                            {
                                // The equality test above runs first, so equal values lead to null
                                // rather than false, and the caller then offers all four
                                // templates.
                                return (css.Geometry as ShapeL).Sh.IsGreater((css.Geometry as ShapeL).B);
                            }
                        }
                    }
                }
            }

            return null;
        }

        // Ll
        private IEnumerable<GalleryImage> BeamShapeLlTemplates
        {
            // Mirrors BeamShapeLrTemplates for ShapeLl, using ShapeLlUp to decide between the up
            // variants, the plain variants or all four. The picture names swap with LcsRotatadPI
            // in the same way.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeLrUp.png" : "ReinfShapeLl.png";
                string right = this.LcsRotatadPI() ? "ReinfShapeLr.png" : "ReinfShapeLlUp.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeLrUp.png" : "ReinfNonUnShapeLl.png";
                string nonUniformRight = this.LcsRotatadPI() ? "ReinfNonUnShapeLr.png" : "ReinfNonUnShapeLlUp.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                bool? shapeUp = this.ShapeLlUp();
                if (shapeUp != null)
                {
                    if (shapeUp == true)
                    {
                        return new List<GalleryImage>()
                        {
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorSectShapeLleftUp2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                            },
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorNonUniformSectShapeLleftUp2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                            },
                        };
                    }
                    else
                    {
                        return new List<GalleryImage>()
                        {
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorSectShapeLleft2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                            },
                            new GalleryImage
                            {
                                CommandParameter = new ReinfCreatorNonUniformSectShapeLleft2Cut(),
                                ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                            },
                        };
                    }
                }

                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeLleft2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeLleftUp2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + right)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeLleft2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeLleftUp2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformRight)),
                    },
                };
            }
        }

        /// <summary>
        /// Same test as ShapeLrUp, but it matches ShapeLl geometry: it returns Sh.IsGreater(B) when
        /// B differs from Sh, and null when there is no view model, no first component, another
        /// geometry type, or B equal to Sh.
        /// </summary>
        private bool? ShapeLlUp()
        {
            if (this.DataContext is SingleCheckViewModel)
            {
                var reinfSection = (this.DataContext as SingleCheckViewModel).SelectedSingleCheckSection.ReinfSection;
                if (reinfSection != null && reinfSection.CrossSection != null)
                {
                    var css = reinfSection.CrossSection.Components.Items.FirstOrDefault();
                    if (css != null)
                    {
                        if (css.Geometry is ShapeLl)
                        {
                            // exist L
                            if ((css.Geometry as ShapeLl).B.IsEqual((css.Geometry as ShapeLl).Sh) == false)
                            {
                                return (css.Geometry as ShapeLl).Sh.IsGreater((css.Geometry as ShapeLl).B);
                            }
                        }
                    }
                }
            }

            return null;
        }

        // Rectangle
        private IEnumerable<GalleryImage> BeamRectangleTemplates
        {
            // Returns four templates with fixed pictures: uniform 2Cut, uniform 4Cut, non-uniform
            // 2Cut and non-uniform 4Cut.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRect2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfRectan2Cut.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRect4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfRectan4Cut.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformRect2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnRectan2Cut.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformRect4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnRectan4Cut.png")),
                    },
                };
            }
        }

        // Rectangle hollow
        private IEnumerable<GalleryImage> BeamRectangleHollowTemplates
        {
            // A single template; no non-uniform variant is offered for this shape.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectHollow2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfRectanHole.png")),
                    },
                };
            }
        }

        // Trapezoid
        private IEnumerable<GalleryImage> BeamTrapezoidTemplates
        {
            // Returns two 2Cut templates, uniform then non-uniform, with fixed pictures.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectTrapezoid2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeTrapezoid.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectTrapezoid2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnShapeTrapezoid.png")),
                    },
                };
            }
        }

        // Column Rectangle
        private IEnumerable<GalleryImage> ColumnRectangleTemplates
        {
            // Returns three templates, all from uniform column creators, with no non-uniform
            // variants: the base 2Cut, a Dist variant and a NearBegEnd variant, each with its own
            // picture.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectColumn2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfColumnRectangle72.png")),

                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectColumn2CutDist(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfColumnRectangleDistBar.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectColumn2CutNearBegEnd(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfColumnRectangleNumBar.png")),
                    },
                };
            }
        }

        // Shape O
        private IEnumerable<GalleryImage> ColumnShapeOTemplates
        {
            // A single template, which is shared by ShapeType.O and ColumnShapeO through the
            // switch.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeO2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeO.png")),
                    },
                };
            }
        }

        // Shape OHollow
        private IEnumerable<GalleryImage> ColumnShapeOHollowTemplates
        {
            // A single template for the hollow round column.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeOHollow2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeOHole.png")),
                    },
                };
            }
        }

        // Shape Oval
        private IEnumerable<GalleryImage> ColumnShapeOvalTemplates
        {
            // A single template for the oval column.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeOval2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeOval.png")),
                    },
                };
            }
        }

        // Slab Rectangle
        private IEnumerable<GalleryImage> SlabRectangleTemplates
        {
            // Returns three slab templates in this order: with distribution, with distribution
            // plus an additional creator, and the no-stirrup creator.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectSlab(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfPlateRectangleDist.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectSlabWithAdd(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfPlateRectangleDistWithAdd.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectRectNoStirrup(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfPlateRectangle.png")),
                    },
                };
            }
        }

        // Two Way Slab
        private IEnumerable<GalleryImage> TwoWaySlabTemplates
        {
            // Returns the lower-layer creator, then the upper-layer creator. The path is held in a
            // var rather than a const, but it is the same prefix string used by the other getters.
            get
            {
                var images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorTwoWaySlabLayerLower(),
                        ImageSource = new BitmapImage(new Uri(images + "ReinfTwoWayLower90.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorTwoWaySlabLayerUpper(),
                        ImageSource = new BitmapImage(new Uri(images + "ReinfTwoWayUpper90.png")),
                    },
                };
            }
        }

        /// <summary>
        /// A single template for the slab on a trapezoid sheet.
        /// </summary>
        private IEnumerable<GalleryImage> SlabRectOnTrapezoidSheetTemplates
        {
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectSlabOnTrapezoidSheet(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfSlabOnTrapezoidSheet.png")),
                    },
                };
            }
        }

        /// <summary>
        /// A single template for the negative variant of the slab on a trapezoid sheet, with its
        /// own creator type and picture.
        /// </summary>
        private IEnumerable<GalleryImage> SlabRectOnTrapezoidSheetNegTemplates
        {
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectSlabOnTrapezoidSheetNeg(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfSlabOnTrapezoidSheetNeg.png")),
                    },
                };
            }
        }

        // U
        private IEnumerable<GalleryImage> BeamShapeUTemplates
        {
            // Returns two 4Cut templates, uniform then non-uniform. The "rev" pictures are used
            // when LcsRotatadPI holds.
            get
            {
                string left = this.LcsRotatadPI() ? "ReinfShapeUrev.png" : "ReinfShapeU.png";
                string nonUniformLeft = this.LcsRotatadPI() ? "ReinfNonUnShapeUrev.png" : "ReinfNonUnShapeU.png";

                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeU4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + left)),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeU4Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + nonUniformLeft)),
                    },
                };
            }
        }

        // Z
        private IEnumerable<GalleryImage> BeamShapeZTemplates
        {
            // Returns two 2Cut templates with fixed pictures, uniform first.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeZ2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeZ.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeZ2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnShapeZ.png")),
                    },
                };
            }
        }

        // S
        private IEnumerable<GalleryImage> BeamShapeSTemplates
        {
            // Returns two 2Cut templates with fixed pictures, uniform first.
            get
            {
                const string toolbar_images = @"pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
                return new List<GalleryImage>()
                {
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorSectShapeS2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfShapeS.png")),
                    },
                    new GalleryImage
                    {
                        CommandParameter = new ReinfCreatorNonUniformSectShapeS2Cut(),
                        ImageSource = new BitmapImage(new Uri(toolbar_images + "ReinfNonUnShapeS.png")),
                    },
                };
            }
        }

        /// <summary>
        /// Refreshes the whole tab for the section selected in the SingleCheckViewModel, and does
        /// nothing when DataContext holds anything else. Order matters. ShapeType is assigned
        /// first, so its setter's visibility choices are in place before the rules below overwrite
        /// some of them. The RcsModeler block runs last, so it can override every earlier choice.
        /// </summary>
        public void UpdateVisibility()
        {
            if (this.DataContext is SingleCheckViewModel)
            {
                SingleCheckViewModel vm = this.DataContext as SingleCheckViewModel;
                // Assigning ShapeType runs the whole setter: it refills the gallery and sets
                // stirrup, grcs, looped-bar and long-layer visibility. Later lines read
                // this.ShapeType and this.shapeType, which now hold the section's type.
                this.ShapeType = vm.SelectedSingleCheckSection.ReinfSection.ShapeType;
                // The cover control is hidden for two-way slab sections and for SlabRectangle, and
                // shown otherwise.
                this.Input.setCover.Visibility = this.CoverGroupBoxVisibility(vm) ? Visibility.Visible : Visibility.Collapsed;
                // Cover editing is enabled only when the section has a cross-section with at least
                // one component and the view model returns no tapered section. The && chain stops
                // at the first false, so Components is not read when CrossSection is null.
                this.Input.setCover.IsEnabled = (vm.SelectedSingleCheckSection.ReinfSection.CrossSection != null) &&
                   (vm.SelectedSingleCheckSection.ReinfSection.CrossSection.Components.Items.Count > 0) &&
                                                (vm.GetTaperedReinfSection() == null);

                // hide group box when shapeType is Tunel
                bool isTunnel = vm.SelectedSingleCheckSection.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnShapeO ||
                                vm.SelectedSingleCheckSection.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnShapeOHollow ||
                                vm.SelectedSingleCheckSection.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.ColumnShapeOval ||
                                vm.SelectedSingleCheckSection.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.O;

                // TwoWaySlab collapses GeneralReinf, GeneralReinfOnEdge and ExplodeLongReinf and
                // shows TwoWaySlabLayer; every other shape gets the opposite. The arc-edge test
                // further down may hide GeneralReinfOnEdge again.
                this.longLayerGroup.GeneralReinf.Visibility = (this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) ? Visibility.Collapsed : Visibility.Visible;
                this.longLayerGroup.GeneralReinfOnEdge.Visibility = (this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) ? Visibility.Collapsed : Visibility.Visible;
                // isTunnel is true for the four round shapes listed above, and they lose
                // NewStirrupFromCss. The arc-edge test further down may hide this button for other
                // general shapes too.
                this.stirrupGroup.NewStirrupFromCss.Visibility = isTunnel ? Visibility.Collapsed : Visibility.Visible;
                this.longLayerGroup.TwoWaySlabLayer.Visibility = (this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) ? Visibility.Visible : Visibility.Collapsed;
                this.longLayerGroup.ExplodeLongReinf.Visibility = (this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) ? Visibility.Collapsed : Visibility.Visible;

                // bent up bars
                bool bentUpVisibility = false;
                // The bent-up button can be visible only for Beam members, and then only when the
                // project has no RcsModeler or its functionality lacks DetailingRectangularBeam.
                // For example, a Column is always hidden, while a Beam under an RcsModeler
                // offering DetailingRectangularBeam is hidden too. The member must carry an
                // IConcreteMemberData attribute, because the result is used without a null test.
                if (vm.SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().MemberType == MemberType.Beam)
                {
                    // hidden for RCSModeler
                    bentUpVisibility = (vm.Project.RcsModeler == null) ||
                                       !vm.Project.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.DetailingRectangularBeam);
                }

                // Only the visibility is settled here. Whether the button is enabled is decided
                // further down, from the bars that exist.
                this.longLayerGroup.bentUpFromLonfReinf.Visibility = bentUpVisibility ? Visibility.Visible : Visibility.Collapsed;

                // bars along css edges
                bool barsAlongEdges = false;
                // Bars along all cross-section edges are offered only for Beam members; every
                // other member type collapses the button.
                if(vm.SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().MemberType == MemberType.Beam)
                {
                    barsAlongEdges = true;
                }
                this.longLayerGroup.barsAllCssEdges.Visibility = barsAlongEdges ? Visibility.Visible : Visibility.Collapsed;

                // dimensions
                this.RibbonGroupReinfSectPoints.dimLines.Visibility = (this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) ? Visibility.Collapsed : Visibility.Visible;
                // The tendon dimension lines are always collapsed on this tab, whatever the shape.
                this.RibbonGroupReinfSectPoints.dimLinesTendons.Visibility = Visibility.Collapsed;

                // The enabled states and the arc-edge override below depend on existing
                // reinforcement, so they are grouped under this null test.
                if (vm.SelectedSingleCheckSection != null && vm.SelectedSingleCheckSection.ReinfSection != null)
                {
                    GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = vm.SelectedSingleCheckSection.ReinfSection;
                    // export
                    this.ExportReinfSection.UpdateVisibility();

                    // loop bar
                    UpdateLoopedBarGroupBoxVisibility(this.ShapeType);

                    //enabled
                    bool exitsStirrup = (reinfSection.ShearReinf != null) && reinfSection.ShearReinf.Stirrups.Count > 0;
                    // Each flag is true only when its collection exists and has at least one item.
                    // LoopedBars is null-tested on its own, because ShearReinf can exist without
                    // it.
                    bool exitsLongReinf = (reinfSection.LongReinf != null) && reinfSection.LongReinf.Groups.Count > 0;
                    bool exitsLoopedBars = (reinfSection.ShearReinf != null) && reinfSection.ShearReinf.LoopedBars != null && reinfSection.ShearReinf.LoopedBars.Count > 0;

                    // Creating a stirrup around reinforcement is enabled only when at least one
                    // longitudinal group exists, whether or not any stirrups exist.
                    this.stirrupGroup.NewStirrupAroundReinf.IsEnabled = exitsLongReinf;
                    this.stirrupGroup.explodeStirrup.IsEnabled = exitsStirrup;
                    this.longLayerGroup.ExplodeLongReinf.IsEnabled = exitsLongReinf;

                    // Becomes true when any bar in any group has BentUpBar false, and the ternary
                    // keeps it true once set. For example, group A with only bent-up bars and
                    // group B with one straight bar gives true. No groups, or only bent-up bars,
                    // gives false and disables bentUpFromLonfReinf.
                    bool existLowerBentUpBar = false;
                    if(reinfSection.LongReinf != null && reinfSection.LongReinf.Groups.Count > 0)
                    {
                        foreach(var g in reinfSection.LongReinf.Groups)
                        {
                            existLowerBentUpBar = existLowerBentUpBar ? true : g.Bars.Any(b => b.BentUpBar == false);
                        }
                    }
                    this.longLayerGroup.bentUpFromLonfReinf.IsEnabled = existLowerBentUpBar;


                    // Remove, select-all, select and save-template share one rule: enabled when
                    // any stirrup, longitudinal group or looped bar exists. The non-short-circuit
                    // | evaluates every operand but gives the same result as ||.
                    this.Input.removeReinf.IsEnabled = exitsStirrup | exitsLongReinf | exitsLoopedBars;
                    this.Input.allReinforcement.IsEnabled = exitsStirrup | exitsLongReinf | exitsLoopedBars;
                    this.Input.selected.IsEnabled = exitsStirrup | exitsLongReinf | exitsLoopedBars;
                    this.Input.saveTemplate.IsEnabled = exitsStirrup | exitsLongReinf | exitsLoopedBars;

                    // set bar dimension settings
                    (this.DataContext as SingleCheckViewModel).BarDimLineSettingVM.DimLineSetting = (this.DataContext as SingleCheckViewModel).SelectedSingleCheckSection.ReinfSection.BarDimLineSetting;

                    // arc edges
                    if (this.GeneralCssArcEdges(reinfSection))
                    {
                        // For general sections whose outline has a non-straight segment, the
                        // stirrup-from-css and reinforcement-on-edge buttons are hidden,
                        // overriding the values set above. Contract.Assert records the expectation
                        // that the cover control is already collapsed for such sections.
                        Contract.Assert(this.Input.setCover.Visibility == Visibility.Collapsed);
                        this.stirrupGroup.NewStirrupFromCss.Visibility = Visibility.Collapsed;
                        this.longLayerGroup.GeneralReinfOnEdge.Visibility = Visibility.Collapsed;
                    }
                }

                // hide for 2-way slabs
                this.RibbonGroupReinfSectPoints.Visibility = vm.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection() ? Visibility.Collapsed : Visibility.Visible;
                //tendon options
                this.RibbonGroupReinfSectPoints.OnOffDepictReinfBars.Visibility = Visibility.Visible;
                // The reinforcement-bar depiction toggle is always shown and the tendon toggle
                // always hidden on this tab.
                this.RibbonGroupReinfSectPoints.OnOffDepictTendons.Visibility = Visibility.Collapsed;

                //Stirrups shape button
                this.RibbonGroupReinfSectPoints.StirrupsShape.Visibility = this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectangle ? Visibility.Collapsed : Visibility.Visible;

                // StirrupsShape and BeamSlabReinfOnEdge are exact opposites: SlabRectangle shows
                // the slab-edge button and hides the stirrup-shape button, and every other shape
                // does the reverse.
                this.longLayerGroup.BeamSlabReinfOnEdge.Visibility = this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectangle ? Visibility.Visible : Visibility.Collapsed;

                // shifting
                this.RibbonGroupShifting.Visibility = GALVENO.UI.Concrete.ServicePoint.RibbonControl.GetShiftGroupVisibility(
                                                                                                              vm.SelectedSingleCheckSection.ReinfSection,
                                                                                                              vm.SelectedSingleCheckSection.CheckMember,
                                                                                                              vm.Project.RcsModeler);
                // The group's own visibility comes from RibbonControl.GetShiftGroupVisibility,
                // based on section, member and RcsModeler. The group then refreshes its own
                // children.
                this.RibbonGroupShifting.UpdateVisibility();

                // userSettings
                userSettings.Visibility = vm.SelectedSingleCheckSection.ReinfSection is ReinfSection2D && vm.Project.ProjectData.Code != CountryCode.AU ?
                    Visibility.Visible : Visibility.Collapsed;

                // Whether concrete strength reduction is offered is looked up from the view model
                // by the check-code key string.
                userSettings.concreteStrengthReduction.Visibility = vm.CheckCodeVisibility("ConcreteStrengthReduction");
                // isStirrup is false for Column and TunnelColumn members and true for Beam and
                // every other member type.
                var isStirrup = vm.SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().MemberType != GALVENO.StructModel.Structure.MemberType.Column &&
                    !(vm.SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().MemberType == GALVENO.StructModel.Structure.MemberType.TunnelColumn);

                // The torsion stirrup setting follows isStirrup, so column-type members never see
                // it.
                this.userSettings.EffStirrupForTorsion.Visibility = isStirrup ?
                    Visibility.Visible : Visibility.Collapsed;

                // hide lines from stirrup
                if (this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectangle ||
                    this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectOnTrapezoidSheet ||
                    this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectOnTrapezoidSheetNeg)
                {
                    // Repeats the setter's stirrup rule, using the shapeType assigned at the top
                    // of this method. The AU rule on the next lines narrows the result again.
                    this.stirrupGroup.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // hide lines from stirrup when 2-way slab
                    this.stirrupGroup.Visibility = (this.shapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab) 
                                                        ? Visibility.Collapsed : Visibility.Visible;
                }

                // As in the setter, non-AU projects always end with the stirrup group collapsed,
                // and AU keeps the slab and two-way result just computed.
                this.stirrupGroup.Visibility = vm.Project.ProjectData.Code == CountryCode.AU ? this.stirrupGroup.Visibility : Visibility.Collapsed;
                // Re-applies the setter's long-layer rule: shown for AU projects or ReinfSection2D
                // sections, collapsed otherwise.
                this.longLayerGroup.Visibility = (vm.Project.ProjectData.Code == CountryCode.AU || vm.SelectedSingleCheckSection.ReinfSection is ReinfSection2D) ? Visibility.Visible : Visibility.Collapsed;
                // Needed here because the looped-bar call inside the block above can make the
                // group visible again. For a non-AU section that is not a ReinfSection2D, this
                // collapses it once more; for AU or 2D sections it keeps that call's choice.
                this.loopedBarsGroup.Visibility = (vm.Project.ProjectData.Code == CountryCode.AU || vm.SelectedSingleCheckSection.ReinfSection is ReinfSection2D) ? this.loopedBarsGroup.Visibility : Visibility.Collapsed;

                // Runs last so it overrides everything above. When the project's RcsModeler offers
                // FromMprl or RcsModeler functionality, the Input, user-settings, stirrup,
                // long-layer, looped-bar, shifting and export groups are all collapsed.
                if(vm.Project.RcsModeler != null && vm.Project.RcsModeler.GetFunctionality().Any(c=>c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.FromMprl || c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.RcsModeler))
                {
                    this.Input.Visibility = Visibility.Collapsed;
                    this.userSettings.Visibility = Visibility.Collapsed;
                    this.stirrupGroup.Visibility = Visibility.Collapsed;
                    this.longLayerGroup.Visibility = Visibility.Collapsed;
                    this.loopedBarsGroup.Visibility = Visibility.Collapsed;
                    this.RibbonGroupShifting.Visibility = Visibility.Collapsed;
                    this.ExportReinfSection.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Decides whether the looped-bar group is shown and which of its two create buttons
        /// appears. A shape that passes the slab test gets the plain button, TwoWaySlab gets the 2D
        /// button, and any other shape collapses the group. Callers follow this with the AU/2D
        /// rule, which may collapse the group again.
        /// </summary>
        private void UpdateLoopedBarGroupBoxVisibility(ShapeType? shapeType)
        {
            // null, None and UndistributedRebarRectangle are excluded before
            // ShapeTypeHelper.IsSlabShape is consulted, and short-circuit && keeps .Value from
            // being read for null.
            if(shapeType != null && shapeType != GALVENO.Services.Concrete.ReinforcedSection.ShapeType.None && shapeType != GALVENO.Services.Concrete.ReinforcedSection.ShapeType.UndistributedRebarRectangle
                && GALVENO.Services.Concrete.ReinforcedSection.ShapeTypeHelper.IsSlabShape(shapeType.Value) == true)
            {
                this.loopedBarsGroup.Visibility = Visibility.Visible;
                this.loopedBarsGroup.newLoopedBarButton.Visibility = Visibility.Visible;
                this.loopedBarsGroup.newLoopedBar2DButton.Visibility = Visibility.Collapsed;
            }
            else if(shapeType.Value == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.TwoWaySlab)
            {
                // This branch is reached when the first test fails. shapeType.Value is read in its
                // test, so it expects a non-null argument. The branch shows the 2D looped-bar
                // button instead of the plain one.
                this.loopedBarsGroup.Visibility = Visibility.Visible;
                this.loopedBarsGroup.newLoopedBarButton.Visibility = Visibility.Collapsed;
                this.loopedBarsGroup.newLoopedBar2DButton.Visibility = Visibility.Visible;
            }
            else
            {
                // Only the group is collapsed here; the two button visibilities keep their last
                // values. Both branches above always set both buttons before showing the group
                // again.
                this.loopedBarsGroup.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns true when a general-shape section has at least one cross-section component whose
        /// outline contains a segment that is not a LineSegment2D. A null section, a missing
        /// cross-section or components, and an empty component list all give false.
        /// </summary>
        private bool GeneralCssArcEdges(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection)
        {
            Contract.Requires(reinfSection != null);
            if (reinfSection == null || reinfSection.CrossSection == null || reinfSection.CrossSection.Components == null || reinfSection.CrossSection.Components.Items.Count < 1)
            {
                return false;
            }

            // Only sections flagged GeneralReinfShapeType are checked, so a standard shape type
            // gives false even if its outline has curved segments.
            if (reinfSection.GeneralReinfShapeType)
            {
                foreach (var c in reinfSection.CrossSection.Components.Items)
                {
                    if (c != null && c.Geometry != null && c.Geometry.Outline != null)
                    {
                        // For example, an outline made of [line, line, arc] gives true as soon as
                        // this component is reached. Components with a null geometry or outline
                        // are skipped.
                        if (c.Geometry.Outline.Segments.Any(s => !(s is LineSegment2D)))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false for two-way slab sections and for SlabRectangle, and true otherwise,
        /// including when vm is null. vm.SelectedSingleCheckSection is used without a null test.
        /// </summary>
        private bool CoverGroupBoxVisibility(GALVENO.UI.Concrete.ServicePoint.SingleCheckViewModel vm)
        {
            if (vm != null)
            {
                // hide for 2-way slabs and for shape 25:SlabRectangle 
                if (vm.SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection() || this.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.SlabRectangle)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Turns a gallery pick into a call of the GeneralReinf command. Selection changes that
        /// only remove items do nothing, but they are still marked handled.
        /// </summary>
        private void TemplateGallery_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is used. The gallery's items are the GalleryImage
                // objects built by the template getters, so the cast matches them.
                GalleryImage galImage = (GalleryImage)e.AddedItems[0];
                if (galImage.CommandParameter != null)
                {
                    // Builds a new creator of the same runtime type as the one stored in the
                    // gallery item. The command therefore receives an object distinct from the one
                    // the gallery list holds, and each pick gets its own.
                    GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectBase reinfCreatorSectBase = (GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectBase)Activator.CreateInstance(galImage.CommandParameter.GetType());
                    this.longLayerGroup.GeneralReinf.Command.Execute(reinfCreatorSectBase);
                }
                else
                {
                    // An item without a CommandParameter still runs the command, passing null.
                    this.longLayerGroup.GeneralReinf.Command.Execute(null);
                }
            }

            // SelectionChanged is a bubbling routed event. Setting Handled stops ancestor handlers
            // that do not ask for handled events from receiving it.
            e.Handled = true;
        }

        private void TemplateGallery_HotThumbnailChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Standard dispose entry point: it calls Dispose(true), then GC.SuppressFinalize, so the
        /// garbage collector skips finalization for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the disposed flag the first time it runs with disposing true. Later calls find the
        /// flag already set and do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.disposed = true;
                }
            }
        }

        /// <summary>
        /// Returns the rotation reported by the view model for the selected section, or 0.0 when
        /// DataContext is not a SingleCheckViewModel, which makes LcsRotatadPI false.
        /// </summary>
        private double SingleSectionLcsRotation()
        {
            if (this.DataContext is SingleCheckViewModel)
            {
                return (this.DataContext as SingleCheckViewModel).SelectedSingleCheckSectionLcsRotation();
            }

            return 0.0;
        }

        /// <summary>
        /// True when the absolute rotation IsEqual Math.PI, so both turning directions count. For
        /// example, −π and π give true, while π/2, 0 and 2π give false. The template getters use
        /// this to choose between paired picture files.
        /// </summary>
        private bool LcsRotatadPI()
        {
            return System.Math.Abs(this.SingleSectionLcsRotation()).IsEqual(System.Math.PI);
        }

        /// <summary>
        /// Set once by Dispose(bool). It keeps a repeat disposal call from running the disposing
        /// branch again.
        /// </summary>
        private bool disposed;
    }
}
