using AxisVM;
using PrideZa.Plugin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;

namespace AxisVMToIOMLib
{
	/// <summary>
	/// Makes the open model's material of one AxisVM material, of the type that the country code
	/// gives, with its strengths, and adds it to the model; the caller sets the common values.
	/// </summary>
	public partial class MaterialAxisFactory
	{
		public unsafe MaterialAxisFactory(ModelBIM modelBIM, IAxisVMMaterial* avmMaterial, CountryCode countryCode)
		{
			m_ModelBIM = modelBIM;
			m_avmMaterial = avmMaterial;
			m_countryCode = countryCode;
		}

		/// <summary>A steel where the material has a yield strength, else a concrete.</summary>
		public unsafe Material CreateMaterialGeneral(int ideaID)
		{
			return m_avmMaterial->GetFy() > 0 ? CreateMaterialSteel(ideaID) : CreateMaterialConcrete(ideaID);
		}

		public Material CreateMaterialSteel(int ideaID)
		{
			MatSteel material;
			switch (SyneLin.WsLibCssService.CodeFamilyExtensions.GetFamily(CI.Common.CountryCodeExtensions.GetCodeType(m_countryCode)))
			{
				case SyneLin.WsLibCssService.CodeFamily.AISC: { var m = new MatSteelAISC(); SetSteelAISC(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.CAN: { var m = new MatSteelCISC(); SetSteelCISC(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.AUS: { var m = new MatSteelAUS(); SetSteelAUS(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.SNIP: { var m = new MatSteelRUS(); SetSteelRUS(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.CHN: { var m = new MatSteelCHN(); SetSteelCHN(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.IND: { var m = new MatSteelIND(); SetSteelIND(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.HK: { var m = new MatSteelHKG(); SetSteelHKG(m); material = m; break; }
				default: { var m = new MatSteelEc2(); SetSteelEc2(m); material = m; break; }
			}
			return Add(material, ideaID);
		}

		public Material CreateMaterialConcrete(int ideaID)
		{
			MatConcrete material;
			switch (SyneLin.WsLibCssService.CodeFamilyExtensions.GetFamily(CI.Common.CountryCodeExtensions.GetCodeType(m_countryCode)))
			{
				case SyneLin.WsLibCssService.CodeFamily.AISC: { var m = new MatConcreteACI(); SetConcreteACI(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.CAN: { var m = new MatConcreteCAN(); SetConcreteCAN(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.AUS: { var m = new MatConcreteAUS(); SetConcreteAUS(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.SNIP: { var m = new MatConcreteRUS(); SetConcreteRUS(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.CHN: { var m = new MatConcreteCHN(); SetConcreteCHN(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.IND: { var m = new MatConcreteIND(); SetConcreteIND(m); material = m; break; }
				case SyneLin.WsLibCssService.CodeFamily.HK: { var m = new MatConcreteHKG(); SetConcreteHKG(m); material = m; break; }
				default:
					if (m_countryCode == CountryCode.SIA) { var s = new MatConcreteSIA(); SetConcreteSIA(s); material = s; }
					else { var m = new MatConcreteEc2(); SetConcreteEc2(m); material = m; }
					break;
			}
			return Add(material, ideaID);
		}

		Material Add(Material material, int ideaID)
		{
			material.Id = ideaID;
			m_ModelBIM.Model.AddObject(material);
			return material;
		}

		/// <summary>The factory holds the host's material only while it makes one.</summary>
		unsafe void ReleaseResources()
		{
			m_avmMaterial = null;
		}
	}
}
