using System;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Tells the kind of quantity that a property holds, so that editors show it in its units.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class UnitAttribute : Attribute
	{
		/// <summary>Initializes a new instance of the <see cref="UnitAttribute"/> class.</summary>
		public UnitAttribute(UnitConverterType converterType)
		{
			this.ConverterType = converterType;
		}

		/// <summary>Gets the kind of quantity.</summary>
		public UnitConverterType ConverterType { get; }
	}
}
