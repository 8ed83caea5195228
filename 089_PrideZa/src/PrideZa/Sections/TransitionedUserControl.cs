/*
 * Base user control that starts with a fresh TranslateTransform as its render transform, and
 * carries TranslateType as a plain string property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;


namespace PrideZa.Sections
{
  public class TransitionedUserControl : UserControl
  {
    public TransitionedUserControl()
    {
        this.RenderTransform = new TranslateTransform();      
    }

    public string TranslateType { get; set; }
  }
}
