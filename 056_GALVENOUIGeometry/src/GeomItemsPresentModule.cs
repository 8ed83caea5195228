/*
 * Maps geometry kinds to the WPF controls that edit them, by adding named registrations to a Unity
 * container when the module's types are registered. Each registration binds the base type Control
 * to one concrete control class under a string key, and most keys are full type names from
 * CI.Geometry2D. Code that holds a shape can then resolve Control by that shape's type name and
 * get the matching editor. The same control class may appear under several keys, so distinct
 * geometry types can share one editor.
 */
using System.Windows.Controls;
using CI.Presentation2D.Construction;
using CI.SceneDrw2D;
using GALVENO.UI.Common.Modules;
using GALVENO.UI.Geometry.Shapes;
using Unity;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Module entry point whose only work is the registration done in RegisterTypes; it keeps no
	/// state beyond the container passed to its constructor.
	/// </summary>
	public class GeomItemsPresentModule : IIdeaModule
	{
		private readonly IUnityContainer container;

		/// <summary>
		/// Stores the injected container in a read-only field.
		/// </summary>
		public GeomItemsPresentModule(IUnityContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// Empty, so nothing happens after initialization and no control is resolved or created
		/// here.
		/// </summary>
		public void OnInitialized(IUnityContainer container)
		{
		}

		/// <summary>
		/// Registers into the container given as the argument, through the static helper below.
		/// </summary>
		public void RegisterTypes(IUnityContainer container)
		{
			RegisterViewsAndServices(container);
		}

		/// <summary>
		/// Static and protected so a derived module can run the same registrations. With Unity's
		/// default lifetime, each resolve of Control by one of these names builds a new control
		/// instance. Registering a name again replaces the earlier mapping, so a later registration
		/// under an existing key would change which control that shape gets.
		/// </summary>
		protected static void RegisterViewsAndServices(IUnityContainer container)
		{
			// A general region is edited with the general shape control rather than a parametric
			// one.
			container.RegisterType<Control, GeneralShapeControl>("CI.Geometry2D.Region2D");
			container.RegisterType<Control, RectangleControl>("CI.Geometry2D.Rectangle2D");
			container.RegisterType<Control, ShapeTControl>("CI.Geometry2D.ShapeT");
			container.RegisterType<Control, ShapeTTopFlangeHaunchControl>("CI.Geometry2D.ShapeT1");
			container.RegisterType<Control, ShapeTWallHaunchControl>("CI.Geometry2D.ShapeT2");
			container.RegisterType<Control, ShapeTrevControl>("CI.Geometry2D.ShapeTrev");
			container.RegisterType<Control, ShapeTrevBottomFlangeHaunchControl>("CI.Geometry2D.ShapeTrev1");
			container.RegisterType<Control, ShapeTrevWallHaunchControl>("CI.Geometry2D.ShapeTrev2");
			container.RegisterType<Control, ShapeIControl>("CI.Geometry2D.ShapeI");
			container.RegisterType<Control, ShapeLrControl>("CI.Geometry2D.ShapeL");
			container.RegisterType<Control, ShapeLlControl>("CI.Geometry2D.ShapeLl");
			container.RegisterType<Control, ShapeOControl>("CI.Geometry2D.ShapeO");
			container.RegisterType<Control, ShapeOHollowControl>("CI.Geometry2D.ShapeOHollow");
			container.RegisterType<Control, ShapeOvalControl>("CI.Geometry2D.ShapeOval");
			// This key includes the Shapes.Steel namespace, so the lookup must use that full name
			// and not a name directly under CI.Geometry2D.
			container.RegisterType<Control, ShapeSteelChannelControl>(
				"CI.Geometry2D.Shapes.Steel.CssSteelChannel");

			// These rectangle variants and the plain Rectangle2D all share RectangleControl, so a
			// change to that control affects every one of them.
			container.RegisterType<Control, RectangleControl>("CI.Geometry2D.Rectangle2DSlab");
			container.RegisterType<Control, RectangleControl>("CI.Geometry2D.Rectangle2DCompressionMember");
			container.RegisterType<Control, RectangleControl>("CI.Geometry2D.RectangleTwoWaySlab");
			container.RegisterType<Control, ShapeIbaseControl>("CI.Geometry2D.ShapeIBase");
			container.RegisterType<Control, RectOnTrapezoidSheetControl>("CI.Geometry2D.RectOnTrapezoidSheet");
			container.RegisterType<Control, RectOnTrapezoidSheetNegControl>("CI.Geometry2D.RectOnTrapezoidSheetNeg");
			container.RegisterType<Control, ShapeDoubleTControl>("CI.Geometry2D.ShapeTT");
			container.RegisterType<Control, ShapeDoubleT1Control>("CI.Geometry2D.ShapeTT1");
			container.RegisterType<Control, ShapeTchamfer1Control>("CI.Geometry2D.ShapeTChamfer1");
			container.RegisterType<Control, ShapeTchamfer2Control>("CI.Geometry2D.ShapeTChamfer2");
			container.RegisterType<Control, ShapeRectHollowControl>("CI.Geometry2D.Rectangle2DHollow");
			container.RegisterType<Control, ShapeUControl>("CI.Geometry2D.ShapeU");
			container.RegisterType<Control, ShapeZControl>("CI.Geometry2D.ShapeZ");
			container.RegisterType<Control, ShapeSControl>("CI.Geometry2D.ShapeS");
			container.RegisterType<Control, ShapeTrapezoidControl>("CI.Geometry2D.Trapezoid1");

			// These keys are view-model type names in GALVENO.UI.Geometry, not geometry type
			// names, so openings are looked up by their view-model type.
			container.RegisterType<Control, OpeningGeneralShapeControl>("GALVENO.UI.Geometry.OpeningGeneralShapeVM");
			container.RegisterType<Control, OpeningRectangleControl>("GALVENO.UI.Geometry.OpeningRectangleVM");
			container.RegisterType<Control, OpeningShapeOControl>("GALVENO.UI.Geometry.OpeningShapeOVM");

			// Cell and octagon shapes each get their own dedicated control.
			container.RegisterType<Control, CellOneControl>("CI.Geometry2D.CellOne");
			container.RegisterType<Control, CellTwoControl>("CI.Geometry2D.CellTwo");
			container.RegisterType<Control, OctagonControl>("CI.Geometry2D.ShapeOctagon");

			// Beam cross-section shapes, each mapped one to one to a control of matching name.
			container.RegisterType<Control, BeamShapeBoxControl>("CI.Geometry2D.BeamShapeBox");
			container.RegisterType<Control, BeamShapeBox1Control>("CI.Geometry2D.BeamShapeBox1");
			container.RegisterType<Control, BeamShapeRevUControl>("CI.Geometry2D.BeamShapeRevU");
			container.RegisterType<Control, BeamShapeIHaunchChamferAssymControl>("CI.Geometry2D.BeamShapeIHaunchChamferAssym");
			container.RegisterType<Control, BeamShapeIHaunchChamferControl>("CI.Geometry2D.BeamShapeIHaunchChamfer");
			container.RegisterType<Control, BeamShapeTrevChamferHaunchSControl>("CI.Geometry2D.BeamShapeTrevChamferHaunchS");
			container.RegisterType<Control, BeamShapeTrevChamferHaunchDControl>("CI.Geometry2D.BeamShapeTrevChamferHaunchD");


			// Composite beam shapes, also mapped one to one; these are the last registrations the
			// helper makes.
			container.RegisterType<Control, CompositeBeamTrapezoidControl>("CI.Geometry2D.CompositeBeamTrapezoid");
			container.RegisterType<Control, CompositeBeamBoxControl>("CI.Geometry2D.CompositeBeamBox");
			container.RegisterType<Control, CompositeBeamBox1Control>("CI.Geometry2D.CompositeBeamBox1");
			container.RegisterType<Control, CompositeBeamShapeChamfControl>("CI.Geometry2D.CompositeBeamShapeChamf");
			container.RegisterType<Control, CompositeBeamShapeChamfAssymControl>("CI.Geometry2D.CompositeBeamShapeChamfAssym");
			container.RegisterType<Control, CompositeBeamIgenTControl>("CI.Geometry2D.CompositeBeamIgenT");
			container.RegisterType<Control, CompositeBeamPlateControl>("CI.Geometry2D.CompositeBeamPlate");
			container.RegisterType<Control, CompositeBeamShapeIgenControl>("CI.Geometry2D.CompositeBeamShapeIgen");
			container.RegisterType<Control, CompositeBeamShapeITControl>("CI.Geometry2D.CompositeBeamShapeIT");
			container.RegisterType<Control, CompositeBeamShapeITAssymControl>("CI.Geometry2D.CompositeBeamShapeITAssym");
			container.RegisterType<Control, CompositeBeamTresTControl>("CI.Geometry2D.CompositeBeamTresT");
		}
	}
}
