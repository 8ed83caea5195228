using PropertyGrid.Atributes;

namespace PropertyGrid.Interfaces
{
	/// <summary>
	/// A rule that checks the numbers typed into a grid item, set up by the item's
	/// <see cref="ValidateAttribute"/>.
	/// </summary>
	public interface IValidationClass
	{
		ValidateAttribute GetValidateAttribute();

		void InsertValidationDefinition(ValidateAttribute validateAttribute);

		bool Validate(double currentValue);
	}
}
