using System;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The column data of one span of a concrete member checked to the SIA code.
	/// </summary>
	[Serializable]
	public class ColumnDataSIA : ColumnData, IColumnDataSIA
	{
		private ValueTypecSia valueTypeOfcY = ValueTypecSia.General;
		private ValueTypecSia valueTypeOfcZ = ValueTypecSia.General;
		private double userValuecY = 10.0;
		private double userValuecZ = 10.0;
		private TypeCalcMaxCurvatureSIA typeCalcMaxCurvature = TypeCalcMaxCurvatureSIA.TypeCalcMaxCurvatureForm77;

		/// <summary>Gets or sets how c is given about y.</summary>
		public ValueTypecSia ValueTypeOfcY
		{
			get { return valueTypeOfcY; }
			set { valueTypeOfcY = value; NotifyPropertyChanged(nameof(ValueTypeOfcY)); }
		}

		/// <summary>Gets or sets how c is given about z.</summary>
		public ValueTypecSia ValueTypeOfcZ
		{
			get { return valueTypeOfcZ; }
			set { valueTypeOfcZ = value; NotifyPropertyChanged(nameof(ValueTypeOfcZ)); }
		}

		/// <summary>Gets or sets the user's c about y.</summary>
		public double UserValuecY
		{
			get { return userValuecY; }
			set { userValuecY = value; NotifyPropertyChanged(nameof(UserValuecY)); }
		}

		/// <summary>Gets or sets the user's c about z.</summary>
		public double UserValuecZ
		{
			get { return userValuecZ; }
			set { userValuecZ = value; NotifyPropertyChanged(nameof(UserValuecZ)); }
		}

		/// <summary>Gets or sets the formula of the maximum curvature.</summary>
		public TypeCalcMaxCurvatureSIA TypeCalcMaxCurvature
		{
			get { return typeCalcMaxCurvature; }
			set { typeCalcMaxCurvature = value; NotifyPropertyChanged(nameof(TypeCalcMaxCurvature)); }
		}

		private InputValue imperfectionsInput;

		/// <summary>Gets or sets how the imperfections of the column are input (the basic page or the user's values).</summary>
		public InputValue ImperfectionsInput
		{
			get { return imperfectionsInput; }
			set { imperfectionsInput = value; NotifyPropertyChanged(nameof(ImperfectionsInput)); }
		}
	}
}
