using System.Xml.Serialization;
using SyneLin.WsLib;
using OpenModel = SyneLin.OpenModel;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Represents the information for the operation that provides edition offset.
	/// </summary>
	public class OffsetCmdProp
	{
		/// <summary>
		/// The constructor for the OffsetCmdProp class.
		/// </summary>
		public OffsetCmdProp()
		{
			// The parameterless constructor gives Value an empty group so it is not null after
			// serialization creates the object.
			Value = new SyneLin.OpenModel.Parameters.NumberGroups();
		}

		/// <summary>
		/// Sets the value of the Value property.
		/// </summary>
		/// <param name="value">Offset value.</param>
		public OffsetCmdProp(double value)
		{
			// Wraps the single offset value in a parameter group.
			Value = SyneLin.OpenModel.Parameters.NumberGroups.Create(value);
		}

        /// <summary>
        /// Gets the driving dimension value. Represents a group of similar parameters for data serialization, groups value and uniqueness.
        /// </summary>
        public SyneLin.OpenModel.Parameters.NumberGroups Value { get; set; }
	}
}
