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
  /// Apply the steel member data to the whole group.
  /// </summary>
  public class ApplyOnGroupSteelMemberDataHandler : Handler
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
    /// Initializes a new instance of the <see cref="ApplyOnGroupSteelMemberDataHandler" /> class.
    /// </summary>
    /// <param name="handlerController">The handler controller.</param>
    /// <param name="structuralModel">Structural model</param>
    /// <param name="member">The member.</param>
    /// <param name="memberData">The member data.</param>
    public ApplyOnGroupSteelMemberDataHandler(IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel, IMember1D member, ISteelMemberData memberData)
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
      // get the group the selected member belongs to
      ICheckMember group = null;
      // A member not in any design group leaves group null and ends with an error message, before
      // the user is asked anything.
      CI.Common.CheckMember.IDesignMember designMember = StructuralModelTools.MemberDesignGroupTools.GetDesignMember(this.structModel, this.member);
      if (designMember != null)
      {
        group = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(this.structModel, designMember);
      }

      if (null == group)
      {
        MessageBox.Show(Resources.ErrNotAssignedMember, Resources.CopyToGroupMsgTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        return;
      }

      // show a message box
      if (MessageBox.Show(Resources.CopyMemberDataToGroup, Resources.CopyToGroupMsgTitle, MessageBoxButton.YesNo) == MessageBoxResult.No)
      {
        return;
      }

      // copy the member data to all group member 1D
      foreach (IModelItem item in (group as IDesignGroup).GroupMembers)
      {
        // A group item may be a design member that holds several 1D members, or a single 1D member
        // itself; both kinds are handled.
        if (item is CI.Common.CheckMember.IDesignMember)
        {
          foreach (IModelItem mem in (item as CI.Common.CheckMember.IDesignMember).Members)
          {
            if (mem is IMember1D)
            {
              this.Apply((mem as IMember1D));
            }
          }
        }

        if (item is IMember1D)
        {
          this.Apply((item as IMember1D));
        }
      }
    }

    /// <summary>
    /// Copy existing data to the member item.
    /// </summary>
    /// <param name="item">Member</param>
    private void Apply(IMember1D item)
    {
      // The source member already holds the data being copied, so it is skipped rather than having
      // its own data replaced.
      if (item.Id == this.member.Id)
      {
        return;
      }

      IMember1D childItem = item;

      // remove existing attribute steel member data
      IContainer<ISteelMemberData> container = this.structModel.ContainerStorage.GetContainer<ISteelMemberData>();

      // add new attribute steel member data
      IMemberAttributes itemMemberAttributes = childItem as IMemberAttributes;
      if (itemMemberAttributes != null)
      {
        // The attributes are copied into a list first, because removing them while enumerating the
        // live attribute collection could invalidate the enumerator.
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

        // The container is refreshed only when something was removed, so members with no steel
        // data cause no refresh.
        if(attributes.Count > 0)
        {
          container.Refresh(false);
        }
      }


      IPointOnLine newStartPoint = new PointOnLine();
      newStartPoint.PolyLine = childItem.Geometry;
      // This factory is built with the model's container storage, so the new data is attached to the member
      // and added to the steel member data container.
      StructureItemFactory factory = new StructureItemFactory(this.structModel.ContainerStorage);
      ISteelMemberData newMemberData = factory.CreateSteelMemberData(childItem);
      newMemberData.CheckFieldBegin.IsRelative = true;
      newMemberData.CheckFieldBegin.IsFromStart = true;
      // Positions are copied as relative values from the start, so a check field at 0.2 and 0.8 of
      // a 5 m source lands at 0.2 and 0.8 of a 10 m target, not at 1 m and 4 m.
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
