/*
 * Fills a ribbon gallery with one picture per cross-section shape and turns a pick into a shape
 * command. The constructor wraps the fixed list from AllShapes in its default collection view,
 * makes that view the gallery's items and filters it once. Later assignments to MemberType filter
 * it again through UpdateGallery, which hands the view, the view model found in DataContext and
 * the member type to Shape.FilterShapes. The view is the shared state: the gallery shows it and
 * the filter acts on the same instance. When the user picks a picture, the ShapeType stored on it
 * is passed to the command of GeneralShape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using GALVENO.CommonUI.Settings.Data;
using GALVENO.CommonUI.Settings.Dialog;
using GALVENO.CommonUI.Settings.Spreadsheet;
using CI.Common.UIlib.Translation;
using CI.Math.Algo;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.CalcSettings;
using GALVENO.UI.Concrete.CalculationSetting;
using GALVENO.UI.Concrete.ConcreteCrossSectionData;
using GALVENO.UI.Concrete.CrossSectionView;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.ToolBar.Ribbon;
using GALVENO.UI.Concrete.ServicePoint.Commands;
using GALVENO.StructModel.HelpClasses;
using GALVENO.StructModel.Diff;
using GALVENO.UI.Common;
using Fluent;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.CrossSection;
using GALVENO.UI.Concrete.ServicePoint.UserSettings;
using GALVENO.UI.Concrete.ServicePoint.CrossSections;
using GALVENO.UIlib.Composite;
using GALVENO.StructModel.Collection;
using CI.Common.UIlib.Visitors;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Ribbon group with the gallery of new cross-section shapes
    /// </summary>
    public partial class RibbonGroupNewCssShape : RibbonGroupBox
    {
        /// <summary>
        /// The order of the steps matters: named elements exist only after InitializeComponent, and
        /// the view must be stored in the field before UpdateGallery reads it.
        /// </summary>
        public RibbonGroupNewCssShape()
        {
            // Creates the elements declared in the markup; ShapeGallery is null before this call,
            // so every following line must stay after it.
            InitializeComponent();


            
            // The handler is attached before any items are supplied, so every later pick reaches
            // the command.
            ShapeGallery.SelectionChanged += this.ShapeGallery_SelectionChanged;

            // GetDefaultView returns the view WPF keeps for that collection; AllShapes builds a
            // fresh array on every read, so it is read here once and only the view is kept.
            this.shapes = CollectionViewSource.GetDefaultView(AllShapes);
            // The gallery shows the view rather than the array, so filtering and Refresh on shapes
            // change what is displayed.
            this.ShapeGallery.ItemsSource = shapes;
            // First filtering at construction; if DataContext is not yet a SingleCheckViewModel,
            // the as cast passes null to FilterShapes.
            UpdateGallery();
        }

        /// <summary>
        /// Backing field; until the setter runs it holds its type's default value, which is what
        /// the constructor's first filtering uses.
        /// </summary>
        private MemberType memberType;
        /// <summary>
        /// Member type the gallery is filtered for; every assignment, even of the value already
        /// held, reruns the filter and refreshes the view.
        /// </summary>
        public MemberType MemberType
        {
            get { return memberType; }
            set
            {
                memberType = value;
                UpdateGallery();
            }
        }

        /// <summary>
        /// View over the AllShapes array, shared by the gallery as its ItemsSource and by
        /// UpdateGallery; assigned once, in the constructor.
        /// </summary>
        private ICollectionView shapes;
        

        /// <summary>
        /// Re-applies the filtering to the shared view; within this code it runs from the
        /// constructor and from the MemberType setter, so a change of DataContext alone does not
        /// call it.
        /// </summary>
        private void UpdateGallery()
        {
            // FilterShapes receives the view itself, the view model or null when DataContext is
            // not a SingleCheckViewModel, and the current member type.
            Shape.FilterShapes(this.shapes, this.DataContext as SingleCheckViewModel, this.MemberType);
            // Refresh makes the view re-evaluate its items, so the gallery shows the result of the
            // filter just applied.
            this.shapes.Refresh();
        }

        /// <summary>
        /// Only the first newly added item counts, and its CommandParameter is what the command
        /// receives; for example, picking the rectangular beam picture executes the command with
        /// ShapeType.BeamRectShape.
        /// </summary>
        void ShapeGallery_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When a change only removes a selection, AddedItems is empty and no command runs, but
            // the event is still marked handled below.
            if (e.AddedItems.Count > 0)
            {
                var galleryImage = e.AddedItems[0] as GalleryImage;
                // Passes the ShapeType stored on the picked picture, not the picture itself, to
                // the command of GeneralShape.
                GeneralShape.Command.Execute(galleryImage.CommandParameter);
            }

            // Marks the routed event handled in every case, so elements further up the tree do not
            // react to this selection change.
            e.Handled = true;
        }


        
        /// <summary>
        /// Fixed list of gallery entries, each pairing the ShapeType sent to the command with its
        /// preview picture; the array order is the display order before filtering, and the getter
        /// builds new arrays and new BitmapImage objects on each read.
        /// </summary>
        IEnumerable<GalleryImage> AllShapes
        {
            get
            {
                // Pack URI of the Images folder among the resources of the
                // GALVENO.ConcServicePresentation assembly; each entry appends a file name, so a
                // picture must be added as a resource in that folder under exactly that name.
                string uriPath = "pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";

                // A new shape is added by inserting an entry with its ShapeType and picture file
                // name; its position in this array sets its place in the gallery.
                return new GalleryImage[] {
                    new GalleryImage {
                        // CommandParameter holds a ShapeType value, not a command;
                        // ShapeGallery_SelectionChanged reads it and hands it on.
                        CommandParameter = ShapeType.BeamRectShape,
                        ImageSource = CreateImage(uriPath + "BeamRectangle72.png")
                        
                    },
                    
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeT,
                        ImageSource = CreateImage(uriPath + "BeamShapeT72.png")
                        
                    },
                    
                             
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeI,
                        ImageSource = CreateImage(uriPath + "BeamShapeI72.png")
                    },
                            
                    new GalleryImage {
                         CommandParameter = ShapeType.GeneralIShape,
                         ImageSource = CreateImage(uriPath + "BeamShapeIgen.png")
                     },

                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeLr,
                        ImageSource = CreateImage(uriPath + "BeamShapeLr72.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeLl,
                        ImageSource = CreateImage(uriPath + "BeamShapeLl72.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTbu,
                        ImageSource = CreateImage(uriPath + "BeamShapeTbu72.png")},
                            
                    new GalleryImage {
                        CommandParameter =ShapeType.BeamShapeTtfh,
                        ImageSource = CreateImage(uriPath + "BeamShapeTtfh.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTwh,
                        ImageSource = CreateImage(uriPath + "BeamShapeTwh.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTT,
                        ImageSource = CreateImage(uriPath + "BeamShapeTT.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTT1,
                        ImageSource = CreateImage(uriPath + "BeamShapeTT1.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTChamf1,
                        ImageSource = CreateImage(uriPath + "BeamShapeTChamf1.png")
                    },
                            
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTChamf2,
                        ImageSource = CreateImage(uriPath + "BeamShapeTChamf2.png")
                    },
                   
                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTrev1,
                        ImageSource = CreateImage(uriPath + "BeamShapeTrev1.png")
                    },

                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTrev2,
                        ImageSource = CreateImage(uriPath + "BeamShapeTrev2.png")
                    },
                           
                    new GalleryImage {
                         CommandParameter = ShapeType.Rectangle,
                         ImageSource = CreateImage(uriPath + "BeamRectWithHole.png")
                     },
                           
                     new GalleryImage {
                         CommandParameter = ShapeType.BeamShapeU,
                         ImageSource = CreateImage(uriPath + "BeamShapeU.png")
                     },
                           
                     new GalleryImage {
                         CommandParameter = ShapeType.BeamShapeTrapezoid,
                         ImageSource = CreateImage(uriPath + "BeamShapeTrapezoid.png")
                     },

                    new GalleryImage {
                         CommandParameter = ShapeType.BeamShapeO,
                         ImageSource = CreateImage(uriPath + "ColumnShapeO72.png")
                     },

                    new GalleryImage {
                        CommandParameter = ShapeType.ColumnRectShape,
                        ImageSource = CreateImage(uriPath + "ColumnRectangle72.png")
                    },

                    new GalleryImage {
                        CommandParameter = ShapeType.ColumnShapeO,
                        ImageSource = CreateImage(uriPath + "ColumnShapeO72.png")
                    },
                    new GalleryImage {
                         CommandParameter = ShapeType.ColumnShapeOWidthHole,
                         ImageSource = CreateImage(uriPath + "ColumnShapeOWithHole.png")
                     },

                    new GalleryImage {
                        CommandParameter = ShapeType.ColumnShapeOval,
                        ImageSource = CreateImage(uriPath + "ColumnShapeOval72.png")

                    },

                    new GalleryImage {
                         CommandParameter = ShapeType.ZProfile,
                         ImageSource = CreateImage(uriPath + "BeamZShape.png")

                     },
                           
                    new GalleryImage {
                         CommandParameter = ShapeType.SProfile,
                         ImageSource = CreateImage(uriPath + "BeamSShape.png")

                     },

                    new GalleryImage {
                        CommandParameter = ShapeType.SlabRectShape,
                        ImageSource = CreateImage(uriPath + "SlabRectangle72.png")

                    },
                    new GalleryImage {
                             CommandParameter = ShapeType.UserDefinedSlabSheet,
                             ImageSource = CreateImage(uriPath + "SlabRectOnTrapezoidSheet.png")

                         },
                    new GalleryImage {
                             CommandParameter = ShapeType.UserDefinedSlabSheetNeg,
                             ImageSource = CreateImage(uriPath + "SlabRectOnTrapezoidSheetNeg.png")

                         },

                    new GalleryImage {
                        CommandParameter = ShapeType.TwoWaySlabRectShape,
                        ImageSource = CreateImage(uriPath + "TwoWaySlabRectangle.png")

                    },

                    new GalleryImage {
                         CommandParameter = ShapeType.CellBeamOne,
                         ImageSource = CreateImage(uriPath + "BeamShapeCellOne.png")
                     },

                    new GalleryImage {
                         CommandParameter = ShapeType.CellBeamTwo,
                         ImageSource = CreateImage(uriPath + "BeamShapeCellTwo.png")
                     },

                    new GalleryImage { CommandParameter = ShapeType.HaunchBeamISection,
                                        ImageSource = CreateImage(uriPath + "BeamShapeIHaunchChamferRibbon.png")
                    },

                    new GalleryImage { CommandParameter = ShapeType.HaunchBeamISectionChamferAssym,
                          ImageSource = CreateImage(uriPath + "BeamShapeIHaunchChamferAssymRibbon.png"),
                    },
                    new GalleryImage
                    {
                        CommandParameter = ShapeType.BeamShapeRevU,
                        ImageSource = CreateImage(uriPath + "BeamShapeRevURibbon.png")
                    },
                    new GalleryImage
                    {
                        CommandParameter = ShapeType.BeamShapeBox,
                        ImageSource = CreateImage(uriPath + "BeamShapeBoxRibbon.png")
                    },
                    new GalleryImage
                    {
                        CommandParameter = ShapeType.BeamShapeBox1,
                        ImageSource = CreateImage(uriPath + "BeamShapeBox1Ribbon.png")
                    },

                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTrevChamferHaunchS,
                        ImageSource = CreateImage(uriPath + "BeamShapeTrevChamferHaunchSRibbon.png"),
                    },

                    new GalleryImage {
                        CommandParameter = ShapeType.BeamShapeTrevChamferHaunchD,
                        ImageSource = CreateImage(uriPath + "BeamShapeTrevChamferHaunchDRibbon.png"),
                    },
                };
            }
        }


        /// <summary>
        /// Loads a picture from an absolute URI string; new Uri throws UriFormatException for a
        /// relative or malformed string, so the pack prefix built in AllShapes must be kept.
        /// </summary>
        private BitmapImage CreateImage(string imageUri)
        {
            return new BitmapImage(new Uri(imageUri));
        }
    }
}
