using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A national annex of a code setup: the annex values that the setup attaches to its own values
	/// of the same Id when the strategy is set.
	/// </summary>
	[Serializable]
	public abstract class NadStrategy
	{
		protected NadValueBase[] values;

		/// <summary>The annex this strategy gives the values of.</summary>
		public abstract NationalAnnexCode AnnexCode { get; }

		public NadValueBase[] Values
		{
			get { return this.values ?? new NadValueBase[0]; }
		}

		/// <summary>Sets every annex value back to the annex's own.</summary>
		public abstract void RestoreValues();

		/// <summary>Checks the values and mends those out of their bounds.</summary>
		public abstract void CheckValues();
	
		/// <summary>
		/// The annex values as an XML element named after the strategy's type: each value under its
		/// id, whether it is active, and the value written by a serializer of its type.
		/// </summary>
		public virtual XElement WriteXElement(XmlSerializer ser)
		{
			XElement element = new XElement(this.GetType().Name);
			foreach (NadValueBase value in this.Values.Where(v => v != null && v.ValueObject != null))
			{
				element.Add(new XElement("Value", new XAttribute("Id", value.Id), new XAttribute("IsActive", value.IsActive), CalculationSetup.WriteObject(value.ValueObject)));
			}

			return element;
		}

		/// <summary>
		/// Reads the annex values that <see cref="WriteXElement"/> wrote, from the element of this
		/// strategy's type in the given one; values of ids the strategy has not are passed over.
		/// </summary>
		public virtual void ReadXElement(XElement source, XmlSerializer ser)
		{
			XElement element = CalculationSetup.FindElement(source, this.GetType().Name);
			if (element == null)
			{
				return;
			}

			foreach (XElement item in element.Elements("Value"))
			{
				int id = (int)item.Attribute("Id");
				NadValueBase value = this.Values.FirstOrDefault(v => v != null && v.Id == id);
				if (value == null)
				{
					continue;
				}

				XAttribute active = item.Attribute("IsActive");
				if (active != null)
				{
					value.IsActive = (bool)active;
				}

				if (item.Elements().Any())
				{
					value.ValueObject = CalculationSetup.ReadObject(item.Elements().First(), value.ValueType);
				}
			}
		}
	}
}
