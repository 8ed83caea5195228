/*
 * Holds the status of a slab picture as typed properties on top of a
 * UrClientComplex<SlabPictureStatusData> base. The class has no fields of its own. Every getter
 * and setter goes through the base's GetProperty and SetProperty, keyed by a string equal to the
 * property's own name. Renaming a property therefore leaves its stored key unchanged unless both
 * string literals are edited too.
 */
using SyneLin.Common;
using SlabModeler.DataProviderService;
using SlabModeler.DataProviderService.Data;

namespace SlabModeler
{
	/// <summary>
	/// SlabPictureStatusData is only passed on as the base's type argument; this class adds nothing
	/// but typed accessors.
	/// </summary>
	public class StatusWrapper : UrClientComplex<SlabPictureStatusData>
	{
		/// <summary>
		/// This is the class's only constructor, so every instance passes UrClientType.NoSerialize
		/// to the base.
		/// </summary>
		public StatusWrapper ()
			: base (UrClientType.NoSerialize)
		{
		}

		/// <summary>
		/// The getter and setter must use the same key string; if they differed, writes would go to
		/// one entry while reads came from another.
		/// </summary>
		public UI_Status UI_Status
		{
			get
			{
				return this.GetProperty<UI_Status> ("UI_Status");
			}
			set
			{
				this.SetProperty<UI_Status> ("UI_Status", value);
			}
		}

		public UI_StatusGroupe UI_StatusGroupe
		{
			get
			{
				return this.GetProperty<UI_StatusGroupe> ("UI_StatusGroupe");
			}
			set
			{
				this.SetProperty<UI_StatusGroupe> ("UI_StatusGroupe", value);
			}
		}

		/// <summary>
		/// No range check is done here, so zero or negative ids reach the base unchanged.
		/// </summary>
		public int ActualId
		{
			get
			{
				return this.GetProperty<int> ("ActualId");
			}
			set
			{
				this.SetProperty<int> ("ActualId", value);
			}
		}

		/// <summary>
		/// Read and written as a bool under its own key, separate from the drawing flags and
		/// result-type selections below.
		/// </summary>
		public bool IsCalculate
		{
			get
			{
				return this.GetProperty<bool> ("IsCalculate");
			}
			set
			{
				this.SetProperty<bool> ("IsCalculate", value);
			}
		}

		public FlagFemDrawing FlagFemDrawing
		{
			get
			{
				return this.GetProperty<FlagFemDrawing> ("FlagFemDrawing");
			}
			set
			{
				this.SetProperty<FlagFemDrawing> ("FlagFemDrawing", value);
			}
		}

		public FlagModelDrawing FlagModelDrawing
		{
			get
			{
				return this.GetProperty<FlagModelDrawing> ("FlagModelDrawing");
			}
			set
			{
				this.SetProperty<FlagModelDrawing> ("FlagModelDrawing", value);
			}
		}

		public TypeResults TypeResults
		{
			get
			{
				return this.GetProperty<TypeResults> ("TypeResults");
			}
			set
			{
				this.SetProperty<TypeResults> ("TypeResults", value);
			}
		}

		public TypeExtremeMinMax TypeExtremeMinMax
		{
			get
			{
				return this.GetProperty<TypeExtremeMinMax> ("TypeExtremeMinMax");
			}
			set
			{
				this.SetProperty<TypeExtremeMinMax> ("TypeExtremeMinMax", value);
			}
		}

		public TypeIntenzityReaction TypeIntenzityReaction
		{
			get
			{
				return this.GetProperty<TypeIntenzityReaction> ("TypeIntenzityReaction");
			}
			set
			{
				this.SetProperty<TypeIntenzityReaction> ("TypeIntenzityReaction", value);
			}
		}

		public TypeIntenzity TypeIntenzity
		{
			get
			{
				return this.GetProperty<TypeIntenzity> ("TypeIntenzity");
			}
			set
			{
				this.SetProperty<TypeIntenzity> ("TypeIntenzity", value);
			}
		}

		public TypeForces TypeForces
		{
			get
			{
				return this.GetProperty<TypeForces> ("TypeForces");
			}
			set
			{
				this.SetProperty<TypeForces> ("TypeForces", value);
			}
		}

		public TypeDeformations TypeDeformations
		{
			get
			{
				return this.GetProperty<TypeDeformations> ("TypeDeformations");
			}
			set
			{
				this.SetProperty<TypeDeformations> ("TypeDeformations", value);
			}
		}

		public TypeReactions TypeReactions
		{
			get
			{
				return this.GetProperty<TypeReactions> ("TypeReactions");
			}
			set
			{
				this.SetProperty<TypeReactions> ("TypeReactions", value);
			}
		}

		public ClassResults ClassResults
		{
			get
			{
				return this.GetProperty<ClassResults> ("ClassResults");
			}
			set
			{
				this.SetProperty<ClassResults> ("ClassResults", value);
			}
		}

		/// <summary>
		/// Any integer, including zero or a negative count, is stored as given.
		/// </summary>
		public int CountIsobandsPalette
		{
			get
			{
				return this.GetProperty<int> ("CountIsobandsPalette");
			}
			set
			{
				this.SetProperty<int> ("CountIsobandsPalette", value);
			}
		}

		/// <summary>
		/// LoadCase and LoadGroup use separate keys, so setting one never changes the other.
		/// </summary>
		public int LoadCase
		{
			get
			{
				return this.GetProperty<int> ("LoadCase");
			}
			set
			{
				this.SetProperty<int> ("LoadCase", value);
			}
		}

		public int LoadGroup
		{
			get
			{
				return this.GetProperty<int> ("LoadGroup");
			}
			set
			{
				this.SetProperty<int> ("LoadGroup", value);
			}
		}

		public int Segment
		{
			get
			{
				return this.GetProperty<int> ("Segment");
			}
			set
			{
				this.SetProperty<int> ("Segment", value);
			}
		}

		public int PolyLine
		{
			get
			{
				return this.GetProperty<int> ("PolyLine");
			}
			set
			{
				this.SetProperty<int> ("PolyLine", value);
			}
		}

		public int TendonLibrary
		{
			get
			{
				return this.GetProperty<int> ("TendonLibrary");
			}
			set
			{
				this.SetProperty<int> ("TendonLibrary", value);
			}
		}

		/// <summary>
		/// Tendon and TendonLibrary are stored independently; nothing here checks that one matches
		/// the other.
		/// </summary>
		public int Tendon
		{
			get
			{
				return this.GetProperty<int> ("Tendon");
			}
			set
			{
				this.SetProperty<int> ("Tendon", value);
			}
		}

		/// <summary>
		/// Stored as a double with no validation, so zero, negative or NaN values reach the base
		/// unchanged.
		/// </summary>
		public double TendonPresenterScale
		{
			get
			{
				return this.GetProperty<double> ("TendonPresenterScale");
			}
			set
			{
				this.SetProperty<double> ("TendonPresenterScale", value);
			}
		}
	}
}
