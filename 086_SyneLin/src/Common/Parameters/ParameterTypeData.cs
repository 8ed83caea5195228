using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// A kind of parameter that a project offers (its <see cref="ParameterDataType"/> name); a
	/// service makes a new parameter of it with its default value.
	/// </summary>
	[DataContract]
	public class ParameterTypeData
	{
		/// <summary>Gets or sets the kind's name ("Int", "Float", "Css", ...).</summary>
		[DataMember]
		public string TypeId { get; set; }

		public static ParameterTypeData CreateIntParamType() => Create(ParameterDataType.Int);

		public static ParameterTypeData CreateFloatParamType() => Create(ParameterDataType.Float);

		public static ParameterTypeData CreateBooleanParamType() => Create(ParameterDataType.Bool);

		public static ParameterTypeData CreateStringParamType() => Create(ParameterDataType.String);

		public static ParameterTypeData CreateExpressionParamType() => Create(ParameterDataType.Expression);

		public static ParameterTypeData CreateMaterialParamType() => Create(ParameterDataType.Material);

		public static ParameterTypeData CrossSectionParamType() => Create(ParameterDataType.Css);

		public static ParameterTypeData CreateAnchorParamType() => Create(ParameterDataType.Anchor);

		public static ParameterTypeData CreateWeldParamType() => Create(ParameterDataType.Weld);

		public static ParameterTypeData CreateEnumParamType() => Create(ParameterDataType.Enum);

		public static ParameterTypeData CreateDiagramParamType() => Create(ParameterDataType.Diagram);

		public static ParameterTypeData CreateNumberGroupsType() => Create(ParameterDataType.NumberGroups);

		private static ParameterTypeData Create(ParameterDataType type)
		{
			return new ParameterTypeData { TypeId = type.ToString() };
		}
	}
}
