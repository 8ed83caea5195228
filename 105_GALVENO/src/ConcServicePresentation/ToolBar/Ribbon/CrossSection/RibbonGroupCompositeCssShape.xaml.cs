/*
 * Fills a Fluent ribbon gallery with images of composite-beam cross-section shapes and runs a
 * command when one is picked. The constructor loads the XAML, wraps the image list in its default
 * collection view, binds the gallery to that view and filters it. Each change of MemberType runs
 * the filter again. Picking an item executes the GeneralShape control's command with that item's
 * ShapeType as parameter.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.ToolBar.Ribbon;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
	public partial class RibbonGroupCompositeCssShape : Fluent.RibbonGroupBox
	{
		public RibbonGroupCompositeCssShape()
		{
			this.InitializeComponent();
			// The handler can only be attached after InitializeComponent, because ShapeGallery is
			// created by the markup.
			this.ShapeGallery.SelectionChanged += ShapeGallery_SelectionChanged;
			// The property below builds a new array on every read, so the view must keep the one
			// made here; filtering through the view leaves that array unchanged.
			this.shapes = System.Windows.Data.CollectionViewSource.GetDefaultView(this.CompositeShapesGallery);
			ShapeGallery.ItemsSource = this.shapes;
			// DataContext as SingleCheckViewModel gives null here if DataContext is not yet set or
			// is another type, and that null goes to FilterShapes.
			this.UpdateGallery();
		}

		void ShapeGallery_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Only the first added item counts; a pure deselection has no added items and runs no
			// command.
			if (e.AddedItems.Count > 0)
			{
				GalleryImage tag = e.AddedItems[0] as GalleryImage;
				this.GeneralShape.Command.Execute(tag.CommandParameter);
			}
			// SelectionChanged is a routed event, and marking it handled stops it bubbling to
			// parent selectors.
			e.Handled = true;
		}

		private StructModel.Structure.MemberType memberType;
		
		public StructModel.Structure.MemberType MemberType
		{
			get
			{
				return memberType;
			}
			set
			{
				// No equality check: every assignment refilters, so the gallery at once shows the
				// shapes for the new member type.
				memberType = value;
				this.UpdateGallery();
			}
		}

		/// <summary>
		/// One view shared by the constructor, the gallery's ItemsSource and UpdateGallery, so
		/// filtering it changes what the gallery shows.
		/// </summary>
		private System.ComponentModel.ICollectionView shapes;

		private void UpdateGallery()
		{
			Shape.FilterShapes(this.shapes, DataContext as SingleCheckViewModel, MemberType);
			// Refresh makes the view re-evaluate its filter so items are shown or hidden.
			this.shapes.Refresh();
		}


		/// <summary>
		/// Yields eleven items, each pairing a ShapeType value with a PNG of the same name from the
		/// Images folder.
		/// </summary>
		private System.Collections.Generic.IEnumerable<GalleryImage> CompositeShapesGallery
		{
			get
			{
				// A pack URI of the form application:,,,/Assembly;component/path points to a
				// resource compiled into that assembly.
				string resourcesPath = "pack://application:,,,/GALVENO.ConcServicePresentation;component/ToolBar/Ribbon/CrossSection/Images/";
				
				return new[] {
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamShapeChamfRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamShapeChamfRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamShapeChamfUnSymRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamShapeChamfUnSymRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamShapeITRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamShapeITRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamIgenTRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamIgenTRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamShapeIgenRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamShapeIgenRibbon.png")},
		
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamShapeITUnSymRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamShapeITUnSymRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamTresTRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamTresTRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamTrapezoidRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamTrapezoidRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamBoxRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamBoxRibbon.png")},
						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamBox1Ribbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamBox1Ribbon.png")},

						new GalleryImage(){CommandParameter = ShapeType._CompositeBeamPlateRibbon, ImageSource = CreateImage(resourcesPath + "CompositeBeamPlateRibbon.png")}
				};
			}
		}

		System.Windows.Media.Imaging.BitmapImage CreateImage(string imageUri)
		{
			// Each call creates a separate BitmapImage; nothing here caches them between reads.
			return new System.Windows.Media.Imaging.BitmapImage(new System.Uri(imageUri));
		}
	}
}
