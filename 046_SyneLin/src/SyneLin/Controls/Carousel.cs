/*
 * Shows one item of a Selector at a time and switches between items with a fade. Moves come from
 * the Left and Right keys, from the PreviousCommand and NextCommand delegate commands created in
 * the constructor, or from a write to InternalSelectedIndex. Each move works out a target index,
 * and ChangeSelectedItem passes the current and target items to Animate. The selection itself
 * changes only when the 200 ms fade-out completes. OnSelectionChanged then copies SelectedIndex
 * into InternalSelectedIndex and refreshes the enabled state of both commands.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;

namespace SyneLin.Controls
{
  public class Carousel : System.Windows.Controls.Primitives.Selector
  {
    #region Dependency Properties and interface

    /// <summary>
    /// Mirrors Items so a template can bind to the collection; OnItemsChanged sets it again
    /// whenever the collection changes.
    /// </summary>
    public static readonly DependencyProperty
InternalItemsProperty = DependencyProperty.Register(
"InternalItems", typeof(ItemCollection), typeof(Carousel));

    public ItemCollection InternalItems
    {
      get { return (ItemCollection)GetValue(InternalItemsProperty); }
      set { SetValue(InternalItemsProperty, value); }
    }


    /// <summary>
    /// A template or binding can write this index to request a move. Its callback animates only
    /// when the new value lies within 0 to Items.Count - 1, so out-of-range writes are ignored.
    /// </summary>
    public static readonly DependencyProperty
InternalSelectedIndexProperty = DependencyProperty.Register(
"InternalSelectedIndex", typeof(int), typeof(Carousel),
new PropertyMetadata(0, OnMySelectedIndexChanged));
    public int InternalSelectedIndex
    {
      get { return (int)GetValue(InternalSelectedIndexProperty); }
      set { SetValue(InternalSelectedIndexProperty, value); }
    }

    public static readonly DependencyProperty
NextCommandProperty = DependencyProperty.Register(
"NextCommand", typeof(ICommand), typeof(Carousel));
    public ICommand NextCommand
    {
      get { return (ICommand)GetValue(NextCommandProperty); }
      set { SetValue(NextCommandProperty, value); }
    }

    /// <summary>
    /// When true, Next past the last item wraps to index 0 and Previous before the first wraps to
    /// the last, and both commands stay enabled.
    /// </summary>
    public static readonly DependencyProperty
AllowLoopProperty = DependencyProperty.Register(
"AllowLoop", typeof(bool), typeof(Carousel),
new PropertyMetadata(false));
    public bool AllowLoop
    {
      get { return (bool)GetValue(AllowLoopProperty); }
      set { SetValue(AllowLoopProperty, value); }
    }

    public static readonly DependencyProperty
PreviousCommandProperty = DependencyProperty.Register(
"PreviousCommand", typeof(ICommand), typeof(Carousel));
    public ICommand PreviousCommand
    {
      get { return (ICommand)GetValue(PreviousCommandProperty); }
      set { SetValue(PreviousCommandProperty, value); }
    }
    #endregion

    static Carousel()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(Carousel),
          new FrameworkPropertyMetadata(typeof(Carousel)));
    }
    /// <summary>
    /// Both commands are stored as DelegateCommand so OnSelectionChanged can raise
    /// CanExecuteChanged on them after each move.
    /// </summary>
    public Carousel()
    {
      SetValue(PreviousCommandProperty, new DelegateCommand(OnPrevious, CanPrevious));

      SetValue(NextCommandProperty, new DelegateCommand(OnNext, CanNext));
    }

    #region Overrides
    protected override void OnItemsChanged(
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      if (Items != null)
      {
        InternalItems = Items;
      }
      base.OnItemsChanged(e);
    }
    /// <summary>
    /// Runs after a fade-out assigns SelectedItem. Without the CanExecuteChanged calls, buttons
    /// bound to the commands would keep the enabled state they had before the move.
    /// </summary>
    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
      InternalSelectedIndex = SelectedIndex;
      base.OnSelectionChanged(e);
      var previousCommand = PreviousCommand as DelegateCommand;
      if (previousCommand != null)
        previousCommand.RaiseCanExecuteChanged();
      var nextCommand = NextCommand as DelegateCommand;
      if (nextCommand != null)
        nextCommand.RaiseCanExecuteChanged();
    }
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      if (e.Key == Key.Left)
      {
        OnPrevious();
        e.Handled = true;
      }
      else if (e.Key == Key.Right)
      {
        OnNext();
        e.Handled = true;
      }
    }
    #endregion

    static void OnMySelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var o = d as Carousel;
      var index = (int)e.NewValue;
      if (index >= 0 && index < o.Items.Count)
        o.ChangeSelectedItem(index);
    }

    /// <summary>
    /// Items are expected to be UIElements, since their Opacity is animated directly. The new
    /// element is reset to opacity 0 so its 600 ms fade-in starts from fully transparent.
    /// </summary>
    void Animate(UIElement oldElement, UIElement newElement)
    {
      var fadeOutDuration = new Duration(new TimeSpan(0, 0, 0, 0, 200));

      var fadeInDuration = new Duration(new TimeSpan(0, 0, 0, 0, 600));
      var fadeInAnimation = new DoubleAnimation(1, fadeInDuration);

      if (oldElement != null)
      {
        //Remove the old element. Animate it out with a fade.
        var fadeOutAnimation = new DoubleAnimation(0,
            fadeOutDuration);
        // SelectedItem is assigned only here, after the fade-out, so the selection change and the
        // fade-in both follow the old item's disappearance.
        fadeOutAnimation.Completed += (o, e) =>
        {
          newElement.Opacity = 0;
          SelectedItem = newElement;
          newElement.BeginAnimation(
              OpacityProperty, fadeInAnimation);
        };
        oldElement.BeginAnimation(OpacityProperty, fadeOutAnimation);
      }
      else
      {
        newElement.Opacity = 0;
        newElement.BeginAnimation(OpacityProperty, fadeInAnimation);
      }
    }

    private bool CanNext()
    {
      if (AllowLoop)
        return true;

      // Without looping, Next is allowed until the last index; with 3 items it is enabled only at
      // indices 0 and 1.
      return SelectedIndex < Items.Count - 1;
    }

    private bool CanPrevious()
    {
      if (AllowLoop)
        return true;

      return SelectedIndex != 0;
    }

    void ChangeSelectedItem(int index)
    {

      var oldIndex = SelectedIndex;
      // The old item is looked up only when SelectedIndex is in range, so with no selection (-1)
      // the new item fades in without a fade-out.
      UIElement oldItem = (oldIndex >= 0 && oldIndex < Items.Count) ? Items[oldIndex] as UIElement : null;

      var newElement = Items[index] as UIElement;

      Animate(oldItem, newElement);

    }

    private void OnNext()
    {

      // Example with 3 items at index 2: the target 3 is out of range, so it becomes 0 when
      // AllowLoop is on, and otherwise the method returns without moving.
      var index = SelectedIndex + 1;
      if (index >= Items.Count)
      {
        if (AllowLoop && Items.Count > 0)
          index = 0;
        else
          return;
      }

      ChangeSelectedItem(index);

    }

    private void OnPrevious()
    {

      // Example at index 0: the target -1 becomes Items.Count - 1, which is 2 for 3 items, when
      // AllowLoop is on; an empty carousel never moves.
      var index = SelectedIndex - 1;
      if (index < 0)
      {
        if (AllowLoop && Items.Count > 0)
          index = Items.Count - 1;
        else
          return;
      }


      ChangeSelectedItem(index);


    }

  }

}
