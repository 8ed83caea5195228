using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SyneLin.Controls;

namespace GALVENO.UI
{
	/// <summary>
	/// Drives a service's navigator: a panel of expanders, each holding the expander buttons of its
	/// pages. It keeps one expander and one button in it active (the button checked, the others
	/// not), opens the active expander (closing the others when <see cref="AutoColapsExpanders"/>
	/// is set) and steps through the buttons, raising a button's click where a page is to be shown.
	/// Expanders and buttons (expander buttons, or toggle buttons as in 030's navigator) are counted in
	/// the order the panel holds them.
	/// </summary>
	public class AutoExpandController
	{
		private readonly List<Expander> expanders;
		private int activeExpanderIndex = -1;
		private int activeButtonIndex = -1;
		private bool updating;

		/// <summary>
		/// Takes the navigator panel's children; the expanders among them are the navigator's groups.
		/// </summary>
		public AutoExpandController(UIElementCollection children)
		{
			expanders = children.OfType<Expander>().ToList();
			AutoSelectTheFirstButton = true;
		}

		/// <summary>
		/// Takes the navigator panel itself (030's material library navigator): its children as above.
		/// </summary>
		public AutoExpandController(Panel panel)
			: this(panel.Children)
		{
		}

		/// <summary>
		/// The index of the active expander (030's navigator's name for <see cref="ActiveExpanderIndex"/>).
		/// </summary>
		public int ExpanderIdx => activeExpanderIndex;

		/// <summary>
		/// Opens the expander at the index and makes it the active one.
		/// </summary>
		public void Expand(int index)
		{
			ActiveExpanderIndex = index;
		}

		/// <summary>
		/// The expander was opened by the user: it becomes the active one (others close when
		/// <see cref="AutoColapsExpanders"/> is set). An element that is none of the panel's expanders changes nothing.
		/// </summary>
		public void Expand(FrameworkElement expander)
		{
			if (updating)
			{
				return;
			}

			int index = expanders.FindIndex(e => ReferenceEquals(e, expander));
			if (index >= 0)
			{
				ActiveExpanderIndex = index;
			}
		}

		/// <summary>
		/// Makes the button at the index of the active expander active (checked, the others not).
		/// </summary>
		public void SetActive(int index)
		{
			ActiveButtonIndex = index;
		}

		/// <summary>
		/// Makes the button and its expander the active ones; a button that is in none of the expanders changes nothing.
		/// </summary>
		public void SetActive(ButtonBase button)
		{
			for (int i = 0; i < expanders.Count; i++)
			{
				int index = GetButtons(i).IndexOf(button);
				if (index >= 0)
				{
					ActiveExpanderIndex = i;
					ActiveButtonIndex = index;
					return;
				}
			}
		}

		/// <summary>
		/// Gives the expander at the index the keyboard focus (the navigator's highlighted group).
		/// </summary>
		public void SetHot(int index)
		{
			if (index >= 0 && index < expanders.Count)
			{
				expanders[index].Focus();
			}
		}

		/// <summary>
		/// Lays the panel out again for the expander at the index, once the navigator is shown: that
		/// expander open and, when <see cref="AutoColapsExpanders"/> is set, the others closed.
		/// </summary>
		public void Adjust(int index)
		{
			ActiveExpanderIndex = index;
		}

		/// <summary>
		/// Disables the button, so that its page can't be chosen.
		/// </summary>
		public void Disable(ButtonBase button)
		{
			if (button != null)
			{
				button.IsEnabled = false;
			}
		}

		/// <summary>
		/// When set, opening an expander closes the others.
		/// </summary>
		public bool AutoColapsExpanders { get; set; }

		/// <summary>
		/// When set, an expander that the user opens makes its first button active and shows its page.
		/// </summary>
		public bool AutoSelectTheFirstButton { get; set; }

		/// <summary>
		/// The index of the active expander; setting it opens that expander.
		/// </summary>
		public int ActiveExpanderIndex
		{
			get => activeExpanderIndex;
			set
			{
				if (value < 0 || value >= expanders.Count)
				{
					return;
				}

				activeExpanderIndex = value;
				RunUpdating(() =>
				{
					for (int i = 0; i < expanders.Count; i++)
					{
						if (i == value)
						{
							expanders[i].IsExpanded = true;
						}
						else if (AutoColapsExpanders)
						{
							expanders[i].IsExpanded = false;
						}
					}
				});
			}
		}

