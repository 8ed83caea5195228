/*
 * Replaces the Chromium context menu with a WPF ContextMenu. OnBeforeContextMenu clears the CEF
 * menu model and adds custom command 26501 (print preview). RunContextMenu then reads the model's
 * items and, on the browser's dispatcher, builds WPF MenuItems whose commands map CEF command IDs
 * to browser actions; it assigns the menu to the control. Choosing 26501 calls back into the
 * owning HtmlControl. Closing the menu cancels the CEF callback, and OnContextMenuDismissed clears
 * the control's ContextMenu.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Composit handler for context menu including implementation and constructor
	/// </summary>
	public class MenuHandler : IContextMenuHandler
	{
		private readonly HtmlControl htmlControl;
		private readonly CultureInfo cultureInfo;

		public MenuHandler(HtmlControl htmlControl, CultureInfo cultureInfo = null)
		{
			this.htmlControl = htmlControl;
			this.cultureInfo = cultureInfo ?? CultureInfo.CurrentUICulture;
		}

		void IContextMenuHandler.OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
		{
			model.Clear();
			if (model.Count > 0)
			{
				model.AddSeparator();
			}

			// 26501 must match the ID checked in OnContextMenuCommand and RunContextMenu; the
			// label comes from cultureInfo, which defaults to the current UI culture.
			model.AddItem((CefMenuCommand)26501, Properties.Resources.ResourceManager.GetString("PrintPreview", cultureInfo));
		}

		bool IContextMenuHandler.OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
		{
			if (commandId == (CefMenuCommand)26501)
			{
				htmlControl.ShowPrintPreviewDialog();
				// True marks the command as handled; any other ID returns false and is left to
				// CEF.
				return true;
			}
			return false;
		}

		void IContextMenuHandler.OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
		{
			var chromiumBrowser = (ChromiumWebBrowser)chromiumWebBrowser;
			// ContextMenu is a WPF dependency property, so it is cleared on the control's
			// dispatcher.
			chromiumBrowser.Dispatcher.Invoke(() => { return chromiumBrowser.ContextMenu = null; });
		}

		bool IContextMenuHandler.RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
		{
			var chromiumBrowser = (ChromiumWebBrowser)chromiumWebBrowser;
			// The model is read into a list before the dispatcher call, so the UI delegate works
			// only on plain tuples.
			var menuItems = GetMenuItems(model).ToList();

			// multi threading support
			chromiumBrowser.Dispatcher.Invoke(delegate
			{
				// IsOpen = true opens the menu as soon as it is created.
				var menu = new ContextMenu { IsOpen = true };

				RoutedEventHandler onClosed = null;
				// The handler unsubscribes itself, then cancels the CEF callback unless it is
				// already disposed.
				onClosed = (s, e) =>
				{
					menu.Closed -= onClosed;
					if (!callback.IsDisposed)
					{
						callback.Cancel();
					}
				};
				menu.Closed += onClosed;
				foreach (var item in menuItems)
				{
					// A command ID of -1 with a blank label becomes a Separator.
					if (item.Item2 == (CefMenuCommand)(-1) && string.IsNullOrWhiteSpace(item.Item1))
					{
						menu.Items.Add(new Separator());
					}
					else
					{
						menu.Items.Add(new MenuItem
						{
							Header = item.Item1.Replace("&", "_"),
							IsEnabled = item.Item3,
							Command = new DelegateCommand(delegate
							{
								switch (item.Item2)
								{
									// module browser
									case CefMenuCommand.Back:
										browser.GoBack();
										break;
									case CefMenuCommand.Forward:
										browser.GoForward();
										break;
									case CefMenuCommand.StopLoad:
										browser.StopLoad();
										break;
									// edit
									case CefMenuCommand.Undo:
										browser.FocusedFrame.Undo();
										break;
									case CefMenuCommand.Cut:
										browser.FocusedFrame.Cut();
										break;
									case CefMenuCommand.Copy:
										browser.FocusedFrame.Copy();
										break;
									case CefMenuCommand.Paste:
										browser.FocusedFrame.Paste();
										break;

									case CefMenuCommand.SelectAll:
										browser.FocusedFrame.SelectAll();
										break;

									case CefMenuCommand.Redo:
										browser.FocusedFrame.Redo();
										break;
									case CefMenuCommand.Print:
										browser.GetHost().Print();
										break;

									case CefMenuCommand.ViewSource:
										browser.FocusedFrame.ViewSource();
										break;

									case CefMenuCommand.Find:
										browser.GetHost().Find(0, parameters.SelectionText, true, false, false);
										break;

									case CefMenuCommand.Reload:
										browser.Reload();
										break;

									case CefMenuCommand.ReloadNoCache:
										browser.Reload(true);
										break;

									case CefMenuCommand.AddToDictionary:
										browser.GetHost().AddWordToDictionary(parameters.MisspelledWord);
										break;

									case (CefMenuCommand)26501:// PrintPreview
										htmlControl.ShowPrintPreviewDialog();
										break;
								}
							})
						});
					}
				}

				chromiumBrowser.ContextMenu = menu;
			});

			// Returning true tells CEF that this handler shows the menu, so CEF's default menu is
			// not displayed.
			return true;
		}

		/// <summary>
		/// Lazily yields (label, command ID, enabled) for each model entry in index order.
		/// </summary>
		private static IEnumerable<Tuple<string, CefMenuCommand, bool>> GetMenuItems(IMenuModel model)
		{
			for (var i = 0; i < model.Count; i++)
			{
				var modelLabel = model.GetLabelAt(i);
				var commandId = model.GetCommandIdAt(i);
				var enabled = model.IsEnabledAt(i);
				yield return new Tuple<string, CefMenuCommand, bool>(modelLabel, commandId, enabled);
			}
		}
	}
}
