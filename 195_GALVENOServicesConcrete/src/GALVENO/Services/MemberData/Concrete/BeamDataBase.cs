using System;
using CI.DataModel;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The beam data of one span of a concrete member: its clear span and its supports at both ends
	/// (<see cref="PersistentBase.Clone"/> copies it).
	/// </summary>
	[Serializable]
	public abstract class BeamDataBase : PersistentBase
	{
		private double ln;
		private TypeOfSupportConditions typeOfSupportLeft = TypeOfSupportConditions.Continuous;
		private TypeOfSupportConditions typeOfSupportRight = TypeOfSupportConditions.Continuous;
		private double widthOfSupportLeft;
		private double widthOfSupportRight;

		/// <summary>Gets or sets the clear span between the faces of the supports (m).</summary>
		public double Ln
		{
			get { return ln; }
			set { ln = value; NotifyPropertyChanged(nameof(Ln)); }
		}

		/// <summary>Gets or sets how the span is supported at its left end.</summary>
		public TypeOfSupportConditions TypeOfSupportLeft
		{
			get { return typeOfSupportLeft; }
			set { typeOfSupportLeft = value; NotifyPropertyChanged(nameof(TypeOfSupportLeft)); }
		}

		/// <summary>Gets or sets how the span is supported at its right end.</summary>
		public TypeOfSupportConditions TypeOfSupportRight
		{
			get { return typeOfSupportRight; }
			set { typeOfSupportRight = value; NotifyPropertyChanged(nameof(TypeOfSupportRight)); }
		}

		/// <summary>Gets or sets the width of the left support (m).</summary>
		public double WidthOfSupportLeft
		{
			get { return widthOfSupportLeft; }
			set { widthOfSupportLeft = value; NotifyPropertyChanged(nameof(WidthOfSupportLeft)); }
		}

		/// <summary>Gets or sets the width of the right support (m).</summary>
		public double WidthOfSupportRight
		{
			get { return widthOfSupportRight; }
			set { widthOfSupportRight = value; NotifyPropertyChanged(nameof(WidthOfSupportRight)); }
		}
	}
}
