/*
 * Provides a value converter that turns a ConnectedMemberType into an image pack URI string. Also
 * defines a user control that exposes ItemName and ItemType as bindable dependency properties for
 * its XAML to display.
 */
using GALVENO.StructModel.Structure;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PrideZa.SMember.Views.Structure
{
	internal class MemberTypeStringConverter : IValueConverter
	{
		static IValueConverter instance;

		/// <summary>
		/// Created on first access and then shared by every caller of Instance.
		/// </summary>
		public static IValueConverter Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MemberTypeStringConverter();
				}
				return MemberTypeStringConverter.instance;
			}
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unboxes the value, so anything other than a ConnectedMemberType throws. Beam and
			// Column return the same image URI, and other values return an empty string.
			ConnectedMemberType memberType = (ConnectedMemberType)value;
			switch (memberType)
			{
				case ConnectedMemberType.Beam:
					return "pack://application:,,,/PrideZa.XSectionDesigner;component/Views/Model/StructuralElementBeam-dark.png";
				case ConnectedMemberType.Column:
					return "pack://application:,,,/PrideZa.XSectionDesigner;component/Views/Model/StructuralElementBeam-dark.png";
				default:
					return string.Empty;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public partial class StructuralItemHeader : UserControl
	{
		public StructuralItemHeader()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both properties default to null. The CLR wrappers below only call GetValue and SetValue,
		/// so bindings and styles see the same value.
		/// </summary>
		public static readonly DependencyProperty ItemNameProperty = DependencyProperty.Register(
	  nameof(ItemName), typeof(string), typeof(StructuralItemHeader), new PropertyMetadata(null));

		public static readonly DependencyProperty ItemTypeProperty = DependencyProperty.Register(
		  nameof(ItemType), typeof(string), typeof(StructuralItemHeader), new PropertyMetadata(null));

		public string ItemName
		{
			get
			{
				return (string)GetValue(ItemNameProperty);
			}
			set
			{
				SetValue(ItemNameProperty, value);
			}
		}

		public string ItemType
		{
			get
			{
				return (string)GetValue(ItemTypeProperty);
			}
			set
			{
				SetValue(ItemTypeProperty, value);
			}
		}
	}
}
