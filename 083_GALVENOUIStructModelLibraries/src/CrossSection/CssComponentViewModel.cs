/*
 * Wraps one cross-section component for editing in the UI. Geometry and Material read straight
 * from the component. Their setters write back and raise the change notification through the
 * component's IPropertyDataChanged, not through this BindableBase, so bindings on the component
 * itself see the edit. MaterialSource builds the material pick list from the container storage
 * given to the constructor.
 */
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  public class CssComponentViewModel : BindableBase
  {
    private ICssComponent component;

    private IConcreteMemberData memberData;

    private IProjectDataConcrete projectData;

    private IContainerStorage storage;

    public IMprlItemToProjectControl MprlControler { get; private set; }

    public ICssComponent Component
    {
      get
      {
        return this.component;
      }
    }

    public IRegion2D Geometry
    {
      get
      {
        return this.component.Geometry;
      }
      set
      {
        this.component.Geometry = value;
        ((IPropertyDataChanged) this.component).NotifyPropertyChanged("Geometry");
      }
    }

    public List<IMatConcrete> MaterialSource
    {
      get
      {
        // Each read runs every element of the storage's IMaterial container through
        // MaterialENConcreteFilter and returns a new list. The direct cast throws
        // InvalidCastException if the filter returns anything other than a List<IMatConcrete>.
        return (List<IMatConcrete>) new MaterialENConcreteFilter().Convert(storage.GetContainer<IMaterial>().GetElements().Values, typeof (System.Collections.IEnumerable), null, null);
      }
    }

    public IMaterial Material
    {
      get
      {
        return this.component.Material;
      }
      set
      {
        // A null value leaves the current material unchanged and raises no notification.
        if (value == null)
          return;
        this.component.Material = value;
        ((IPropertyDataChanged) this.component).NotifyPropertyChanged("Material");
      }
    }

    public IContainerStorage Storage
    {
      get
      {
        return this.storage;
      }
    }

    public bool EnableEditCss { get; set; }

    public bool EnableEditGeometryCss { get; set; }

    public CssComponentViewModel(ICssComponent comp, IConcreteMemberData data, IProjectDataConcrete project, IContainerStorage contStorage, IMprlItemToProjectControl mprlControler)
    {
      this.component = comp;
      this.memberData = data;
      this.projectData = project;
      this.storage = contStorage;
      this.MprlControler = mprlControler;
    }
  }
}
