/*
 * Base WPF window that hooks its native window procedure once the HWND exists, so that maximizing
 * fills the work area of the window's own monitor and leaves a one-pixel strip for an auto-hidden
 * taskbar. Initialize restores the saved size, position and state, and OnClosing writes them back.
 * Both use SettingsStorage keyed by the concrete type's full name. Closing is held back until
 * SourceInitialized sets closeAllowed. OnApplyTemplate fills or hides named parts of the template.
 */
using GALVENO.UI.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using SyneLin.Controls;
using SyneLin.Common;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using PrideZa.Diagnostics;
using Prism.Events;
using SyneLin.PlugIn.Framework;

namespace SyneLin.WsBase
{
  public class WsMainWindow: Window
  {
    /// <summary>
    /// MonitorFromWindow then returns the nearest monitor rather than none when the window is off
    /// every screen.
    /// </summary>
    private const int MONITOR_DEFAULTTONEAREST = 0x00000002;


    #region logger
    private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ws.base.gui.main", LoggerCreationOptions.CreateAsync);

    #endregion logger

    /// <summary>
    /// Codes for SHAppBarMessage; only ABM_GETTASKBARPOS and ABM_GETSTATE are sent in this class.
    /// </summary>
    public enum ABMsg
    {
      ABM_NEW = 0,
      ABM_REMOVE = 1,
      ABM_QUERYPOS = 2,
      ABM_SETPOS = 3,
      ABM_GETSTATE = 4,
      ABM_GETTASKBARPOS = 5,
      ABM_ACTIVATE = 6,
      ABM_GETAUTOHIDEBAR = 7,
      ABM_SETAUTOHIDEBAR = 8,
      ABM_WINDOWPOSCHANGED = 9,
      ABM_SETSTATE = 10
    }

    /// <summary>
    /// Values that GetEdge returns and that the switch in AdjustWorkingAreaForAutoHide compares
    /// against.
    /// </summary>
    public enum ABEdge
    {
      ABE_LEFT = 0,
      ABE_TOP = 1,
      ABE_RIGHT = 2,
      ABE_BOTTOM = 3
    }

    public WsMainWindow(): base ()
    {

    }
    /// <summary>
    /// Empty by default, so PART_AppName stays blank unless a derived window overrides this.
    /// </summary>
    protected virtual string AppName
    {
      get
      {
        return string.Empty;
      }
    }

    public override void OnApplyTemplate()
    {
      ideaLogger.LogTrace("OnApplyTemplate start", null);
      // A missing part gives null and is skipped; a part of another type makes the cast throw.
      TextBlock appName = (TextBlock)GetTemplateChild("PART_AppName");
      if (appName != null)
      {
        appName.Text = this.AppName;
      }
      TextBlock windowTitle = (TextBlock)GetTemplateChild("PART_WindowTitle");
      if (windowTitle != null)
      {
        // Following Title keeps this part in step with it, and Initialize binds Title to MainTitle
        // on the DataContext.
        Binding bindingWindowTitle = new Binding(TitleProperty.Name); // change content with title binding
        bindingWindowTitle.Source = this;
        windowTitle.SetBinding(TextBlock.TextProperty, bindingWindowTitle);
      }

      TextBlock remainingDays = (TextBlock)GetTemplateChild("PART_RemainingDays");
      if (remainingDays != null)
      {
        remainingDays.Visibility = Visibility.Collapsed;
      }
      base.OnApplyTemplate();
    }



    /// <summary>
    /// The program's name as the shell shows and reports it (SharedAppData.ApplicationName); a
    /// window may set its own.
    /// </summary>
    protected string ApplicationName
    {
      get { return SharedAppData.ApplicationName; }
      set { SharedAppData.ApplicationName = value; }
    }

    /// <summary>
    /// Sets the window going once its content exists (<see cref="Initialize"/>).
    /// </summary>
    protected void InitAppVisualizer()
    {
      Initialize();
    }

