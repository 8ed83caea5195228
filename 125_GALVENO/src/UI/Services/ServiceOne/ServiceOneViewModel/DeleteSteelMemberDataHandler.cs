namespace GALVENO.UI.Services.ServiceOne.ServiceOneViewModel
{
  using System;
  using System.Windows;

  using CI.DataModel;
  using GALVENO.HandlerBase;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Structure;
  using GALVENO.UI.Common;
  using GALVENO.UI.Services.ServiceOne.Properties;

  /// <summary>
  /// Delete steel member data handler.
  /// </summary>
  public class DeleteSteelMemberDataHandler : Handler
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
    /// Initializes a new instance of the <see cref="DeleteSteelMemberDataHandler" /> class.
    /// </summary>
    /// <param name="handlerController">The handler controller.</param>
    /// <param name="structuralModel">The structural model.</param>
    /// <param name="member">The member.</param>
    public DeleteSteelMemberDataHandler(IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel, IMember1D member)
      : base(handlerController)
    {
      this.structModel = structuralModel;
      this.member = member;
    }

    /// <summary>
    /// Executes this instance.
    /// </summary>
    public override void Execute()
    {
      if (!this.CheckInputParameters())
      {
        return;
      }

      // Answering No leaves the member and the container unchanged.
      if (MessageBox.Show(Resources.DeleteMemberData, Resources.Delete, MessageBoxButton.YesNo) == MessageBoxResult.No)
      {
        return;
      }

      // remove from the container of ISteelMemberData
      IContainer<ISteelMemberData> container = this.structModel.ContainerStorage.GetContainer<ISteelMemberData>();

      IMemberAttributes memberAttributes = this.member as IMemberAttributes;
      // CheckInputParameters has already ensured the member has attributes and steel data, so
      // memberAttributes and memberData are not null here.
      ISteelMemberData memberData = memberAttributes.GetAttribute<ISteelMemberData>();
      memberAttributes.RemoveAttribute(memberData);
      // The data is detached from the member before it is removed from the container, the same
      // order the copy handlers use.
      container.Remove(memberData.Id);
      container.Refresh(false);
      (this.member as ElementBase).NotifyPropertyChanged("Attribute");
    }

    /// <summary>
    /// Check input parameters
    /// </summary>
    /// <returns>Return true if input parameters are correct</returns>
    private bool CheckInputParameters()
    {
      // Each failed check returns false without a message, so the command just does nothing.
      if (this.member == null)
      {
        return false;
      }

      IMemberAttributes memberAttributes = this.member as IMemberAttributes;
      if (memberAttributes == null)
      {
        return false;
      }

      if (!(memberAttributes.HasAttribute<ISteelMemberData>()))
      {
        return false;
      }

      return true;
    }
  }
}
