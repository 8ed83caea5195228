using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SyneLin.Controls
{
  ///<summary>
  ///Enables shifting keyboard focus to next input control on ENTER key pressed
  ///use using(new EnterKeyMoveFocus(ctrl, new Type[] { typeof(MyControl) })){...}
  ///</summary>
  public class EnterKeyMoveFocus : IDisposable
  {
    #region Attributes

    /// <summary>
    /// Controls in grid order: row first, then column. Focus moves through them in this order.
    /// </summary>
    List<Control> myList;
    #endregion

    #region Constructors

    ///<summary>
    ///Default constructor
    ///</summary>
    public EnterKeyMoveFocus(Grid grid, Type[] types = null)
    {
      // With no types given, only TextBox children take part.
      if (types == null || types.Length == 0)
        types = new Type[] { typeof(TextBox) };

      myList = new List<Control>();
      // Only direct children of the grid are scanned; controls nested inside panels are not
      // included.
      foreach (var child in grid.Children)
      {
        var childCtrl = child as Control;
        if (childCtrl != null)
        {
          if (IsKnownType(childCtrl.GetType(), types))
          {
            myList.Add(childCtrl);
            childCtrl.KeyDown += co_KeyDown;
          }
        }
      }

      //sort by row and column
      myList.Sort((c1, c2) =>
      {
        var row1 = Grid.GetRow(c1);
        var row2 = Grid.GetRow(c2);
        if (row1 == row2)
        {
          var col1 = Grid.GetColumn(c1);
          var col2 = Grid.GetColumn(c2);
          return col1.CompareTo(col2);
        }
        return row1.CompareTo(row2);
      });
    }
    #endregion

    #region Functions

    private bool IsKnownType(Type type, Type[] types)
    {
      foreach (Type t in types)
      {
        // The check runs from the child's type to the listed type. A child passes if its own type
        // equals or derives from a listed type, so a TextBox subclass matches
        // typeof(TextBox).
        if (t.IsAssignableFrom(type))
          return true;
      }
      return false;
    }

    private void co_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Enter)
      {
        Control co = sender as Control;
        Control next = FindNextControl(co);
        if (next != null)
        {
          next.Focus();
        }
      }
    }

    private Control FindNextControl(Control co)
    {
      int pos = 0;
      for (; pos < myList.Count; pos++)
      {
        if (myList[pos] == co)
        {
          break;
        }
      }
      int next = pos + 1;
      // If no other control is visible and enabled, focus stays on the current control.
      Control res = co;
      //start from the next to end of list
      for (; true; next++)
      {
        if (next == myList.Count)
          next = 0;

        Control test = myList[next];

        if (test.Visibility == Visibility.Visible && test.IsEnabled)
        {
          res = test;
          break;
        }

        // Wraps to the start of the list and stops after one full cycle back to the current
        // control.
        if (next == pos)
          break;
      }

      return res;
    }
    #endregion

    #region IDisposable

    ///<summary>
    ///Detach event handlers
    ///</summary>
    public void Dispose()
    {
      if (myList != null)
      {
        foreach (var t in myList)
        {
          t.KeyDown -= co_KeyDown;
        }
      }
      // Handlers are attached in the constructor, so a missed Dispose keeps the controls
      // referencing this object.
      myList = null;
    }
    #endregion
  }
}
