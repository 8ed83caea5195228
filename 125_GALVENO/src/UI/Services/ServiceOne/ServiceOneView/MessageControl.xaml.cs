/*
 * Exposes the text of the control's msgBlock text block as the Message property of
 * IMessageControl.
 */
using GALVENO.ServicePresentationManager;
using System.Windows.Controls;

namespace GALVENO.UI.Services.ServiceOne.ServiceOneView
{
  public partial class MessageControl : UserControl, IMessageControl
  {
    public MessageControl()
    {
      InitializeComponent();
    }

    public string Message { get => msgBlock.Text; set => msgBlock.Text = value; }
  }
}