    /// <summary>
    /// The Binding has no Source, so MainTitle is read from the DataContext. On a first run no
    /// layout is stored, ReadData's null is skipped, and the window keeps its XAML size.
    /// </summary>
    protected void Initialize()
    {
      Binding bindingTitle = new Binding("MainTitle");
      BindingOperations.SetBinding(this, TitleProperty, bindingTitle);

      WsWindowLayout layout = SyneLin.Common.SettingsStorage.ReadData<WsWindowLayout>(this.GetType().FullName);
      if (layout != null)
      {
        layout.SetLayout(this);
      }
      MessageDialog.DefaultOwner = this;
    }

    protected override void OnClosed(EventArgs e)
    {
      ideaLogger.LogTrace("OnClose start", null);

      // Only MainPage and MainPage2 content saves its docking layout; any other content saves
      // none.
      if (Content is MainPage)
        (Content as MainPage).SaveLayoutDocking();
      else if (Content is MainPage2)
        (Content as MainPage2).SaveLayoutDocking();

      ideaLogger.LogTrace("OnClose end", null);
      base.OnClosed(e);
    }

    /// <summary>
    /// False until OnSourceInitialized runs, so a Close asked for before the native window exists
    /// is cancelled and asked for again later.
    /// </summary>
    private bool closeAllowed = false;
    protected override void OnClosing(CancelEventArgs e)
    {
      ideaLogger.LogTrace("OnClosing start", null);

      if (!closeAllowed)
      {
        // The cancelled close is re-posted at Background priority and repeats on each pass until
        // closeAllowed turns true.
        e.Cancel = true;
        this.Dispatcher.BeginInvoke(() => this.Close(), DispatcherPriority.Background);
      }
      else
      {
        base.OnClosing(e);
        // GetLayout gives null when a size or position is infinite; nothing is written then, so
        // the earlier saved layout stays.
        WsWindowLayout layout = WsWindowLayout.GetLayout(this);
        if (layout != null)
          SyneLin.Common.SettingsStorage.WriteData<SyneLin.WsBase.WsWindowLayout>(layout, this.GetType().FullName);
      }

      ideaLogger.LogTrace("OnClosing end", null);
    }


    protected override void OnInitialized(EventArgs e)
    {
      ideaLogger.LogTrace("OnInitialized start", null);

      // Attached before the native window is created, because SourceInitialized is raised once,
      // when the HWND first exists.
      SourceInitialized += OnSourceInitialized;
      base.OnInitialized(e);
      ideaLogger.LogTrace("OnInitialized end", null);
    }

    /// <summary>
    /// Acts only when the app's monitor holds the Shell_TrayWnd taskbar and that taskbar
    /// auto-hides. It then trims one pixel from the maximized size on the taskbar's edge. Example,
    /// taskbar on the left of a 1920-wide work area: ptMaxPosition.x goes from 0 to 1 and
    /// ptMaxSize.x from 1920 to 1919.
    /// </summary>
    private static NativeMethods.MINMAXINFO AdjustWorkingAreaForAutoHide(IntPtr monitorContainingApplication, NativeMethods.MINMAXINFO mmi)
    {
      IntPtr hwnd = NativeMethods.FindWindow("Shell_TrayWnd", null);
      IntPtr monitorWithTaskbarOnIt =
          NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

      if (!monitorContainingApplication.Equals(monitorWithTaskbarOnIt))
      {
        return mmi;
      }

      NativeMethods.APPBARDATA abd = new NativeMethods.APPBARDATA();
      abd.cbSize = Marshal.SizeOf(abd);
      abd.hWnd = hwnd;

      // Fills abd.rc with the taskbar rectangle, which GetEdge reads below.
      NativeMethods.SHAppBarMessage((int)ABMsg.ABM_GETTASKBARPOS, ref abd);

      // Only the ABS_AUTOHIDE bit (0x1) of the state counts as auto-hide.
      bool autohide = (System.Convert.ToInt64(NativeMethods.SHAppBarMessage((int)ABMsg.ABM_GETSTATE, ref abd)) & 0x1) != 0;

      if (!autohide)
      {
        return mmi;
      }

      switch (GetEdge(abd.rc))
      {
        case (int)ABEdge.ABE_LEFT:
          mmi.ptMaxPosition.x += 1;
          mmi.ptMaxTrackSize.x -= 1;
          mmi.ptMaxSize.x -= 1;
          break;
        case (int)ABEdge.ABE_RIGHT:
          mmi.ptMaxSize.x -= 1;
          mmi.ptMaxTrackSize.x -= 1;
          break;
        case (int)ABEdge.ABE_TOP:
          mmi.ptMaxPosition.y += 1;
          mmi.ptMaxTrackSize.y -= 1;
          mmi.ptMaxSize.y -= 1;
          break;
        case (int)ABEdge.ABE_BOTTOM:
          mmi.ptMaxSize.y -= 1;
          mmi.ptMaxTrackSize.y -= 1;
          break;
        default:
          return mmi;
      }

      return mmi;
    }

