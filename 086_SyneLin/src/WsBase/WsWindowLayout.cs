/*
 * Data-contract record of a window's size, position and state, stored on close and applied at
 * start-up. GetLayout takes the restore bounds of a maximized window, so the stored size is the
 * normal one. SetLayout applies each value only when it is finite and lies within the virtual
 * screen.
 */
using System;
using System.Windows;

namespace SyneLin.WsBase
{
  [System.Runtime.Serialization.DataContract]
  public class WsWindowLayout
  {
    [System.Runtime.Serialization.DataMember]
    public double Height
    {
      get;
      set;
    }
    [System.Runtime.Serialization.DataMember]
    public double Width
    {
      get;
      set;
    }
    [System.Runtime.Serialization.DataMember]
    public double Left
    {
      get;
      set;
    }

    [System.Runtime.Serialization.DataMember]
    public double Top
    {
      get;
      set;
    }
    [System.Runtime.Serialization.DataMember]
    public WindowState State
    {
      get;
      set;
    }

    public void SetLayout(Window win)
    {
      // Example on a 1080-high virtual screen: Top 500 with Height 700 gives 1200, which is not
      // below 1080, so the XAML height stays; Top 500 itself is applied.
      if (!Double.IsInfinity(this.Height) && ((this.Height + this.Top) < SystemParameters.VirtualScreenHeight))
        win.Height = this.Height;
      if (!Double.IsInfinity(this.Width) && ((this.Width + this.Left) < SystemParameters.VirtualScreenWidth))
        win.Width = this.Width;
      if (!Double.IsInfinity(this.Left) && (this.Left < SystemParameters.VirtualScreenWidth))
        win.Left = this.Left;
      if (!Double.IsInfinity(this.Top) && (this.Top < SystemParameters.VirtualScreenHeight))
        win.Top = this.Top;
      // State is applied unchecked; GetLayout stores only Maximized or Normal.
      win.WindowState = this.State;
    }
    public static WsWindowLayout GetLayout(Window win)
    {
      double height, width, left, top;
      WindowState state;

      // With empty RestoreBounds a maximized window takes the other branch, storing its current
      // size as Normal.
      if (win.WindowState == WindowState.Maximized && !win.RestoreBounds.IsEmpty)
      {
        height = win.RestoreBounds.Height;
        width = win.RestoreBounds.Width;
        left = win.RestoreBounds.Left;
        top = win.RestoreBounds.Top;
        state = WindowState.Maximized;
      }
      else
      {
        // Null tells OnClosing to write nothing.
        if (Double.IsInfinity(win.Height) || Double.IsInfinity(win.Width) ||
            Double.IsInfinity(win.Left) || Double.IsInfinity(win.Top))
        {
          return null;
        }
        height = win.Height;
        width = win.Width;
        left = win.Left;
        top = win.Top;
        state = WindowState.Normal;
      }

      WsWindowLayout layout = new WsWindowLayout() { Height = height, Width = width, Left = left, Top = top, State = state };

      return layout;
    }
  }
}
