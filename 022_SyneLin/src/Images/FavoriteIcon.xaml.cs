/*
 * Code-behind for a user control that exposes a brush as the dependency property Color, so markup
 * can bind or style it. The constructor loads the control's markup.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SyneLin.Images
{
	public partial class FavoriteIcon : UserControl
	{
		/// <summary>
		/// The default is a single brush created once and shared by every icon that never sets
		/// Color.
		/// </summary>
		public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(nameof(Color), typeof(SolidColorBrush), typeof(FavoriteIcon), new PropertyMetadata(new SolidColorBrush()));

		public SolidColorBrush Color
		{
			get
			{
				return (SolidColorBrush)this.GetValue(ColorProperty);
			}
			set
			{
				this.SetValue(ColorProperty, value);
			}
		}

		public FavoriteIcon()
		{
			InitializeComponent();
		}
	}
}