    /// <summary>
    /// Infers the edge from the rectangle's shape. Example: rc 0,1040,1920,1080 (left, top, right,
    /// bottom) has top 1040 &gt; left 0, so it is BOTTOM. A bar at left 1880, top 0 falls through
    /// to RIGHT.
    /// </summary>
    private static int GetEdge(NativeMethods.RECT rc)
    {
      int retval = -1;
      if (rc.top == rc.left && rc.bottom > rc.right)
      {
        retval = (int)ABEdge.ABE_LEFT;
      }
      else if (rc.top == rc.left && rc.bottom < rc.right)
      {
        retval = (int)ABEdge.ABE_TOP;
      }
      else if (rc.top > rc.left)
      {
        retval = (int)ABEdge.ABE_BOTTOM;
      }
      else
      {
        retval = (int)ABEdge.ABE_RIGHT;
      }
      return retval;
    }

    private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // For 0x0024 the min/max data is rewritten and marked handled. For 0x0084 an lParam that
      // overflows 32 bits marks the message handled, which skips further processing.
      switch (msg)
      {
        case 0x0024:
          WmGetMinMaxInfo(hwnd, lParam);
          handled = true;
          break;
        case 0x0084:
          try
          {
            lParam.ToInt32();
          }
          catch (System.OverflowException)
          {
            handled = true;
          }
          break;
      }

      // Zero for every message; handled decides whether WPF and the default procedure still see
      // it.
      return (IntPtr)0;
    }

    private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
    {
      // The struct is copied out of lParam, changed, and copied back at the end so the system
      // reads the new values.
      NativeMethods.MINMAXINFO mmi = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MINMAXINFO));

      // Adjust the maximized size and position to fit the work area of the correct monitor
      IntPtr monitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

      if (monitor != System.IntPtr.Zero)
      {
        NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
        NativeMethods.GetMonitorInfo(monitor, monitorInfo);
        NativeMethods.RECT rcWorkArea = monitorInfo.rcWork;
        NativeMethods.RECT rcMonitorArea = monitorInfo.rcMonitor;
        // Position is relative to the monitor origin, and size is the work area. Example: a
        // 1920x1080 monitor with a 40-pixel bottom taskbar gives position 0,0 and size 1920x1040.
        mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
        mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
        mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
        mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);


        mmi = AdjustWorkingAreaForAutoHide(monitor, mmi);

        // MinWidth and MinHeight, cast to int, can only raise the system's minimum track size,
        // never lower it.
        mmi.ptMinTrackSize.x = Math.Max((int)this.MinWidth, mmi.ptMinTrackSize.x);
        mmi.ptMinTrackSize.y = Math.Max((int)this.MinHeight, mmi.ptMinTrackSize.y);
      }

      Marshal.StructureToPtr(mmi, lParam, true);
    }

    private HwndSource _hwndSource;

    /// <summary>
    /// From here on closing is allowed, and the hook sees every message sent to this HWND.
    /// </summary>
    private void OnSourceInitialized(object sender, EventArgs e)
    {
      closeAllowed = true;
      _hwndSource = (HwndSource)PresentationSource.FromVisual(this);
      if (_hwndSource != null)
        _hwndSource.AddHook(new HwndSourceHook(WindowProc));
    }
  }


}
