namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// What a project's parameters may be and what they can set: the kinds of parameter, a new
	/// parameter of a kind, the model's properties and the objects that hold them.
	/// </summary>
	public interface IParametersService
	{
		ParameterTypes GetAllParamTypes();

		ParameterData CreateDefaultParam(ParameterTypeData paramType);

		ModelPropDescriptor[] GetModelProperties();

		ObjectWithParamsDesc[] GetObjectsWithParams();
	}
}
