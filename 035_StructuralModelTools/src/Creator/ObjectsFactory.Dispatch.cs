using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// The structural model object that the factory's creator for the open object's type makes; null
		/// where the type has no creator (the caller then makes a plain instance of the attribute's class).
		/// </summary>
		public object GetObjectSM(StructuralModelCreator creator, OpenObject openObject, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			if (openObject == null || userCreators == null)
			{
				return null;
			}

			UserCreatorFunc func;
			if (!userCreators.TryGetValue(openObject.GetType(), out func))
			{
				return null;
			}

			return func(creator, openObject, openModel, refMap, messages);
		}

		/// <summary>
		/// Fills the created object through the factory's conversion for the open object's type. False
		/// where the type has none, or its conversion left the object to the property copy.
		/// </summary>
		public bool AdditionalConversion(StructuralModelCreator creator, OpenObject openObject, object smObject, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
		{
			if (openObject == null || userConversions == null)
			{
				return false;
			}

			UserConversionFunc func;
			if (!userConversions.TryGetValue(openObject.GetType(), out func))
			{
				return false;
			}

			return func(creator, openObject, smObject, openModel, refMap, messages);
		}

		/// <summary>
		/// Checks the converted object's data through the factory's check for the open object's type; the
		/// findings go to the messages. False where the type has no check.
		/// </summary>
		public bool AdditionalConversion(StructuralModelCreator creator, OpenObject openObject, object smObject, OpenModel openModel, OpenMessages messages)
		{
			if (openObject == null || checkData == null)
			{
				return false;
			}

			CheckDataFunc func;
			if (!checkData.TryGetValue(openObject.GetType(), out func))
			{
				return false;
			}

			return func(creator, openObject, smObject, openModel, messages);
		}
	}
}
