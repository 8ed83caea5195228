using System;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// Points at a material of the MPRL library: its name, its table, its kind and design code.
	/// </summary>
	public class MaterialMprlData
	{
		public string Name { get; set; }

		public Guid TableId { get; set; }

		public MaterialType Type { get; set; }

		public CodeType CountryCode { get; set; }

		public bool UserEdit { get; set; }

		public string UserName { get; set; }

		public MaterialType MaterialType { get => Type; set => Type = value; }

		/// <summary>The id of the project's material that points at this MPRL material (below 1 while
		/// the project has none).</summary>
		public int Id { get; set; }

		/// <summary>The material's name in the MPRL library.</summary>
		public string MprlName { get => Name; set => Name = value; }

		/// <summary>The material's table, as the MPRL navigator names it.</summary>
		public Guid GUID { get => TableId; set => TableId = value; }

		/// <summary>The material's element in its table, as the MPRL navigator names it.</summary>
		public string Version { get => Name; set => Name = value; }

		/// <summary>The picked element's library record, serialized.</summary>
		public byte[] MprlData { get; set; }

		/// <summary>The picked element's library record, as <see cref="MprlData"/>.</summary>
		public byte[] MprlElement { get => MprlData; set => MprlData = value; }

		/// <summary>
		/// A link to a material of the kind and code, to be named by the caller: no line tells a
		/// code's default material, so it names none and points at no table.
		/// </summary>
		/// <summary>The id of the project material that the identification stands for (0: none).</summary>
		public static explicit operator int(MaterialMprlData data)
		{
			return data?.Id ?? 0;
		}

		/// <summary>The identification that a library item's parameter holds in binary form.</summary>
		public static explicit operator MaterialMprlData(byte[] data)
		{
			return data == null ? null : SyneLin.Common.DataSerializer<MaterialMprlData>.ReadBIN(data);
		}

		public static MaterialMprlData DefaultMaterial(CodeType codeType, MaterialType materialType)
		{
			return new MaterialMprlData { CountryCode = codeType, Type = materialType };
		}

		public static MaterialMprlData Copy(MaterialMprlData from)
		{
			return (MaterialMprlData)from?.MemberwiseClone();
		}

		/// <summary>
		/// The steel that a new connection of the code starts with: the code's steel. No line names a
		/// code's default grade or its table, so it carries neither.
		/// </summary>
		public static MaterialMprlData DefaultSteel(CodeType code)
		{
			return new MaterialMprlData { Type = MaterialType.Steel, CountryCode = code };
		}
	}
}
