/*
 * Builds WPF validation rules that keep each named concrete age property between the ages of other
 * stages on the same time axis. An instance holds one IAgeOfConcrete, which GetValidator reads on
 * every call, so the bounds follow the ages current at that moment rather than at construction.
 * Callers ask for a rule by property name.
 */
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.UI.Common;
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Provider of limits for concrete age
	/// </summary>
	[Obsolete]
	class ConcreteAgeLimitProvider : ILimitValueProvider
	{
		#region Constructors

		/// <summary>
		/// Parametr constructor
		/// </summary>
		internal ConcreteAgeLimitProvider(IAgeOfConcrete ageOfConcrete)
		{
			AgeOfConcrete = ageOfConcrete;
		}

		#endregion

		#region Fields

		private IAgeOfConcrete ageOfConcrete;

		#endregion

		#region Properties

		/// <summary>
		/// <see cref="IAgeOfConcrete"/>
		/// </summary>
		internal IAgeOfConcrete AgeOfConcrete
		{
			get { return ageOfConcrete; }
			set { ageOfConcrete = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Get validator for given property by its name
		/// </summary>
		/// <param name="propertyOwner">Parent object of the property</param>
		/// <param name="propertyName">Property</param>
		/// <param name="converter">Property value converter that is used within <see cref="LimitValidation"/></param>
		public ValidationRule GetValidator(object propertyOwner, string propertyName, IValueConverter converter = null)
		{
			LimitValidation validator = null;

			// Because epsilonTime is zero, each bound equals the neighbouring stage age exactly,
			// with no gap.
			double epsilonTime = 0.0;

			switch (propertyName)
			{
				case "Ta":
					// Ta runs from zero up to the Tension_First_Step age, so its bounds are 0 and
					// 7 when that age is 7.
					validator = new LimitValidation(converter: null, ValueLimiting.Inclusive, 0.0,
						AgeOfConcrete[TimeAxisAge.Tension_First_Step] - epsilonTime);
					break;
				case "Tg0":
					validator = new LimitValidation(converter: null, ValueLimiting.Inclusive, AgeOfConcrete[TimeAxisAge.Being_Concreted] + epsilonTime,
						AgeOfConcrete[TimeAxisAge.Tension_Second_Step] - epsilonTime);
					break;
				case "Tg1":
					validator = new LimitValidation(converter: null, ValueLimiting.Inclusive, AgeOfConcrete[TimeAxisAge.Tension_First_Step] + epsilonTime,
						AgeOfConcrete[TimeAxisAge.Second_Prestress_Application] - epsilonTime);
					break;
				case "Tq":
					validator = new LimitValidation(converter: null, ValueLimiting.Inclusive, AgeOfConcrete[TimeAxisAge.Tension_Second_Step] + epsilonTime,
						AgeOfConcrete[TimeAxisAge.End_Of_Service_Life] - epsilonTime);
					break;
				case "Tinf":
					// Tinf has only a lower bound, the Second_Prestress_Application age, with
					// Exclusive limiting and double.MaxValue as the upper bound.
					validator = new LimitValidation(converter: null, ValueLimiting.Exclusive, AgeOfConcrete[TimeAxisAge.Second_Prestress_Application] + epsilonTime,
						double.MaxValue);
					break;

				// Unknown property names give null, so the caller gets no rule for them.
				default: return null;
			}

			// Each rule is built without a converter, and the caller's converter is attached only
			// when one is passed.
			if (validator != null && converter != null)
			{
				validator.Converter = converter;
			}

			return validator;
		}

		#endregion
	}
}
