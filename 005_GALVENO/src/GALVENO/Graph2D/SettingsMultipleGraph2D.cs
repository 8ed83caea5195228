/*
 * Holds the display settings for a multi-series 2D graph as a mutable set of fields behind plain
 * get/set properties, with no checks on the values. The constructor fills in defaults, including
 * the hatch, stationing and legend modes and both pen colours, and creates the empty position
 * list. Most properties store exactly what they are given. The pen and text size setters are the
 * exception: they store a scaled, negated copy, so reading one back does not return the number
 * that was assigned.
 */
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using GALVENO.Results;

namespace GALVENO.Graph2D
{
	public class SettingsMultipleGraph2D
	{
		private string name;
		private double scale;
		private double tx;
		private double scaleTxHeader;
		private double ySklaa;
		private double tyLeftAxe;
		private double percentageFromLeft;
		private double angle = 0;
		private bool difAxe = false;
		private ResultsExtreme extrem;
		private bool describePositiveExtrem = false;
		private bool describeNegativeExtrem = false;
		private bool hatch = false;
		private TypeHatch typeHatch;
		private TypeStationing typeStationing;
		private bool exLeftAxe = false;
		private bool exLegend = false;
		private bool exStationing = false;
		private LegendType legendType = LegendType.Horizontal;
		private bool oneScale = false;
		/// <summary>
		/// Pen and text size fields hold values already converted by their setters, a negative
		/// thousandth of the size given, so the default -0.0004 matches having set SizePenAxe to
		/// 0.4 and -0.002 matches setting a text size to 2.
		/// </summary>
		private double sizePenAxe = -0.0004;
		private double sizePenWorkSpace = -0.0002;
		private double sizePenLeftAxe = -0.0002;
		private double sizePenStaniceni = -0.0002;
		private double sizeTextFunction = -0.002;
		/// <summary>
		/// Unlike the text size fields around it, the text angle is stored as given, with no sign
		/// change or scaling.
		/// </summary>
		private double angleTextFunction = 0;
		private double sizeTextLeftAxe = -0.002;
		private double sizeTextStaniceni = -0.002;
		private double ssekn = 0;
		private bool takeAllValueForLenghtSection;
		/// <summary>
		/// The constructor creates this list empty, so ImportantPosition is non-null until a caller
		/// assigns null to it.
		/// </summary>
		private List<double> givenPositions;
		private SectionExtreme typeSectionExtreme;
		private IValueConverter stationingValueConverter;
		private Color colorPenAxe;
		private Color colorStationing;
		/// <summary>
		/// Field initializers run before this body, so the body's assignments win: oneScale starts
		/// false as a field but ends up true. typeHatch and typeStationing have no initializer and
		/// get their values only here. Both colours come from the same
		/// ASettingsMultipleGraph2D.ColorPenAxe() call, so the axis pen and the stationing pen
		/// start with the same colour.
		/// </summary>
		public SettingsMultipleGraph2D()
		{
			this.Different_Axe = false;
			this.Hatch = false;
			this.TypeOfLegend = LegendType.Horizontal;
			this.TypeHatch = TypeHatch.AllHatch;
			this.TypeStationing = TypeStationing.AllStationing;
			this.givenPositions = new List<double>();
			this.DescribeNegativeMaximum = false;
			this.DescribePositiveMinimum = false;
			this.ExLegend = false;
			this.ExStationing = false;
			this.ExLeftAxe = false;
			// The converter starts unset, so any code reading StationingValueConverter has to
			// allow for null.
			this.StationingValueConverter = null;
			this.OneScale = true;
			this.ColorPenAxe = ASettingsMultipleGraph2D.ColorPenAxe();
			this.ColorPenStaniceni = ASettingsMultipleGraph2D.ColorPenAxe();
		}
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public double Scale
		{
			get
			{
				return this.scale;
			}
			set
			{
				this.scale = value;
			}
		}
		public double ScaleTx
		{
			get
			{
				return this.tx;
			}
			set
			{
				this.tx = value;
			}
		}
		public double ScaleTxHeader
		{
			get
			{
				return this.scaleTxHeader;
			}
			set
			{
				this.scaleTxHeader = value;
			}
		}
		public double ScaleMez
		{
			get
			{
				return this.ySklaa;
			}
			set
			{
				this.ySklaa = value;
			}
		}
		public double ScaleMez1
		{
			get
			{
				return this.tyLeftAxe;
			}
			set
			{
				this.tyLeftAxe = value;
			}
		}
		public double ScaleLeft
		{
			get
			{
				return this.percentageFromLeft;
			}
			set
			{
				this.percentageFromLeft = value;
			}
		}
		public double Angle
		{
			get
			{
				return this.angle;
			}
			set
			{
				this.angle = value;
			}
		}
		public bool Different_Axe
		{
			get
			{
				return this.difAxe;
			}
			set
			{
				this.difAxe = value;
			}
		}
		public ResultsExtreme Extrem
		{
			get
			{
				return this.extrem;
			}
			set
			{
				this.extrem = value;
			}
		}
		public bool DescribePositiveMinimum
		{
			get
			{
				return this.describePositiveExtrem;
			}
			set
			{
				this.describePositiveExtrem = value;
			}
		}
		public bool DescribeNegativeMaximum
		{
			get
			{
				return this.describeNegativeExtrem;
			}
			set
			{
				this.describeNegativeExtrem = value;
			}
		}
		public bool Hatch
		{
			get
			{
				return this.hatch;
			}
			set
			{
				this.hatch = value;
			}
		}
		public TypeHatch TypeHatch
		{
			get
			{
				return this.typeHatch;
			}
			set
			{
				this.typeHatch = value;
			}
		}
		public TypeStationing TypeStationing
		{
			get
			{
				return this.typeStationing;
			}
			set
			{
				this.typeStationing = value;
			}
		}
		public bool ExLeftAxe
		{
			get
			{
				return this.exLeftAxe;
			}
			set
			{
				this.exLeftAxe = value;
			}
		}
		public bool ExLegend
		{
			get
			{
				return this.exLegend;
			}
			set
			{
				this.exLegend = value;
			}
		}
		public bool ExStationing
		{
			get
			{
				return this.exStationing;
			}
			set
			{
				this.exStationing = value;
			}
		}
		public LegendType TypeOfLegend
		{
			get
			{
				return this.legendType;
			}
			set
			{
				this.legendType = value;
			}
		}
		public bool OneScale
		{
			get
			{
				return this.oneScale;
			}
			set
			{
				this.oneScale = value;
			}
		}
		public double SizePenAxe
		{
			get
			{
				return this.sizePenAxe;
			}
			set
			{
				// The getter returns the stored, converted value rather than the input, so setting
				// 2 and reading back gives -0.002. Feeding a read value into the setter again
				// would change its sign and shrink it a further thousandfold.
				this.sizePenAxe = -value/1000;
			}
		}
		public double SizePenMain
		{
			get
			{
				return this.sizePenWorkSpace;
			}
			set
			{
				// This property writes sizePenWorkSpace and uses the same conversion as
				// SizePenAxe: setting 1 stores -0.001.
				this.sizePenWorkSpace = -value/1000;
			}
		}
		public double SizePenLeftAxe
		{
			get
			{
				return this.sizePenLeftAxe;
			}
			set
			{
				this.sizePenLeftAxe = -value/1000;
			}
		}
		public double SizePenStaniceni
		{
			get
			{
				return this.sizePenStaniceni;
			}
			set
			{
				this.sizePenStaniceni = -value/1000;
			}
		}

