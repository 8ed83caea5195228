using System;
using System.Linq;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The operations on a single-check project's storage that do not depend on its code: its
	/// project data, concrete data and setup, and the default materials of the concrete data.
	/// </summary>
	public class SingleCheckProjectOperations
	{
		private readonly IContainerStorage storage;

		public SingleCheckProjectOperations(IContainerStorage storage)
		{
			this.storage = storage;
		}

		public IProjectData GetProjectData()
		{
			return this.storage.GetContainer<IProjectData>().FirstOrDefault();
		}

		public IProjectDataConcrete GetProjectDataConcrete()
		{
			return this.storage.GetContainer<IProjectDataConcrete>().FirstOrDefault();
		}

		public ICalculationSetup GetConcreteSetup()
		{
			return this.storage.GetContainer<ICalculationSetup>().FirstOrDefault();
		}

		public IMatReinforcement GetDefaultMatReinforcement()
		{
			return this.GetProjectDataConcrete()?.DefaultReinforcementMaterial;
		}

		/// <summary>The id of the concrete data's default material of the kind given (concrete, reinforcement or tendon steel); -1 where it has none.</summary>
		public int GetDefaultMaterialId(Type materialType)
		{
			IProjectDataConcrete data = this.GetProjectDataConcrete();
			IMaterial material = null;
			if (typeof(IMatConcrete).IsAssignableFrom(materialType))
			{
				material = data?.DefaultConcreteMaterial;
			}
			else if (typeof(IMatReinforcement).IsAssignableFrom(materialType))
			{
				material = data?.DefaultReinforcementMaterial;
			}
			else if (typeof(IMatPrestressSteel).IsAssignableFrom(materialType))
			{
				material = data?.DefaultTendonMaterial;
			}

			return material?.Id ?? -1;
		}

		/// <summary>Makes the material the concrete data's default of its kind.</summary>
		public void SetDefaultMaterial(IMaterial material)
		{
			IProjectDataConcrete data = this.GetProjectDataConcrete();
			if (material is IMatConcrete concrete)
			{
				data.DefaultConcreteMaterial = concrete;
			}
			else if (material is IMatReinforcement reinforcement)
			{
				data.DefaultReinforcementMaterial = reinforcement;
			}
			else if (material is IMatPrestressSteel tendon)
			{
				data.DefaultTendonMaterial = tendon;
			}
		}
	}
}
