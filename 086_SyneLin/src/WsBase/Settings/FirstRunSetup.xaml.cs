/*
 * First-run window that shows a shared language and unit editor, plus an optional caller-supplied
 * editor, and saves them when its button is clicked. The constructor places the shared editor's
 * control in PART_Shared and any custom editor's control in PART_Individual, recording both in
 * myEditors. button1_Click commits the editors in list order and closes the window. Dispose
 * disposes the editors that implement IDisposable and drops the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// Interaction logic for FirstRunSetup.xaml
	/// </summary>
	public partial class FirstRunSetup : Window, IDisposable
	{
		public FirstRunSetup(ICustomSettingsEditor customEditor, CI.Units.EUnitSystem defaultUnit = CI.Units.EUnitSystem.Metric)
		{
			InitializeComponent();
			
			this.Style = (Style)FindResource("BlackMainWindow");
			myEditors = new List<ICustomSettingsEditor>();

			ICustomSettingsEditor shared = new SharedSettingEditor(defaultUnit);
			PART_Shared.Content = shared.Editor;
			myEditors.Add(shared);

			// A null customEditor leaves PART_Individual empty, and only the shared editor is
			// committed.
			if (customEditor != null)
			{
				PART_Individual.Content = customEditor.Editor;
				myEditors.Add(customEditor);
			}
		}

		~FirstRunSetup()
		{
			Dispose(false);
		}

		public override void OnApplyTemplate()
		{
			// FindName returns null when the template has no PART_Title, and the background image
			// is then skipped.
			var panel = (Panel)Template.FindName("PART_Title", this);
			if (panel != null)
			{
				ImageBrush ib = new ImageBrush() { ImageSource = new BitmapImage(new Uri("pack://application:,,,/SyneLin.Controls;component/Images/top.png")) };
				panel.Background = ib;
			}
			base.OnApplyTemplate();
		}

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			// Commit runs in list order, so the shared settings are saved before the custom
			// editor's.
			foreach (var editor in myEditors)
			{
				editor.Commit();
			}
			this.Close();
		}

		#region private
		List<ICustomSettingsEditor> myEditors;
		private bool disposed;
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// Editors are released only on an explicit Dispose call; the finalizer path just
				// sets the flag, following the standard dispose pattern.
				if (disposing)
				{
					foreach (var editor in myEditors)
					{
						if (editor is IDisposable)
							(editor as IDisposable).Dispose();
					}
					myEditors = null;
				}

				disposed = true;
			}
		}
		#endregion
	}
}