		public double SizeTextFunction
		{
			get
			{
				return this.sizeTextFunction;
			}
			set
			{
				// Text sizes are scaled the same way as pen sizes: setting 3 stores -0.003.
				this.sizeTextFunction = -value / 1000;
			}
		}

		public double AngleTextFunction
		{
			get
			{
				return this.angleTextFunction;
			}
			set
			{
				// The angle is kept exactly as assigned.
				this.angleTextFunction = value;
			}
		}
		public double SizeTextLeftAxe
		{
			get
			{
				return this.sizeTextLeftAxe;
			}
			set
			{
				this.sizeTextLeftAxe = -value/1000;
			}
		}
		public double SizeTextStaniceni
		{
			get
			{
				return this.sizeTextStaniceni;
			}
			set
			{
				this.sizeTextStaniceni = -value/1000;
			}
		}
		public double LengthOfBeam
		{
			get
			{
				return this.ssekn;
			}
			set
			{
				this.ssekn = value;
			}
		}
		public bool AllValuesInImportantPosition
		{
			get
			{
				return this.takeAllValueForLenghtSection;
			}
			set
			{
				this.takeAllValueForLenghtSection = value;
			}
		}
		public List<double> ImportantPosition
		{
			get
			{
				// The getter returns the live list, not a copy, so callers who add positions to it
				// change these settings directly. The setter keeps whatever reference it is given,
				// including null.
				return this.givenPositions;
			}
			set
			{
				this.givenPositions = value;
			}
		}
		public SectionExtreme TypeSectionExtreme
		{
			get
			{
				return this.typeSectionExtreme;
			}
			set
			{
				this.typeSectionExtreme = value;
			}
		}
		public IValueConverter StationingValueConverter
		{
			get
			{
				return this.stationingValueConverter;
			}
			set
			{
				this.stationingValueConverter = value;
			}
		}

		public Color ColorPenAxe
		{
			get
			{
				return this.colorPenAxe;
			}
			set
			{
				// System.Windows.Media.Color is a struct, so the getter hands out a copy, and
				// changing channels on the returned value leaves the stored colour as it was.
				this.colorPenAxe = value;
			}
		}

		public Color ColorPenStaniceni
		{
			get
			{
				return this.colorStationing;
			}
			set
			{
				// This property writes colorStationing. It starts out equal to the axis colour
				// from the constructor but is set independently after that.
				this.colorStationing = value;
			}
		}
	}
}
