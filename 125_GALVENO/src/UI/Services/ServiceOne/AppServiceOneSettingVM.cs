/*
 * Exposes application settings to a settings view. Drawing settings and the cross-section
 * presenter setup come from the Default instances of two settings classes, and SaveAll saves both.
 * ColorsList is built by reflection over the WPF Colors class. CustomerLogoFilePath reports the
 * logo path only while that file exists. SaveResizedImage replaces that file with a chosen image
 * scaled down to fit 200 by 68.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.ServiceOne
{
	public class AppServiceOneSettingVM : NotifyPropertyChangedImpl
	{
		public AppServiceOneSettingVM()
		{
		}

		/// <summary>
		/// Returns the shared Default instance, so edits through this property change the
		/// application-wide settings object; they are saved only when SaveAll calls Save.
		/// </summary>
		public GALVENO.UI.Presentation2D.Properties.Settings DrawingSetting 
		{
			get	{return GALVENO.UI.Presentation2D.Properties.Settings.Default;}
		}

		public GALVENO.UI.Presentation2D.CrossSection.CrossSectionPresenterSetup CssSetup
		{
			get { return GALVENO.UI.Services.ServiceOne.Properties.Settings.Default.CrossSectionPresenterSetting; }
		}

		//Each Key color contains pair of Key-Value as input-result respectively.
		public IList<KeyValuePair<KeyValuePair<string, Color>, Brush>> ColorsList 
		{
			// A new list is built on every get. Each Colors property name, such as "Red", is
			// parsed back by ColorConverter to get its Color, then paired with a new brush.
			get
			{
				IList<KeyValuePair<KeyValuePair<string, Color>, Brush>> colorsLists = new List<KeyValuePair<KeyValuePair<string, Color>, Brush>>();
				foreach (var property in typeof(Colors).GetProperties())
				{
					var color = (Color)ColorConverter.ConvertFromString(property.Name);
					KeyValuePair<string, Color> key = new KeyValuePair<string, Color>(property.Name, color);
					KeyValuePair<KeyValuePair<string, Color>, Brush> keyValue = new KeyValuePair<KeyValuePair<string, Color>, Brush>(key, new SolidColorBrush(color));
					colorsLists.Add(keyValue);
				}

				return colorsLists;
			}
		}



		#region SharedProperties
		// Logo

		public Prism.Commands.DelegateCommand<object> CustomerLogoCommand { get; set; }
		

		public string CustomerLogoFilePath
		{
			get
			{
				var filePath = FilePathHelper.GetCustomerLogoFilePath();
				if (System.IO.File.Exists(filePath))
				{
					return filePath;
				}
				else
				{
					return string.Empty;
				}
			}
		}
		

		#endregion

		#region EXPORTED FUNCTIONS

		/// <summary>
		/// Saves the drawing settings, then the service settings; both calls are needed for changes
		/// to both DrawingSetting and CssSetup to persist.
		/// </summary>
		public void SaveAll()
		{
			DrawingSetting.Save();
			GALVENO.UI.Services.ServiceOne.Properties.Settings.Default.Save();
		}

		private string SaveResizedImage(string filePath)
		{
			var customerLogoPath = FilePathHelper.GetCustomerLogoFilePath();
			// The old logo is deleted first so that File.Copy below, which does not overwrite, can
			// create the file; if the delete throws, the method returns null and writes nothing.
			if (System.IO.File.Exists(customerLogoPath))
			{
				try
				{
					System.IO.File.Delete(customerLogoPath);
				}
				catch (Exception eee)
				{
					return null;
				}
			}

			var wantSize = new Size(200, 68);

			using (MemoryStream stream = new MemoryStream(System.IO.File.ReadAllBytes(filePath)))
			{
				var bitmapFrame = BitmapHelper.ReadBitmapFrame(stream);

				// The smaller ratio keeps the aspect ratio within both bounds; a 400 by 100 image
				// gives min(0.5, 0.68) = 0.5 and becomes 200 by 50.
				double scale = Math.Min(wantSize.Width / bitmapFrame.Width,
					wantSize.Height / bitmapFrame.Height);

				// An image that already fits, with a scale of 1 or more, is copied unchanged and
				// never enlarged.
				if (scale < 1)
				{
					var newSize = new Size(bitmapFrame.Width * scale, bitmapFrame.Height * scale);
					var resizedImage = BitmapHelper.FastResize(bitmapFrame, newSize);
					var resizedBytes = BitmapHelper.ToByteArray(resizedImage);
					System.IO.File.WriteAllBytes(customerLogoPath, resizedBytes);
				}
				else
				{
					System.IO.File.Copy(filePath, customerLogoPath);
				}
			}

			return customerLogoPath;
		}

		#endregion
	}
}
