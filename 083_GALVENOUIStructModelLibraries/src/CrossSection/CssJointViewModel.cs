/*
 * Wraps one joint of a cross section as a grid row. Type and OwnWeight write straight to the joint
 * and raise PropertyChanged, which CssComponentsViewModel forwards under the name "Joints".
 * ChangeActualJoint passes the joint's Id to the cross section's selection event.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  public class CssJointViewModel : NotifyPropertyChangedImpl
  {
    private ICssJoint joint;

    private ICrossSection crossSection;

    public string Name
    {
      get
      {
        // The name is read-only here and is taken from the joint through IModelItem.
        return ((IModelItem) this.joint).Name;
      }
    }

    public CssJointType Type
    {
      get
      {
        return this.joint.Type;
      }
      set
      {
        this.joint.Type = value;
        this.RaisePropertyChanged("Type");
      }
    }

    public CssJointViewModel(ICrossSection crossSection, ICssJoint joint)
    {
      this.crossSection = crossSection;
      this.joint = joint;
    }

    public void ChangeActualJoint()
    {
      this.crossSection.ActualSelectedJointEvent(((IModelItem) this.joint).Id);
    }

    public bool OwnWeight
    {
      get
      {
        return this.joint.OwnWeight;
      }
      set
      {
        this.joint.OwnWeight = value;
        this.RaisePropertyChanged("OwnWeight");
      }
    }
  }
}
