namespace GALVENO.StructModel
{
	/// <summary>
	/// The settings that a structural model keeps by name among its storage's named objects (051's
	/// ProjectService marks the reinforced section template the model uses so), stored with the
	/// model's other changes.
	/// </summary>
	public sealed class StructuralModelSettings
	{
		private readonly IStructuralModel model;

		public StructuralModelSettings(IStructuralModel model)
		{
			this.model = model;
		}

		public bool TryGetValue<T>(string name, out T value)
		{
			if (model.ContainerStorage.NamedInstanceMap.TryGetValue(name, out object stored) && stored is T typed)
			{
				value = typed;
				return true;
			}

			value = default;
			return false;
		}

		public void SetValue(string name, object value)
		{
			model.ContainerStorage.NamedInstanceMap[name] = value;
		}

		public void Save()
		{
			model.ContainerStorage.Commit();
		}
	}
}
