namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// How the dimension lines of a reinforced section are drawn. Standard, stationing and none
	/// exclude each other: setting one clears the others.
	/// </summary>
	public class DimLinesSetting : IDimLinesSetting
	{
		private DimKind kind;

		public DimLinesSetting()
		{
		}

		/// <param name="dimLineStyle">The style of the lines, or which bars get them.</param>
		public DimLinesSetting(DimLineBarsTypes dimLineStyle)
		{
			this.DimLineStyle = dimLineStyle;
			this.kind = DimKind.Standard;
		}

		private enum DimKind
		{
			NotSet,
			Standard,
			Stationing,
			NotDraw
		}

		public bool Standard
		{
			get => this.kind == DimKind.Standard;
			set => this.Set(DimKind.Standard, value);
		}

		public bool Stationing
		{
			get => this.kind == DimKind.Stationing;
			set => this.Set(DimKind.Stationing, value);
		}

		public bool NotDraw
		{
			get => this.kind == DimKind.NotDraw;
			set => this.Set(DimKind.NotDraw, value);
		}

		public bool NotSet => this.kind == DimKind.NotSet;

		public DimLineBarsTypes DimLineStyle { get; set; }

		public DimLineBarsTypes LeftSideLines { get; set; } = DimLineBarsTypes.WithSnap;

		public bool DetailedPicture { get; set; }

		public bool IsDetailDisplayed => this.DetailedPicture && !this.NotDraw;

		public bool ShowReinfDimLine => this.Standard || this.Stationing;

		public bool ShowCssDimLine => this.DimLineStyle != DimLineBarsTypes.NoLine && this.DimLineStyle != DimLineBarsTypes.Unset;

		private void Set(DimKind value, bool on)
		{
			if (on)
			{
				this.kind = value;
			}
			else if (this.kind == value)
			{
				this.kind = DimKind.NotSet;
			}
		}
	}
}
