/*
 * Wraps a composite section made of two components as one editable set of regions. The constructor
 * picks a composite geometry class by the section's shape type and builds it from the geometry and
 * material of components 0 and 1, in that order. Material1 and Material2 read and write the
 * materials of those same two components, then raise a change on the regions object. The section
 * must therefore have at least two components, or the indexing throws.
 */
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using Prism.Mvvm;
using System;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  public class CssRegions2DViewModel : BindableBase
  {
    private IReinforcedSection reinforcedSection;

    /// <summary>
    /// Built once in the constructor and returned by Geometry. The material setters change the
    /// components but do not rebuild this object.
    /// </summary>
    private Regions2D regions;

    public IMprlItemToProjectControl MprlControler { get; private set; }

    public IRegions2D Geometry
    {
      get
      {
        return this.regions;
      }
    }

    /// <summary>
    /// Unlike CssComponentViewModel.Material, this setter writes a null value through without a
    /// check.
    /// </summary>
    public IMaterial Material1
    {
      get
      {
        return this.reinforcedSection.CrossSection.Components.Items[0].Material;
      }
      set
      {
        this.reinforcedSection.CrossSection.Components.Items[0].Material = value;
        // A null property name is passed, not "Material1", so the notification does not name a
        // single property.
        regions.NotifyPropertyChanged(null);
      }
    }

    public IMaterial Material2
    {
      get
      {
        return this.reinforcedSection.CrossSection.Components.Items[1].Material;
      }
      set
      {
        this.reinforcedSection.CrossSection.Components.Items[1].Material = value;
        // Mirrors Material1 for the second component, with the same null property name.
        regions.NotifyPropertyChanged(null);
      }
    }

    /// <summary>
    /// The edit flags are set by CssComponentsViewModel when it creates this row; nothing in this
    /// class reads them.
    /// </summary>
    public bool EnableEditCss { get; set; }

    public bool EnableEditGeometryCss { get; set; }

    public CssRegions2DViewModel(IReinforcedSection reinforcedSection, IMprlItemToProjectControl mprlControler)
    {
      this.reinforcedSection = reinforcedSection;
      this.MprlControler = mprlControler;
      // CssComponentsViewModel builds this object for every shape type its IsCompositeCss range
      // accepts. Any such type that lands in a throwing case or in the default makes Initialize
      // and ShapesData_CollectionChanged throw NotImplementedException.
      switch (reinforcedSection.ShapeType)
      {
        // Paralelogram maps to CompositeBeamTrapezoid. Every case that builds regions passes
        // geometry 0, geometry 1, material 0 and material 1, in that order.
        case ShapeType.Paralelogram:
          this.regions = new CompositeBeamTrapezoid(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        // These shape types have no region class here, so construction throws
        // NotImplementedException.
        case ShapeType.CompChocLeftCorr:
        case ShapeType.CompChocRightCorr:
          throw new NotImplementedException();
        case ShapeType.CompBeamIgenT:
          this.regions = new CompositeBeamIgenT(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompChocBox:
          this.regions = new CompositeBeamBox(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompChocBox1:
          this.regions = new CompositeBeamBox1(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        // CompBeamU also throws, like the corrugated cases above.
        case ShapeType.CompBeamU:
          throw new NotImplementedException();
        case ShapeType.CompBeamPlate:
          this.regions = new CompositeBeamPlate(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        // The three tub variants share one throwing case.
        case ShapeType.CompBeamTub:
        case ShapeType.CompBeamTubMir:
        case ShapeType.CompBeamTubCorner:
          throw new NotImplementedException();
        case ShapeType.CompChocShapeChamf:
          this.regions = new CompositeBeamShapeChamf(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompChocShapeChamfAssym:
          this.regions = new CompositeBeamShapeChamfAssym(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompBeamShapeIgen:
          this.regions = new CompositeBeamShapeIgen(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompBeamShapeIT:
          this.regions = new CompositeBeamShapeIT(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompBeamShapeITAssym:
          this.regions = new CompositeBeamShapeITAssym(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        case ShapeType.CompBeamTresT:
          this.regions = new CompositeBeamTresT(reinforcedSection.CrossSection.Components.Items[0].Geometry, reinforcedSection.CrossSection.Components.Items[1].Geometry, reinforcedSection.CrossSection.Components.Items[0].Material, reinforcedSection.CrossSection.Components.Items[1].Material);
          break;
        // Any shape type not listed above, including a non-composite one, also throws
        // NotImplementedException.
        default:
          throw new NotImplementedException();
      }
    }
  }
}
