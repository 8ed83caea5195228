namespace GALVENO.UI.Services.ServiceOne.ServiceOneViewModel
{
  using System;
  using System.Windows;

  using CI.DataModel;
  using CI.Geometry3D;
  using GALVENO.HandlerBase;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Structure;
  using GALVENO.UI.Services.ServiceOne.Properties;

  /// <summary>
  /// Copy the selected steel member data to the whole structure.
  /// </summary>
  public class CopySteelMemberDataToStructureHandler : Handler
  {
    /// <summary>
    /// Member
    /// </summary>
    private IMember1D member;
    /// <summary>
    /// Structural Model
    /// </summary>
    private GALVENO.StructModel.StructuralModel structModel;
    /// <summary>
    /// Member attributes
    /// </summary>
    private ISteelMemberData existingData;

    /// <summary>
    /// Initializes a new instance of the <see cref="CopySteelMemberDataToStructureHandler" /> class.
    /// </summary>
    /// <param name="handlerController">The handler controller.</param>
    /// <param name="structuralModel">Structural model</param>
    /// <param name="member">The member.</param>
    /// <param name="memberData">The member data.</param>
    public CopySteelMemberDataToStructureHandler(IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel, IMember1D member, ISteelMemberData memberData)
      : base(handlerController)
    {
      this.structModel = structuralModel;
      this.member = member;
      this.existingData = memberData;
    }

    /// <summary>
    /// Executes this instance.
    /// </summary>
    public override void Execute()
    {
      // show a message box
      if (MessageBox.Show(Resources.CopyMemberDataToStructure, Resources.CopyToStructureTitle, MessageBoxButton.YesNo) == MessageBoxResult.No)
      {
        return;
      }

      // This factory has the container storage, so the same factory is reused for every member.
      StructureItemFactory factory = new StructureItemFactory(this.structModel.ContainerStorage);

      // copy the member data to all group member 1D
      foreach (var item in this.structModel.ContainerStorage.GetContainer<IMember1D>().GetElements().Values)
      {
        // Null entries and the source member itself are skipped, so the source keeps its own data.
        if (item != null && item.Id != this.member.Id)
        {
          IMember1D childItem = item;

          // remove existing attribute steel member data
          IContainer<ISteelMemberData> container = this.structModel.ContainerStorage.GetContainer<ISteelMemberData>();

          // add new attribute steel member data
          IMemberAttributes itemMemberAttributes = childItem as IMemberAttributes;
          if (itemMemberAttributes != null)
          {
            // The attributes are copied into a list before removal so that the live attribute
            // collection is not changed while it is enumerated.
            System.Collections.Generic.List<ISteelMemberData> attributes = new System.Collections.Generic.List<ISteelMemberData>();
            System.Collections.Generic.IEnumerable<ISteelMemberData> attrsEnumerator = itemMemberAttributes.GetAttributesOfType<ISteelMemberData>();
            if (attrsEnumerator != null)
            {
              foreach (ISteelMemberData attr in attrsEnumerator)
              {
                attributes.Add(attr);
              }
            }

            foreach (ISteelMemberData attr in attributes)
            {
              itemMemberAttributes.RemoveAttribute(attr);
              container.Remove(attr.Id);
            }

            if (attributes.Count > 0)
            {
              container.Refresh(false);
            }
          }


          IPointOnLine newStartPoint = new PointOnLine();
          newStartPoint.PolyLine = childItem.Geometry;
          ISteelMemberData newMemberData = factory.CreateSteelMemberData(childItem);
          newMemberData.CheckFieldBegin.IsRelative = true;
          newMemberData.CheckFieldBegin.IsFromStart = true;
          // Both ends are copied as relative positions from the start, so each target keeps the
          // same fractions of its own length.
          newMemberData.CheckFieldBegin.Position = this.existingData.CheckFieldBegin.RelativePositionFromStart;
          newMemberData.CheckFieldEnd.IsRelative = true;
          newMemberData.CheckFieldEnd.IsFromStart = true;
          newMemberData.CheckFieldEnd.Position = this.existingData.CheckFieldEnd.RelativePositionFromStart;
          if (itemMemberAttributes != null)
          {
            itemMemberAttributes.AddAttribute(newMemberData);
            childItem.Modify();
          }

          (childItem as ElementBase).NotifyPropertyChanged("Attribute");
        }
      }
    }
  }
}
