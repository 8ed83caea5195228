namespace GALVENO.UI.Services.ServiceOne.ServiceOneViewModel
{
  using System;
  using System.Linq;
  using System.Windows;

  using CI.DataModel;
  using GALVENO.HandlerBase;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Structure;
  using GALVENO.UI.Common;
  using GALVENO.UI.Services.ServiceOne.Properties;
  using GALVENO.UI.StructModel;

  /// <summary>
  /// Handler for creeate steel member data.
  /// </summary>
  public class CreateSteelMemberDataHandler : Handler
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
    private ISteelMemberData model;

    /// <summary>
    /// Initializes a new instance of the <see cref="CreateSteelMemberDataHandler" /> class.
    /// </summary>
    /// <param name="handlerController">The handler controller.</param>
    /// <param name="structuralModel">The structural model.</param>
    /// <param name="member">The member.</param>
    public CreateSteelMemberDataHandler(IHandlerController handlerController, GALVENO.StructModel.StructuralModel structuralModel, IMember1D member)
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
      // Execution stops before the dialog when there is no member or the member already has steel
      // data, so a member holds at most one such item.
      if (!this.CheckInutParameters())
      {
        return;
      }

      // The draft is built without container storage, so cancelling the dialog leaves nothing in
      // the model.
      IStructureItemFactory factory = new GALVENO.StructModel.Structure.StructureItemFactory(null);
      this.model = factory.CreateSteelMemberData(this.member);

      // open dialog to edit the member data.
      Window dialog = new PropEditDialog(this.ContainerStorage, this.HandlerController.Container, new SteelMemberDataNewEditVM(this.model, this.member), false, null, this.HandlerController.MainViewWindow);
      dialog.Title = Resources.NewMemberDataTitle;

      var result = dialog.ShowDialog();
      // ShowDialog returns null or false on cancel, and both leave the draft unused.
      if (result.GetValueOrDefault() == true)
      {
        this.CreateSteelMemberData();
      }
    }

    /// <summary>
    /// Create new object of <see cref="SteelMemberData"/>.
    /// </summary>
    private void CreateSteelMemberData()
    {
      IStructureItemFactory factory = new GALVENO.StructModel.Structure.StructureItemFactory(this.structModel.ContainerStorage);

      // The data is registered in the container only after the dialog is confirmed, and then
      // attached to the member.
      factory.AddSteelMemberData(this.model);

      // attach the created data to the member
      IMemberAttributes memberAttributes = this.member as IMemberAttributes;
      if (memberAttributes != null)
      {
        memberAttributes.AddAttribute(this.model);
        member.Modify();
      }

      (this.member as ElementBase).NotifyPropertyChanged("Attribute");
      this.model.Modify();

      // The container is refreshed last so that views see the data already attached to the member.
      this.structModel.ContainerStorage.GetContainer<ISteelMemberData>().Refresh(false);
    }

    /// <summary>
    /// Check input parameters
    /// </summary>
    /// <returns>Returns false if some input parameter is not correct.</returns>
    private bool CheckInutParameters()
    {
      // check if the structModel and member are set
      if (this.member == null)
      {
        MessageBox.Show(Resources.NoMemberSelected);
        return false;
      }

      // is there any data, which is element of Steel Member Data
      IMemberAttributes memberAttributes = this.member as IMemberAttributes;
      if (memberAttributes != null && memberAttributes.GetAttributesOfType<ISteelMemberData>().Count() > 0)
      {
        MessageBox.Show(Resources.MemberDataExists);
        return false;
      }

      return true;
    }
  }
}