		/// <summary>
		/// The index of the active button within the active expander; setting it checks that button
		/// and unchecks every other.
		/// </summary>
		public int ActiveButtonIndex
		{
			get => activeButtonIndex;
			set
			{
				IList<ButtonBase> buttons = GetButtons(activeExpanderIndex);
				if (value < 0 || value >= buttons.Count)
				{
					return;
				}

				activeButtonIndex = value;
				ButtonBase active = buttons[value];
				foreach (ButtonBase button in expanders.SelectMany((e, i) => GetButtons(i)))
				{
					if (button is IExpanderButton expanderButton)
					{
						expanderButton.IsChecked = ReferenceEquals(button, active);
					}
					else if (button is ToggleButton toggle)
					{
						toggle.IsChecked = ReferenceEquals(button, active);
					}
				}
			}
		}

		/// <summary>
		/// Makes the button at the index of the active expander active and raises its click.
		/// </summary>
		public void SetActiveButtonWithOnClickEvent(int index)
		{
			ActiveButtonIndex = index;
			if (activeButtonIndex == index)
			{
				Click(GetButtons(activeExpanderIndex)[index]);
			}
		}

		/// <summary>
		/// The expander of the name was opened: it becomes the active one.
		/// </summary>
		public void SetActiveExpander(string name)
		{
			if (updating)
			{
				return;
			}

			int index = expanders.FindIndex(e => e.Name == name);
			if (index < 0)
			{
				return;
			}

			bool changed = index != activeExpanderIndex;
			ActiveExpanderIndex = index;
			if (changed && AutoSelectTheFirstButton)
			{
				SetActiveButtonWithOnClickEvent(0);
			}
		}

		/// <summary>
		/// The button of the name was clicked: it and its expander become the active ones.
		/// </summary>
		public void SetActiveButton(string name)
		{
			for (int i = 0; i < expanders.Count; i++)
			{
				int index = GetButtons(i).ToList().FindIndex(b => b.Name == name);
				if (index >= 0)
				{
					ActiveExpanderIndex = i;
					ActiveButtonIndex = index;
					return;
				}
			}
		}

		/// <summary>
		/// Shows the page of the button after the active one, going on into the next expander that has
		/// buttons; on the last button it stays.
		/// </summary>
		public void SetNextButton()
		{
			Step(1);
		}

		/// <summary>
		/// Shows the page of the button before the active one, going back into the previous expander
		/// that has buttons; on the first button it stays.
		/// </summary>
		public void SetPrevButton()
		{
			Step(-1);
		}

		/// <summary>
		/// Opens every expander.
		/// </summary>
		public void ExpandAll()
		{
			RunUpdating(() => expanders.ForEach(e => e.IsExpanded = true));
		}

		/// <summary>
		/// Closes every expander.
		/// </summary>
		public void ColapsAll()
		{
			RunUpdating(() => expanders.ForEach(e => e.IsExpanded = false));
		}

		private void Step(int direction)
		{
			var all = new List<KeyValuePair<int, int>>();
			for (int i = 0; i < expanders.Count; i++)
			{
				int count = GetButtons(i).Count;
				for (int j = 0; j < count; j++)
				{
					all.Add(new KeyValuePair<int, int>(i, j));
				}
			}

			int position = all.FindIndex(p => p.Key == activeExpanderIndex && p.Value == activeButtonIndex);
			int next = position + direction;
			if (position < 0 || next < 0 || next >= all.Count)
			{
				return;
			}

			ActiveExpanderIndex = all[next].Key;
			SetActiveButtonWithOnClickEvent(all[next].Value);
		}

		private IList<ButtonBase> GetButtons(int expanderIndex)
		{
			var buttons = new List<ButtonBase>();
			if (expanderIndex >= 0 && expanderIndex < expanders.Count)
			{
				Collect(expanders[expanderIndex].Content as DependencyObject, buttons);
			}

			return buttons;
		}

		private static void Collect(DependencyObject item, IList<ButtonBase> buttons)
		{
			if (item == null)
			{
				return;
			}

			if (item is ButtonBase button && (item is IExpanderButton || item is ToggleButton))
			{
				buttons.Add(button);
				return;
			}

			foreach (object child in LogicalTreeHelper.GetChildren(item))
			{
				Collect(child as DependencyObject, buttons);
			}
		}

		private static void Click(ButtonBase button)
		{
			button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, button));
		}

		private void RunUpdating(System.Action action)
		{
			bool wasUpdating = updating;
			updating = true;
			try
			{
				action();
			}
			finally
			{
				updating = wasUpdating;
			}
		}
	}
}
