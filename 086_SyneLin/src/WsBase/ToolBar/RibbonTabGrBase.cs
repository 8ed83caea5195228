/*
 * A Fluent ribbon group that code fills with buttons at run time. Each button's Command is bound
 * by name to a property on the data context, and its CommandParameter tells the actions apart. The
 * group's visibility can be bound to a flags property through a converter.
 */
using System;
using SyneLin.WsBaseCore;
using System.Windows.Data;
using GALVENO.UI.Common.Converters;

namespace SyneLin.WsBase.ToolBar
{
  public class RibbonTabGrBase : Fluent.RibbonGroupBox
  {
      public RibbonTabGrBase()
      {
      }

      public void SetTitle(string title)
      {
          this.Header = title;
      }

      /// <summary>
      /// Read when each button is created, so a subclass must change it before adding children;
      /// buttons already created keep the old binding path.
      /// </summary>
      protected string myCommandName = "ProjectCommand";

      /// <summary>
      /// Builds a pack-relative resource path into this assembly's Images folder.
      /// </summary>
      public string ImagePath(string img)
      {
          return "/SyneLin.WsBase;component/Images/" + img;
      }

      public void AddChildrenCommand(string controlId, string cpar, string text, string tooltip, string small, string large)
      {
          Items.Add(CreateButton(controlId, cpar, text, tooltip, small, large));
      }

      public void SetVisibilityFlag(string flag, string param)
      {
          // Visibility follows the data-context property named by flag, and the converter decides
          // the result using param.
          Binding myBinding = new Binding(flag);
          myBinding.Converter = new EnumFlagToVisibilityConverter();
          myBinding.ConverterParameter = param;
          BindingOperations.SetBinding(this, Fluent.Ribbon.VisibilityProperty, myBinding);
      }

      public Fluent.Button CreateButton(string controlId, string cpar, string text, string tooltip, string smallImage, string largeImage)
      {
          Fluent.Button button = new Fluent.Button();
          button.Header = text;
          // The id must be a valid identifier, because WPF throws when an invalid Name is set.
          button.Name = controlId;
          button.Uid = controlId;

          if (!String.IsNullOrEmpty(largeImage))
          {
              // Image paths are relative URIs, for example ImagePath("open.png") gives
              // "/SyneLin.WsBase;component/Images/open.png".
              button.LargeIcon = new System.Windows.Media.Imaging.BitmapImage(new Uri(largeImage, UriKind.Relative));
          }
          else
          {
              // Without a large icon, the button stays middle-sized or small at every group size.
              button.SizeDefinition = "Middle, Middle, Small";
          }
          if (!String.IsNullOrEmpty(smallImage))
          {
              button.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(smallImage, UriKind.Relative));
          }
          button.CommandParameter = cpar;

          // All buttons bind to one command, which receives cpar to decide what to do.
          BindingOperations.SetBinding(button, Fluent.Button.CommandProperty, new Binding(myCommandName));

          if (!String.IsNullOrEmpty(tooltip))
          {
              button.ToolTip = tooltip;
          }
          return button;
      }

  }
}
