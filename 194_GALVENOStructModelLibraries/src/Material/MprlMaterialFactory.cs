using System;
using CI.DataModel;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.WsLibCssService;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A design code's material factory: it finds a material by name in the code's MPRL tables of
	/// the material's kind (and in the tables of no code), turns it into the code's material
	/// (<see cref="MprlToolsForMaterial2"/>) and adds it to its storage's materials, as
	/// <see cref="CrossSection.CssFactory"/> adds its sections. Each code's factory makes the
	/// instances of its own material classes.
	/// </summary>
	public abstract class MprlMaterialFactory : IMaterialFactory
	{
		protected MprlMaterialFactory(IContainerStorage storage, IMprlManager mprl, CountryCode countryCode)
		{
			Storage = storage;
			Mprl = mprl;
			CountryCode = countryCode;
		}

		/// <summary>Gets the storage the new materials are added to, or null.</summary>
		public IContainerStorage Storage { get; }

		/// <summary>Gets the material library, or null (then no name is found).</summary>
		public IMprlManager Mprl { get; }

		/// <summary>Gets the code whose tables the factory searches.</summary>
		public CountryCode CountryCode { get; }

		public IMaterial CreateMatSteel(string name)
		{
			return CreateByName(name, MaterialType.Steel);
		}

		public IMaterial CreateMatWelding(string name)
		{
			return CreateByName(name, MaterialType.Weld);
		}

		public IMaterial CreateMatConcrete(string name)
		{
			return CreateByName(name, MaterialType.Concrete);
		}

		public IMaterial CreateMatBoltGrade(string name)
		{
			return CreateByName(name, MaterialType.BoltGrade);
		}

		public IMaterial CreateMatTimber()
		{
			return Add(NewMaterial(MaterialType.Timber));
		}

		/// <summary>A new, empty material of the code's class for the kind.</summary>
		public abstract IMaterial NewMaterial(MaterialType kind);

		/// <summary>The library element of the kind turned into the code's material, added to the storage.</summary>
		public IMaterial CreateMaterial(IMprlElement element, MaterialType kind)
		{
			return Add(MprlToolsForMaterial2.CreateMaterial(element, kind, this));
		}

		private IMaterial CreateByName(string name, MaterialType kind)
		{
			if (Mprl == null || string.IsNullOrEmpty(name))
			{
				return null;
			}

			MprlFilter filter = new MprlFilter { CountryCodeFilter = CountryCode, MaterialFilter = kind };
			IMprlElement element = Mprl.GetMprlElement(name, Guid.Empty, filter);
			return element == null ? null : CreateMaterial(element, kind);
		}

		private IMaterial Add(IMaterial material)
		{
			if (material != null)
			{
				Storage?.GetContainer<IMaterial>().Add(material);
			}

			return material;
		}
	}
}
