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

		public static MaterialMprlData Copy(MaterialMprlData from)
		{
			return (MaterialMprlData)from?.MemberwiseClone();
		}
	}
}
