/*
 * Serializable project settings; only members marked DataMember are written by the data contract
 * serializer. Default fills every member explicitly, whereas the parameterless constructor leaves
 * the strings null and the numbers at zero.
 */
using GALVENO;
using GALVENO.Services.Setup;
using SyneLin.WsLibCssService;
using System.Runtime.Serialization;

namespace PrideZa.Store
{
    [DataContract]
    public class ProjectSettingsCBT : IProjectSettingsCBT
    {
        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public MaterialType ProjectType { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ProjectPath { get; set; }

        [DataMember]
        public NationalAnnexCode NationalAnnex { get; set; }

        [DataMember]
        public AmericanSubcode DesignSubcode { get; set; }

        [DataMember]
        public bool EnableFatigue { get; set; }

        [DataMember]
        public bool EnableFireResistance { get; set; }

        [DataMember]
        public int DesignWorkingTime { get; set; }

        [DataMember]
        public double RelativeHumidity { get;set; }
		/// <summary>
		/// Strings become empty rather than null, both enums take their zero value and both feature
		/// flags are off, so only the country and the material type vary between calls.
		/// </summary>
		public static ProjectSettingsCBT Default(CountryCode countryCode, MaterialType projectType)
		{
			return new ProjectSettingsCBT()
			{
				CountryCode = countryCode,
				ProjectType = projectType,
				Name = string.Empty,
				Description = string.Empty,
				ProjectPath = string.Empty,
				NationalAnnex = default(NationalAnnexCode),
				DesignSubcode = default(AmericanSubcode),
				EnableFatigue = false,
				EnableFireResistance = false,
				DesignWorkingTime = 50,
				RelativeHumidity = 0.65
			};
		}
	}
}
