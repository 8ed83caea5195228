using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using CI.DataModel;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// Base of the code setups: the setup's values in an array indexed by the setup's value ids,
	/// read and written by the typed GetValue and SetValue of each setup, and the setup's
	/// non-conformities.
	/// </summary>
	[Serializable]
	public abstract class CalculationSetup : ElementBase, ICalculationSetup
	{
		protected SetupValueBase[] values;

		/// <summary>The setup's values, each at its id.</summary>
		public SetupValueBase[] ValuesArray
		{
			get { return this.values; }
		}

		/// <summary>The setup's values, each at its id (the values a presenter lists).</summary>
		public SetupValueBase[] Values
		{
			get { return this.values; }
		}

		/// <summary>The non-conformities the checks of this setup may report.</summary>
		public INonConformitySetup NonConformity { get; set; }

		/// <summary>Sets every value back to the code's default.</summary>
		public abstract void RestoreValues();

		/// <summary>Checks the values and mends those out of their bounds.</summary>
		public abstract void CheckValues();

		/// <summary>False where the licence does not allow the chosen annex (the setup then falls back).</summary>
		public abstract bool TestAnnexLicences();

		public abstract void UpdateConcreteSetup(object projectData, object projectDataService);

		/// <summary>A copy with copies of the values, so that changing one setup leaves the other.</summary>
		public override object Clone()
		{
			CalculationSetup copy = (CalculationSetup)base.Clone();
			if (this.values != null)
			{
				copy.values = (SetupValueBase[])this.values.Clone();
				for (int i = 0; i < copy.values.Length; i++)
				{
					copy.values[i] = this.values[i]?.Copy();
				}
			}

			return copy;
		}

		// The setups of codes with national annexes (SetupValueEc) override these; a setup of plain
		// values (SetupValue) reads and writes them here, and a change notifies the setup.
		protected virtual void GetValue(int inx, out bool value) => this.GetValue<bool>(inx, out value);

		protected virtual void SetValue(int inx, bool value) => this.SetValue<bool>(inx, value);

		protected virtual void GetValue(int inx, out short value) => this.GetValue<short>(inx, out value);

		protected virtual void SetValue(int inx, short value) => this.SetValue<short>(inx, value);

		protected virtual void GetValue(int inx, out int value) => this.GetValue<int>(inx, out value);

		protected virtual void SetValue(int inx, int value) => this.SetValue<int>(inx, value);

		protected virtual void GetValue(int inx, out long value) => this.GetValue<long>(inx, out value);

		protected virtual void SetValue(int inx, long value) => this.SetValue<long>(inx, value);

		protected virtual void GetValue(int inx, out float value) => this.GetValue<float>(inx, out value);

		protected virtual void SetValue(int inx, float value) => this.SetValue<float>(inx, value);

		protected virtual void GetValue(int inx, out double value) => this.GetValue<double>(inx, out value);

		protected virtual void SetValue(int inx, double value) => this.SetValue<double>(inx, value);

		protected virtual void GetValue<T>(int inx, out T value)
		{
			value = ((SetupValue<T>)this.values[inx]).Value;
		}

		protected virtual void SetValue<T>(int inx, T value)
		{
			((SetupValue<T>)this.values[inx]).Value = value;
			this.NotifyAllChanges();
		}
	
		/// <summary>
		/// The setup as an XML element named after its type: each value's own (code) value under its
		/// id, written by a serializer of the value's type (a given serializer is not needed).
		/// </summary>
		public virtual XElement WriteXElement(XmlSerializer ser)
		{
			XElement element = new XElement(this.GetType().Name);
			if (this.values != null)
			{
				foreach (SetupValueBase value in this.values.Where(v => v != null))
				{
					object own = value is SetupValueBaseEc ec ? ec.GeneralValueObject : value.ValueObject;
					if (own != null)
					{
						element.Add(new XElement("Value", new XAttribute("Id", value.Id), WriteObject(own)));
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Reads the values that <see cref="WriteXElement"/> wrote, from the element of this setup's
		/// type in the given one (or the given one itself); a value keeps its type, ids the setup has
		/// not are passed over.
		/// </summary>
		public virtual void ReadXElement(XElement source, XmlSerializer ser)
		{
			XElement element = FindElement(source, this.GetType().Name);
			if (element == null || this.values == null)
			{
				return;
			}

			foreach (XElement item in element.Elements("Value"))
			{
				int id = (int)item.Attribute("Id");
				if (id < 0 || id >= this.values.Length || this.values[id] == null)
				{
					continue;
				}

				SetupValueBaseEc ec = this.values[id] as SetupValueBaseEc;
				object own = ec != null ? ec.GeneralValueObject : this.values[id].ValueObject;
				if (own == null || !item.Elements().Any())
				{
					continue;
				}

				object read = ReadObject(item.Elements().First(), own.GetType());
				if (ec != null)
				{
					ec.GeneralValueObject = read;
				}
				else
				{
					this.values[id].ValueObject = read;
				}
			}

			this.NotifyAllChanges();
		}

		/// <summary>The element of the given name: the source itself or the first of its descendants.</summary>
		internal static XElement FindElement(XElement source, string name)
		{
			if (source == null)
			{
				return null;
			}

			return source.Name.LocalName == name ? source : source.Descendants(name).FirstOrDefault();
		}

		/// <summary>A value as XML, by a serializer of its type.</summary>
		internal static XElement WriteObject(object value)
		{
			XDocument document = new XDocument();
			using (var writer = document.CreateWriter())
			{
				new XmlSerializer(value.GetType()).Serialize(writer, value);
			}

			return document.Root;
		}

		/// <summary>A value of the given type from the XML that <see cref="WriteObject"/> wrote.</summary>
		internal static object ReadObject(XElement element, Type type)
		{
			using (var reader = element.CreateReader())
			{
				return new XmlSerializer(type).Deserialize(reader);
			}
		}
	}
}
