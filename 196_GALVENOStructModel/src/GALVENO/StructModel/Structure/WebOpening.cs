using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// An opening in a steel member's web (an attribute of the member): its place on the member's
	/// line, its shape and size, its eccentricity from the web's centre and its stiffeners.
	/// </summary>
	[Serializable]
	public class WebOpening : ElementBase, IWebOpening
	{
		public WebOpening()
		{
		}

		/// <summary>
		/// A copy of the source opening's shape, sizes and stiffeners; it shares the source's place.
		/// </summary>
		public WebOpening(IWebOpening source)
		{
			this.XPosition = source.XPosition;
			this.Shape = source.Shape;
			this.ExcentricityZ = source.ExcentricityZ;
			this.Width = source.Width;
			this.Height = source.Height;
			this.Radius = source.Radius;
			this.StiffenerType = source.StiffenerType;
			this.StiffenerThickness = source.StiffenerThickness;
			this.StiffenerWidth = source.StiffenerWidth;
			this.StiffenerDistance = source.StiffenerDistance;
		}

		/// <inheritdoc/>
		public IPointOnLine XPosition { get; set; }

		/// <inheritdoc/>
		public WebOpeningShape Shape { get; set; }

		/// <summary>
		/// Gets or sets whether the opening is circular: the shape read and set as a flag.
		/// </summary>
		public bool IsCircle
		{
			get { return this.Shape == WebOpeningShape.Circle; }
			set { this.Shape = value ? WebOpeningShape.Circle : WebOpeningShape.Rectangle; }
		}

		/// <inheritdoc/>
		public double ExcentricityZ { get; set; }

		/// <inheritdoc/>
		public double Width { get; set; }

		/// <inheritdoc/>
		public double Height { get; set; }

		/// <inheritdoc/>
		public double Radius { get; set; }

		/// <inheritdoc/>
		public WebOpeningStiffener StiffenerType { get; set; }

		/// <inheritdoc/>
		public double StiffenerThickness { get; set; }

		/// <inheritdoc/>
		public double StiffenerWidth { get; set; }

		/// <inheritdoc/>
		public double StiffenerDistance { get; set; }
	}
}
