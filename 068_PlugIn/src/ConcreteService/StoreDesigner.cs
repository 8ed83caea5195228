/*
 * Declares an internal sealed type whose only member is a static read-only field of its own type.
 * The class declares no constructor or initializer and no method that reads or writes the field.
 */
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

using CI.ReinfSectPresenter;
using CI.BasicTypes;
using CI.CrossSection;
using CI.ServiceTypes;
using CI.ServicesCommon;
using CI.ServicesCommon.ProjectCompatibility;
using CI.ReinforcedSection;
using CI.SceneDrw2D;
using CI.Geometry2D;
using CI.Geometry2D.Coverage;
using CI.ServicesCommon.Wizard;
using CI.Common;
using CI.Common.UserControls;
using CI.ConcreteResults;
using CI.StructModelPresentation;
using CI.DataModel;
using CI.Common.CssMessages;
using CI.ConcCalculations;
using CI.Loading;
using CI.SingleCheckProject;
using GALVENO.ServicesPresentation;
using GALVENO.ServicesPresentation.SectionDesigner;
using GALVENO.ServicesPresentation.SectionDesigner.Bar2DWizard;
using GALVENO.ServicesPresentation.SectionDesigner.ProfileWizard;
using GALVENO.ServicesPresentation.SectionDesigner.SectionWindow;
using GALVENO.ServicesPresentation.SectionDesigner.BarGroupWizard;
using GALVENO.ServicesPresentation.SectionDesigner.FixedBarWizard;
using GALVENO.ServicesPresentation.SectionDesigner.RegularBarWizard;
using GeomObj = CI.Geometry2D.GeometricObjects2D;
using GALVENO.ServicesPresentation.SectionDesigner.Views;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Being sealed and internal, the type cannot be derived from and is visible only inside its
	/// own assembly.
	/// </summary>
	internal sealed class StoreDesigner
	{
		/// <summary>
		/// A static readonly field can be set only by an initializer or static constructor of this
		/// class, and neither exists, so it holds null.
		/// </summary>
		protected internal static readonly StoreDesigner uriHandle;
	}
}
