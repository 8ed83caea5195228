using System;
using System.Linq;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The base of the creators of a section's reinforcement: the section (and its component) they
	/// work on, how it is turned in the member, the materials of the bars and stirrups, and the code
	/// limits they take (the least mandrel diameter, the greatest stirrup spacing, the least bar
	/// spacing).
	/// </summary>
	public abstract class ReinfCreatorSectBase
	{
		/// <summary>Gets the section the reinforcement is made in.</summary>
		public IReinforcedSection ReinfSection { get; private set; }

		/// <summary>Gets the index of the component of the cross-section the reinforcement is laid in.</summary>
		public int ComponentIndex { get; private set; }

		/// <summary>Gets the turning of the section in the member (radians).</summary>
		public double LcsRotation { get; private set; }

		/// <summary>Gets the control that brings materials of the library into the project.</summary>
		public IMprlItemToProjectControl MprlControler { get; private set; }

		/// <summary>Gets the member the section is checked on.</summary>
		public ICheckMember CheckMember { get; private set; }

		/// <summary>Gets whether the check runs as a program of its own.</summary>
		public bool StandaloneRcs { get; private set; }

		/// <summary>Gets or sets the setup of the design code.</summary>
		public ICalculationSetup ConcSetup { get; set; }

		public IMaterial LongReinfMaterial { get; set; }

		public IMaterial StirrupMaterial { get; set; }

		public IMaterial TendonMaterial { get; set; }

		private Func<IReinforcedSection, ReinfCreatorSectBase, bool> designReinforcement;

		protected Func<double, double?> MinMandrelDiameter { get; private set; }

		protected Func<double, double, double, double, bool, double?> MaxShearReinfDistance { get; private set; }

		protected Func<double, IMaterial, int, double?> MinLongReinfDistance { get; private set; }

		/// <summary>
		/// Takes the section and its component to reinforce with the code's limits; false (nothing
		/// taken) where the creator does not suit the component's shape.
		/// </summary>
		public bool SetReinfSectionAndComponent(IReinforcedSection reinfSection, int cssLibrary, double lcsRotation, IMprlItemToProjectControl mprlControler, Func<double, double?> scaleIn0Request, Func<double, double, double, double, bool, double?> scaleAngleRequest, Func<double, IMaterial, int, double?> scaleMatRequest, ICheckMember checkMember, bool boundaryReinferment)
		{
			if (reinfSection?.CrossSection == null || cssLibrary < 0 || cssLibrary >= reinfSection.CrossSection.Components.Count || !this.SuitsComponent(reinfSection.CrossSection.Components.ElementAt(cssLibrary)))
			{
				return false;
			}

			this.ReinfSection = reinfSection;
			this.ComponentIndex = cssLibrary;
			this.LcsRotation = lcsRotation;
			this.MprlControler = mprlControler;
			this.MinMandrelDiameter = scaleIn0Request;
			this.MaxShearReinfDistance = scaleAngleRequest;
			this.MinLongReinfDistance = scaleMatRequest;
			this.CheckMember = checkMember;
			this.StandaloneRcs = boundaryReinferment;
			return true;
		}

		/// <summary>Takes the section to lay tendons or ducts in, over its first component, with no code limits.</summary>
		public bool SetReinfSectionAndComponent(IReinforcedSection reinfSection, double lcsRotation)
		{
			return this.SetReinfSectionAndComponent(reinfSection, 0, lcsRotation, null, null, null, null, null, false);
		}

		/// <summary>
		/// Makes the reinforcement in the section, in place of what it had where clear is set, and
		/// gives what it found against the code's rules (the caller shows them as a warning).
		/// </summary>
		public abstract INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear);

		/// <summary>Gets what the last design found against the code's rules (null before a design).</summary>
		public INonConformityInSection NonConformity { get; protected set; }

		/// <summary>Gets whether a design can run: the design of the section's reinforcement is switched on and allowed.</summary>
		public bool IsDesignAvailable
		{
			get { return this.designReinforcement != null; }
		}

		/// <summary>Gets or sets whether the reinforcement as the creator now holds it was designed (an input changed since clears it).</summary>
		public bool IsDesignCalculated { get; set; }

		/// <summary>
		/// Takes the design of the section's reinforcement: whether the reinforcement this creator lays
		/// in the given section carries the loads of the chosen sections.
		/// </summary>
		public void SetDesignReinforcementFunc(Func<IReinforcedSection, ReinfCreatorSectBase, bool> designReinforcement)
		{
			this.designReinforcement = designReinforcement;
		}

		/// <summary>
		/// Designs the reinforcement: lays it in a copy of the section and, while the copy does not
		/// carry the loads, takes the creator's next, stronger reinforcement (<see cref="IncreaseReinforcement"/>);
		/// true where a reinforcement that carries them was found. The section itself is not changed.
		/// </summary>
		public virtual bool StartDesign()
		{
			this.IsDesignCalculated = false;
			this.NonConformity = null;
			IReinforcedSection original = this.ReinfSection;
			if (this.designReinforcement == null || original?.CrossSection == null)
			{
				return false;
			}

			try
			{
				do
				{
					IReinforcedSection copy = original.Clone();
					this.ChangeReinforcedSection(copy);
					this.NonConformity = this.CreateReinforcement(this.ConcSetup, true);
					if (this.designReinforcement(copy, this))
					{
						this.IsDesignCalculated = true;
						this.OnDesigned();
						break;
					}

					this.ChangeReinforcedSection(original);
				}
				while (this.IncreaseReinforcement());
			}
			finally
			{
				this.ChangeReinforcedSection(original);
			}

			return this.IsDesignCalculated;
		}

		/// <summary>Makes the reinforcement one step stronger for the design; false where it can grow no more (the default: a creator that doesn't grow its reinforcement).</summary>
		protected virtual bool IncreaseReinforcement()
		{
			return false;
		}

		/// <summary>Takes what the design found (called once a reinforcement carries the loads).</summary>
		protected virtual void OnDesigned()
		{
		}

		/// <summary>Points the creator at another section (a copy to preview the reinforcement in).</summary>
		public void ChangeReinforcedSection(IReinforcedSection reinfSection)
		{
			this.ReinfSection = reinfSection;
		}

		/// <summary>Hands this creator's section, component, turning, controller, code limits and member on to a creator of one of its layers.</summary>
		protected bool HandOn(ReinfCreatorSectBase layer)
		{
			layer.ConcSetup = this.ConcSetup;
			return layer.SetReinfSectionAndComponent(this.ReinfSection, this.ComponentIndex, this.LcsRotation, this.MprlControler, this.MinMandrelDiameter, this.MaxShearReinfDistance, this.MinLongReinfDistance, this.CheckMember, this.StandaloneRcs);
		}

		/// <summary>The component's outline edge whose middle lies lowest (<paramref name="lowest"/>) or highest; -1 without one.</summary>
		protected int FindEdge(bool lowest)
		{
			var outline = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex)?.Geometry?.Outline;
			if (outline == null)
			{
				return -1;
			}

			int found = -1;
			double best = 0;
			System.Windows.Point begin = outline.StartPoint;
			for (int i = 0; i < outline.Segments.Count; i++)
			{
				System.Windows.Point end = outline.Segments[i].EndPoint;
				double middle = (begin.Y + end.Y) / 2 * (lowest ? 1 : -1);
				if (found < 0 || middle < best - 1e-9)
				{
					found = i;
					best = middle;
				}

				begin = end;
			}

			return found;
		}

		/// <summary>Whether the creator can reinforce the component.</summary>
		protected abstract bool SuitsComponent(GALVENO.StructModel.Libraries.CrossSection.ICssComponent component);
	}
}
