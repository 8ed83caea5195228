/*
 * Wraps a ControlMessage window as a modal message box with a title, a design, a button set and an
 * optional combo box or text input. The constructor picks an owner and a startup position, and
 * Show opens the window modally. The window's OnResult event is turned into a MessageDialogArgs
 * for any OnResult subscribers before the window is closed. A static flag lets only one modal Show
 * run at a time. Each static helper builds a dialog, attaches the caller's callback to OnResult
 * and shows it, while Wait shows a dialog without blocking.
 */
using SyneLin.Controls.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace SyneLin.Controls
{
  ///<summary>
  ///Represents a modal dialog with styled message and standard buttons.
  ///</summary>
  public class MessageDialog
  {
    #region Attributes

    private ControlMessage myWindow;

    /// <summary>
    /// Raised once when the user answers; while it has subscribers, the window is hidden before
    /// they run.
    /// </summary>
    public event MessageDialogEventFuncs OnResult;

    /// <summary>
    /// Shared by all instances. A Show call made while another dialog is open through Show returns
    /// at once, without opening its window or raising OnResult.
    /// </summary>
    private static bool DialogDisplayed { get; set; }

    /// <summary>
    /// Selected item in the <see cref="ComboItemsSource"/>
    /// </summary>
    /// <value>
    /// The combo selected item.
    /// </value>
    public object ComboSelectedItem
    {
      get
      {
        return myWindow.ComboSelectedItem;
      }
      set
      {
        myWindow.ComboSelectedItem = value;
      }
    }

    public IEnumerable<object> ComboItemsSource
    {
      get
      {
        return myWindow.ComboItemsSource;
      }
      set
      {
        myWindow.ComboItemsSource = value;
      }
    }

    public string InputText
    {
      get
      {
        return myWindow.InputText;
      }
      set
      {
        myWindow.InputText = value;
      }
    }


    public MessageInputType InputType
    {
      get
      {
        return myWindow.InputType;
      }
      set
      {
        myWindow.InputType = value;
      }
    }


    /// <summary>
    /// The Dispatcher of the thread that owns the dialog window.
    /// </summary>
    public Dispatcher MyDispatcher { get { return myWindow.Dispatcher; } }

    #endregion

    ///<summary>
    ///Creates the instance of dialog window.
    ///</summary>
    ///<param name="title">The dialog title.</param>
    ///<param name="text">The message text.</param>
    ///<param name="design">The design style.</param>
    ///<param name="buttons">The buttons.</param>
    ///<param name="owner">The owner of the dialog window.</param>
    public MessageDialog(string title, string text, MessageDesign design = MessageDesign.Info, MessageButtons buttons = MessageButtons.OK, ContentControl owner = null)
    {
      this.myWindow = new ControlMessage(text, design, buttons);

      myWindow.Header = title;
      myWindow.Closed += OnMessageWndClosed;
      myWindow.OnResult += Control_OnResult;

      // Owners are tried in this order: the explicit owner, then DefaultOwner if it is an active
      // Window, then TryToFindOwnerWindow. A DefaultOwner that is not an active Window is not used
      // here.
      if (owner != null) this.myWindow.Owner = owner;
      else if(DefaultOwner != null)
      {
        if (DefaultOwner is Window && (DefaultOwner as Window).IsActive){
          this.myWindow.Owner = DefaultOwner;
        }
        else
        {
          this.myWindow.Owner = TryToFindOwnerWindow();
          myWindow.WindowStartupLocation = this.myWindow.Owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
          return;
        }
      }
      else this.myWindow.Owner = TryToFindOwnerWindow();
          // Runs after every branch except the early return above, which sets the same value
          // itself. The dialog is centred on its owner, or on the screen when no owner was found.
          myWindow.WindowStartupLocation = this.myWindow.Owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
    }

    private Window TryToFindOwnerWindow()
    {
      if (Application.Current != null)
      {
        // A visible window whose runtime type name equals this string takes priority over
        // MainWindow. If that window exists but is hidden, the loop stops and MainWindow is used.
        // Without an Application, null is returned.
        var spashWindowType = "SyneLin.ImportUI.ProgressSplashWindow";
        foreach (var window in Application.Current.Windows)
        {
          if (window is Window && window.GetType().ToString() == spashWindowType)
          {
            if (!(window as Window).IsVisible) break;
            return window as Window;
          }
        }

        return Application.Current.MainWindow;
      }
      return null;
    }

    ///<summary>
    ///Gets of sets the message text.
    ///</summary>
    public string Message
    {
      get
      {
        return myWindow.Message;
      }
      set
      {
        myWindow.Message = value;
      }
    }

    private void Control_OnResult(object sender, EventArgs e)
    {
      bool result = false;
      if (OnResult != null)
      {
        //the 'OnResult' eventhandler was set in an outer code
        //let's still hide this window (the outer dialog will be alowed to be showed later)
        MessageDialogArgs newArg = new MessageDialogArgs();
        newArg.ComboSelectedItem = myWindow.ComboSelectedItem;
        newArg.Result = myWindow.Result;
        // A null Result counts as false for DialogResult, while subscribers still get the original
        // nullable value in the args.
        result = myWindow.Result ?? false;
        newArg.InputType = myWindow.InputType;
        newArg.InputText = myWindow.InputText;


        myWindow.DialogResult = result;
        myWindow.Visibility = Visibility.Hidden;

        OnResult(myWindow, newArg);

      }
      else
      {
        // With no subscribers, DialogResult is always false, whichever button was pressed.
        myWindow.DialogResult = result;
      }

      // Closing raises Closed, and OnMessageWndClosed then detaches both handlers from the window.
      myWindow.Close();

    }

    ///<summary>
    ///The default owner for all modal windows
    ///</summary>
    public static ContentControl DefaultOwner { get; set; }

    ///<summary>
    ///Shows the dialog.
    ///</summary>
    public void Show()
    {
      if (MessageDialog.DialogDisplayed)
      {
        return;
      }
      // The flag is reset once ShowDialog returns or throws, so a later Show call can open
      // a dialog again.
      MessageDialog.DialogDisplayed = true;

      try
      {
        // An owner cleared after construction is filled in again from DefaultOwner or from the
        // same window search.
        if (myWindow.Owner == null)
          myWindow.Owner = (DefaultOwner ?? TryToFindOwnerWindow());
        myWindow.ShowDialog();
      }
      finally
      {
        MessageDialog.DialogDisplayed = false;
      }
    }

    public void Wait()
    {
      // Non-modal, so it returns at once and skips the DialogDisplayed check; the caller must call
      // Close to remove the window.
      myWindow.Show();
    }

    ///<summary>
    ///Close the dialog.
    ///</summary>
    public void Close()
    {
      myWindow.Close();
    }

    private void OnMessageWndClosed(object sender, WindowClosedEventArgs e)
    {
      myWindow.Closed -= OnMessageWndClosed;
      myWindow.OnResult -= Control_OnResult;
    }



    #region Controls

    /// <summary>
    /// Displays the error message in msgbox
    /// </summary>
    public static void Error(string message, Action callback = null)
    {
      MessageDialog md = new MessageDialog(Resources.err,message, MessageDesign.Error);

      // The callback runs on any answer, since the result in the args is ignored.
      if (callback != null)
      {
        md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
          { callback(); });
      }

      md.Show();
    }

    /// <summary>
    /// Displays the Warning message in Messagebox
    /// </summary>
    public static void Warning(string message, Action callback = null)
    {
      MessageDialog md = new MessageDialog(Resources.war,message, MessageDesign.Warning);

      if (callback != null)
      {
        md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
          { callback(); });
      }
      md.Show();
    }

    public static void Info(string message, Action callback = null)
    {
      MessageDialog md = new MessageDialog(Resources.info, message);

      if (callback != null)
      {
        md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
          { callback(); });
      }
      md.Show();
    }

    public static void Help(string message, Action callback = null)
    {
      MessageDialog md = new MessageDialog(Resources.help, message, MessageDesign.Help);

      if (callback != null)
      {
        md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
          { callback(); });
      }
      md.Show();
    }


    public static void Confirm(string message, Action callback = null)
    {
      // Uses the Help design and the default OK button, so it differs from Help only in its title
      // resource.
      MessageDialog md = new MessageDialog(Resources.conf, message, MessageDesign.Help);

      if (callback != null)
      {
        md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
          { callback(); });
      }
      md.Show();
    }

    public static MessageDialog Wait(string message)
    {
      // No buttons are shown, and the returned dialog stays open until the caller closes it.
      var md = new MessageDialog(Resources.wait, message, MessageDesign.Wait, MessageButtons.Nothing);
      md.Wait();
      return md;
    }


    public static void MessageTreadSafe(string caption, string txt, MessageDesign design = MessageDesign.Info)
    {
      ActionTreadSafe(() =>
      {
        var md = new MessageDialog(caption, txt, design);
        md.Show();
      });
    }

    public static void ActionTreadSafe(Action callback)
    {
      if (Application.Current != null)
      {
        // Invoke runs the callback on the UI thread and blocks the caller until the callback
        // finishes, which for MessageTreadSafe means until the dialog closes. Without an
        // Application, nothing runs.
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
        {
          callback();
        }));
      }
    }

    public static void YesNo(string title, string message, MessageDesign design, Action<bool?> callback)
    {
      MessageDialog md = new MessageDialog(title, message, design, MessageButtons.Yes_No);

      // The callback receives the nullable Result unchanged; with a null callback, the answer is
      // dropped.
      md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
      {
        if (callback != null)
          callback(arg.Result);
      });
      md.Show();
    }

    public static void OKCancel(string title, string message, MessageDesign design, Action<bool?> callback)
    {
      var md = new MessageDialog(title, message, design, MessageButtons.OK_Cancel);
      md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
      {
        if (callback != null)
          callback(arg.Result);
      });
      md.Show();
    }

    public static void YesNoCancel(string title, string message, MessageDesign design, Action<bool?> callback)
    {
      MessageDialog md = new MessageDialog(title, message, design, MessageButtons.Yes_No_Cancel);
      md.OnResult += new MessageDialogEventFuncs((object sender, MessageDialogArgs arg) =>
      {
        if (callback != null)
          callback(arg.Result);
      });
      md.Show();
    }


    #endregion

  }
}
