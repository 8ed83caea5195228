using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media;
using CI.SceneDrw2D;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// A pen as the user sets it in the presentation settings: colour, line-type scale, thickness
	/// (tenths of a millimetre on paper), visibility and line type. It is stored in the settings as
	/// text, "#AARRGGBB, scale, thickness, visible, linetype", and draws as a <see cref="Scene2D.Pen"/>.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(PenPresentationConverter))]
	public class PenPresentation : INotifyPropertyChanged
	{
		public PenPresentation()
			: this(Colors.Black, 1, 1, true, LineType.Continuous)
		{
		}

		public PenPresentation(Color color, double scale, double thickness, bool visible, LineType lineType)
		{
			this.color = color;
			this.scale = scale;
			this.thickness = thickness;
			this.visible = visible;
			this.lineType = lineType;
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public Color Color
		{
			get { return this.color; }
			set { if (this.color != value) { this.color = value; this.OnPropertyChanged(nameof(this.Color)); } }
		}

		/// <summary>Gets or sets the scale of the line type's dashes.</summary>
		public double Scale
		{
			get { return this.scale; }
			set { if (this.scale != value) { this.scale = value; this.OnPropertyChanged(nameof(this.Scale)); } }
		}

		/// <summary>Gets or sets the thickness in tenths of a millimetre on paper.</summary>
		public double Thickness
		{
			get { return this.thickness; }
			set { if (this.thickness != value) { this.thickness = value; this.OnPropertyChanged(nameof(this.Thickness)); } }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { if (this.visible != value) { this.visible = value; this.OnPropertyChanged(nameof(this.Visible)); } }
		}

		public LineType LineType
		{
			get { return this.lineType; }
			set { if (this.lineType != value) { this.lineType = value; this.OnPropertyChanged(nameof(this.LineType)); } }
		}

		/// <summary>
		/// The dash pattern of a line type (dash and gap lengths, times the scale); null for a
		/// continuous line.
		/// </summary>
		public static double[] GetPattern(LineType lineType, double scale)
		{
			double[] pattern;
			switch (lineType)
			{
				case LineType.Dashed:
					pattern = new double[] { 4, 2 };
					break;
				case LineType.Dotted:
					pattern = new double[] { 1, 2 };
					break;
				case LineType.DashDot:
					pattern = new double[] { 4, 2, 1, 2 };
					break;
				case LineType.DashDotDot:
					pattern = new double[] { 4, 2, 1, 2, 1, 2 };
					break;
				default:
					return null;
			}

			for (int i = 0; i < pattern.Length; i++)
			{
				pattern[i] *= scale;
			}

			return pattern;
		}

		public PenPresentation Clone()
		{
			return new PenPresentation(this.color, this.scale, this.thickness, this.visible, this.lineType);
		}

		/// <summary>Takes the values of another pen; anything else is ignored.</summary>
		public void CopyFrom(object source)
		{
			PenPresentation pen = source as PenPresentation;
			if (pen == null)
			{
				return;
			}

			this.Color = pen.Color;
			this.Scale = pen.Scale;
			this.Thickness = pen.Thickness;
			this.Visible = pen.Visible;
			this.LineType = pen.LineType;
		}

		/// <summary>
		/// The drawing pen: the thickness as a width on paper (negative, in metres), the pattern in
		/// millimetres on paper; a hidden pen draws transparent.
		/// </summary>
		public static implicit operator Scene2D.Pen(PenPresentation pen)
		{
			if (pen == null)
			{
				return null;
			}

			Color color = pen.Color;
			if (!pen.Visible)
			{
				color.A = 0;
			}

			double[] pattern = GetPattern(pen.LineType, pen.Scale);
			if (pattern != null)
			{
				for (int i = 0; i < pattern.Length; i++)
				{
					pattern[i] *= -1e-3;
				}
			}

			return new Scene2D.Pen(color, -pen.Thickness * 1e-4, pattern);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}, {4}, {5}, {6}, {7}", this.color.A, this.color.R, this.color.G, this.color.B, this.scale, this.thickness, this.visible, this.lineType);
		}

		/// <summary>Reads the text that <see cref="ToString"/> writes.</summary>
		public static PenPresentation Parse(string text)
		{
			string[] parts = text.Split(',');
			if (parts.Length != 5)
			{
				throw new FormatException(text);
			}

			string hex = parts[0].Trim().TrimStart('#');
			uint argb = uint.Parse(hex.Length == 6 ? "FF" + hex : hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			Color color = Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
			return new PenPresentation(
				color,
				double.Parse(parts[1], CultureInfo.InvariantCulture),
				double.Parse(parts[2], CultureInfo.InvariantCulture),
				bool.Parse(parts[3].Trim()),
				(LineType)Enum.Parse(typeof(LineType), parts[4].Trim()));
		}

		protected void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private Color color;

		private double scale;

		private double thickness;

		private bool visible;

		private LineType lineType;
	}
}
