using System.Collections.Generic;
using System.ComponentModel;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The loads of a section that follow the action stages of prestressing: the permanent and
	/// prestress loads of each stage's time, the tendons' stresses, the concrete's and the
	/// reinforcement's initial forces, and how each of them is given.
	/// </summary>
	public class InputLoadsActionStages : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Gets or sets how the section's initial state is determined.</summary>
		public InitialDetermination InitialDetermination { get; set; }

		/// <summary>Gets or sets how the prestressing is given.</summary>
		public PrestressInputType PrestressInputType { get; set; }

		/// <summary>Gets or sets how the concrete's initial effects are given.</summary>
		public CssEffectType CssEffectType { get; set; }

		/// <summary>Gets or sets how the reinforcement's initial state is taken.</summary>
		public ReinfInitialType ReinfInitialType { get; set; }

		/// <summary>Gets the permanent loads, one a stage's time.</summary>
		public List<InputLoad> PermanentLoad { get; } = new List<InputLoad>();

		/// <summary>Gets or sets whether the permanent loads changed since the section's loads were last built from them.</summary>
		public bool PermanentLoadChanged { get; set; }

		/// <summary>Gets the prestress loads (primary forces, restraints), one a stage's time.</summary>
		public List<InputLoad> PrestressLoad { get; } = new List<InputLoad>();

		/// <summary>Gets the tendons' stresses and anchorage zones' loads, per component and time.</summary>
		public List<InputLoadInComponent> TendonStress { get; } = new List<InputLoadInComponent>();

		/// <summary>Gets the concrete's initial forces or deformation planes, per component and time.</summary>
		public List<InputLoadInComponent> ConcreteForces { get; } = new List<InputLoadInComponent>();

		/// <summary>Gets the reinforcement's initial forces, per component and time.</summary>
		public List<InputLoadInComponent> ReinforcementForces { get; } = new List<InputLoadInComponent>();

		/// <summary>Tells the views that the property (all of them, when it is null) changed.</summary>
		public void NotifyPropertyChanged(string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
