/*
 * Shows one UIElement at a time from a caller-filled collection, cross-fading to the next every
 * five seconds or when the left or right button is clicked. The load handler picks a random
 * starting item and creates the timer. Timer ticks and clicks go through MoveSelectedItem, which
 * wraps the index, and then ChangeSelectedItem, which animates and restarts the timer.
 * currentIndex and dispatcherTimer are the shared state, and the timer is stopped when the control
 * is unloaded.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace PrideZa.Controls
{
    /// <summary>
    /// Interaction logic for SimpleCarousel.xaml
    /// </summary>
    public partial class SimpleCarousel : UserControl
    {
        /// <summary>
        /// Index into ItemsSource of the item being shown; it is set randomly on load and updated
        /// on each move.
        /// </summary>
        private int currentIndex;
        private DispatcherTimer dispatcherTimer;

        private Collection<UIElement> itemsSource = new Collection<UIElement>();

        public SimpleCarousel()
        {
            InitializeComponent();
            Unloaded += delegate
                {
                    if (dispatcherTimer != null)
                        dispatcherTimer.Stop();
                };
        }

        public static readonly DependencyProperty SelectedItemProperty
            = DependencyProperty.Register("SelectedItem", typeof(UIElement), typeof(SimpleCarousel));

        public Collection<UIElement> ItemsSource
        {
            get
            {
                return itemsSource;
            }
        }

        public UIElement SelectedItem
        {
            get
            {
                return (UIElement) GetValue(SelectedItemProperty);
            } set 
            {
                SetValue(SelectedItemProperty, value);
            }
        }

        private void Animate(UIElement oldElement, UIElement newElement)
        {
            // At 100 ns per tick, 2,000,000 ticks is 0.2 s and is used for the old item's
            // fade-out. 6,000,000 ticks is 0.6 s and is used for the new item's fade-in.
            TimeSpan fadeInTime = TimeSpan.FromTicks(2000 * 1000);
            TimeSpan fadeOutTime = TimeSpan.FromTicks(6000 * 1000);

            DoubleAnimation fadeInAnimation = new DoubleAnimation(1, fadeOutTime);

            if (oldElement != null)
            {
                DoubleAnimation fadeOutAnimation = new DoubleAnimation(0, fadeInTime);
                // SelectedItem switches only after the old item has faded fully out. The old item
                // stays on screen for the whole 0.2 s before the new one starts fading in from
                // zero opacity.
                fadeOutAnimation.Completed += delegate
                    {
                        newElement.Opacity = 0;
                        SelectedItem = newElement;
                        newElement.BeginAnimation(UIElement.OpacityProperty, fadeInAnimation);
                    };
                oldElement.BeginAnimation(UIElement.OpacityProperty, fadeOutAnimation);

            }
            else
            {
                newElement.Opacity = 0;
                newElement.BeginAnimation(UIElement.OpacityProperty, fadeInAnimation);
            }
        }

        private void ChangeSelectedItem(int index)
        {
            if (dispatcherTimer == null || ItemsSource.Count == 0)
                return;

            // Stopping and restarting the timer around the change resets the five-second
            // countdown, so a click is not followed almost at once by an automatic move.
            dispatcherTimer.Stop();

            UIElement oldElement = 
                (currentIndex < 0 || currentIndex >= ItemsSource.Count) 
                ? null 
                : ItemsSource[currentIndex];
            UIElement newElement = ItemsSource[index];

            currentIndex = index;

            Animate(oldElement, newElement);

            dispatcherTimer.Start();
        }

        private void Initialize()
        {
            var itemsSource = ItemsSource;

            if (dispatcherTimer != null)
                dispatcherTimer.Stop();

            if (itemsSource != null && itemsSource.Count > 0)
            {

                currentIndex = new Random().Next(itemsSource.Count);
                SelectedItem = itemsSource[currentIndex];

                dispatcherTimer = new DispatcherTimer();
                dispatcherTimer.Tick += new EventHandler(OnTimerTick);
                dispatcherTimer.Interval = new TimeSpan(0, 0, 5);
                dispatcherTimer.Start();
            }
            else
                SelectedItem = null;
        }

        private void MoveSelectedItem(int direction)
        {
            // Out-of-range results wrap around: with four items, moving right from index 3 gives 0
            // and moving left from 0 gives 3.
            int index = currentIndex + direction;

            if (index < 0)
                index = ItemsSource.Count - 1;
            else if (index >= ItemsSource.Count)
                index = 0;

            ChangeSelectedItem(index);
        }

        private void OnLeftButtonClick(object sender, RoutedEventArgs e)
        {
            this.MoveSelectedItem(-1);
        }

        private void OnRightButtonClick(object sender, RoutedEventArgs e)
        {
            this.MoveSelectedItem(1);
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            this.MoveSelectedItem(1);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.Initialize();
        }

    }
}
