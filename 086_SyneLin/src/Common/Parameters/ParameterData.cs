using System;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// A parameter of a connection or a detail: its number, the name that expressions know it by, what it is,
	/// its kind ("Int", "Float", "Bool", "String", "Expression", "Material", "Css", "Bolt", ...) and its value
	/// (a number, a bool, a text, an expression or the JSON text of a library item).
	/// </summary>
	[DataContract, Serializable]
	public class ParameterData
	{
		/// <summary>Gets or sets the number of the parameter.</summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>Gets or sets the name that the expressions know the parameter by.</summary>
		[DataMember]
		public string Identifier { get; set; }

		/// <summary>Gets or sets what the parameter is.</summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>Gets or sets the kind of the parameter.</summary>
		[DataMember]
		public string ParameterType { get; set; }

		/// <summary>Gets or sets the value.</summary>
		[DataMember]
		public object Value { get; set; }

		/// <summary>Copies every part of a parameter into another.</summary>
		public static void Copy(ParameterData from, ParameterData to)
		{
			to.Id = from.Id;
			to.Identifier = from.Identifier;
			to.Description = from.Description;
			to.ParameterType = from.ParameterType;
			to.Value = from.Value;
		}
	}
}
