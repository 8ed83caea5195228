using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// A reference from one object of the open model to another: the type's name and the id are
	/// saved, the object itself is found again through <see cref="OpenModel.GetItem"/>.
	/// </summary>
	public class ReferenceElement
	{
		private OpenElementId element;

		public ReferenceElement()
		{
		}

		public ReferenceElement(OpenElementId element)
		{
			Element = element;
		}

		public string TypeName { get; set; }

		public int Id { get; set; }

		[XmlIgnore]
		public string ElementType => TypeName;

		[XmlIgnore]
		public OpenElementId Element
		{
			get => element;
			set
			{
				element = value;
				if (value != null)
				{
					TypeName = value.GetType().Name;
					Id = value.Id;
				}
			}
		}
	}
}
