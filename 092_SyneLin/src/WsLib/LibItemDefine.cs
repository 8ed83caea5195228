using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace SyneLin.WsLib
{
	/// <summary>
	/// The definition of the parameters of a library item (a connection operation, a code setup, a material):
	/// the rows that its property grid shows (<see cref="Define"/>) and the data that a new item starts with
	/// (<see cref="InitData"/>). The items write it in their CreateMyDefine, one Add call a parameter.
	/// A library service hands it to its clients whole (OpenLibItem).
	/// </summary>
	[DataContract]
	public class LibItemDefine
	{
		/// <summary>Initializes a new instance of the <see cref="LibItemDefine"/> class with no parameters.</summary>
		public LibItemDefine()
		{
			this.Define = new List<DefineRec>();
			this.InitData = new LibItemData { Data = new Dictionary<int, DataRec>() };
		}

		/// <summary>Gets a new definition with no parameters, for an item to add its own to.</summary>
		public static LibItemDefine Empty => new LibItemDefine();

		/// <summary>Gets or sets the id of the library item that the definition was opened for (Guid.Empty for none).</summary>
		[DataMember]
		public Guid ItemId { get; set; }

		/// <summary>Gets the parameters, in the order that the property grid shows them.</summary>
		[DataMember]
		public List<DefineRec> Define { get; private set; }

		/// <summary>Gets the data of a new item: the default value of each parameter.</summary>
		[DataMember]
		public LibItemData InitData { get; private set; }

		/// <summary>Adds a group header.</summary>
		public void AddGroupe(int id, string header, string description = null)
		{
			this.AddRec(id, nameof(TypeValue.Header), header, description, TypeUnit.None);
		}

		/// <summary>Adds a number, kept in the base unit of its kind and shown in the unit chosen for it.</summary>
		public void AddDouble(int id, string header, string description, double value, TypeUnit unit = TypeUnit.None, string valueConverter = null, string converterParameter = null)
		{
			this.AddRec(id, nameof(TypeValue.Double), header, description, unit, valueConverter, converterParameter);
			this.InitData.WriteDouble(id, value);
		}

		/// <summary>Adds a whole number.</summary>
		public void AddInt(int id, string header, string description = null, int value = 0)
		{
			this.AddRec(id, nameof(TypeValue.Int), header, description, TypeUnit.None);
			this.InitData.WriteInt(id, value);
		}

		/// <summary>Adds a yes or no.</summary>
		public void AddBool(int id, string header, string description, bool setDefault)
		{
			this.AddRec(id, nameof(TypeValue.Bool), header, description, TypeUnit.None);
			this.InitData.WriteBool(id, setDefault);
		}

		/// <summary>Adds a text; a converter (its type as "assembly type") shows and reads it.</summary>
		public void AddString(int id, string header, string description, string value = "", TypeUnit unit = TypeUnit.None, string valueConverter = null, string converterParameter = null)
		{
			this.AddRec(id, nameof(TypeValue.String), header, description, unit, valueConverter, converterParameter);
			this.InitData.WriteString(id, value);
		}

		/// <summary>
		/// Adds a choice of the values of an enumeration, with the names shown for them; without
		/// <paramref name="choices"/>, every value of the enumeration under its own name.
		/// </summary>
		public void AddEnum<T>(int id, string header, string description, T value, IEnumerable<EnumRec<T>> choices = null)
		{
			var rec = this.AddRec(id, nameof(TypeValue.Combo), header, description, TypeUnit.None);
			choices ??= Enum.GetValues(typeof(T)).Cast<T>().Select(v => new EnumRec<T>(v, v.ToString()));
			rec.EnumDef = choices.Select(c => new EnumRec<string>(Convert.ToString(c.Value), c.Name)).ToList();
			// The grid shows a list of choices (Combo); the item's record holds an enum value, of the
			// kind the connection's data keep enums by (Type "Enum", TypeValue.Enum).
			this.InitData.Data[id].Type = nameof(TypeValue.Enum);
			this.InitData.Data[id].TypeValue = TypeValue.Enum;
			this.InitData.WriteEnum(id, value);
		}

		/// <summary>
		/// Adds an object that an editor of its own shows (the property grid hands it to the item's
		/// ParseUnknownParam); its record is of the object kind (XmlObject), which the connection tools read
		/// operations' members, cross-sections, bolts, materials and welds by; the callers' <paramref name="b"/>
		/// flag names it XmlObject or, false, XSPECIAL: one kind.
		/// </summary>
		public void AddObject<T>(int id, string header, string description, T value, bool b = true, TypeUnit unit = TypeUnit.None, byte[] obj = null)
			where T : class, new()
		{
			var rec = this.AddRec(id, typeof(T).Name, header, description, unit);
			rec.TypeOf = typeof(T);
			rec.Setup = obj;
			this.InitData.Data[id].TypeName = typeof(T).FullName;
			this.InitData.Data[id].TypeValue = b ? TypeValue.XmlObject : TypeValue.XSPECIAL;
			this.InitData.WriteObject(id, value);
		}

		/// <summary>Adds to the data of an item the parameters that it lacks, with their default values.</summary>
		public void Synchronize(LibItemData data)
		{
			foreach (int id in this.InitData.Data.Keys)
			{
				this.SynchronizeOneID(data, id);
			}
		}

		/// <summary>Adds one parameter to the data of an item that lacks it, with its default value.</summary>
		public void SynchronizeOneID(LibItemData data, int id)
		{
			if (data.Data == null)
			{
				data.Data = new Dictionary<int, DataRec>();
			}

			if (!data.Data.ContainsKey(id) && this.InitData.Data.TryGetValue(id, out DataRec rec))
			{
				data.Data[id] = new DataRec(rec);
			}
		}

		private DefineRec AddRec(int id, string type, string header, string description, TypeUnit unit, string valueConverter = null, string converterParameter = null)
		{
			var rec = new DefineRec
			{
				Id = id,
				Type = type,
				Header = header,
				Description = description,
				Unit = (int)unit,
				ValueConverter = valueConverter,
				ConverterParameter = converterParameter,
			};
			this.Define.Add(rec);
			if (type != nameof(TypeValue.Header))
			{
				this.InitData.Data[id] = new DataRec { Id = id, DefineId = id, Name = header, Type = type, TypeValue = Enum.TryParse(type, out TypeValue kind) ? kind : TypeValue.Unknown };
			}

			return rec;
		}
	}
}
