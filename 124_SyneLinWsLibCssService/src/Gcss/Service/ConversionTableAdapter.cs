using System.Collections.Generic;
using GALVENO.StructModel.Sync;

namespace SyneLin.WsLibCssService.Gcss.Service
{
	/// <summary>
	/// The conversion table of a modeller's materials: each material of the project's dictionary,
	/// turned into the structural model's material, paired with its key.
	/// </summary>
	public class ConversionTableAdapter : MaterialContainerConversionTable
	{
		public ConversionTableAdapter(IDictionary<int, MaterialData> materials)
		{
			if (materials == null)
			{
				return;
			}

			foreach (KeyValuePair<int, MaterialData> pair in materials)
			{
				Add(pair.Key, WsSMMaterialConverter.CreateSMFromWS(pair.Value));
			}
		}
	}
}
