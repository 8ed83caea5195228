using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// The structural model object for a child value of an open object's property: a reference is
		/// resolved (and converted into its container where not converted yet), an open object is
		/// converted as a part of its owner; null where there is nothing to convert.
		/// </summary>
		protected object ConvertChild(StructuralModelCreator creator, object owner, string propertyName, object value, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			if (value == null)
			{
				return null;
			}

			ReferenceElement reference = value as ReferenceElement;
			if (reference != null)
			{
				return this.GetSmReferenceObject(creator, owner as OpenObject, propertyName, reference, openModel, refMap, messages);
			}

			return creator.GetSmObject(value, openModel, false, refMap, messages);
		}
	}
}
