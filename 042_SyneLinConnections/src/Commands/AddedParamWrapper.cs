/*
 * Presents an added-member parameter set (`src`) as read-only segment, beam and connection-part
 * data. Most getters forward straight to `src`. Others return fixed values (zero eccentricities,
 * `DirectionVector` placement, `AllDirActive` ends, support code 0, alignment `None`) or throw.
 * `Length` and `InsertPointOnRefLine` are derived from `src.HcsPosition` and `src.Length`.
 * Subclasses must supply `DirVect`, `RigidLink` and `RotationRx`, which feed the direction,
 * rigid-link and rotation members. Apart from `AngleAlpha`, `AngleBeta` and the abstract
 * `RotationRx`, every setter throws, so this object's only writable state is the two angles.
 */
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	public abstract class AddedParamWrapper : ICreateSegmentParam, IBeamProperties, IConnectionPartData
	{
		/// <summary>
		/// Set once by the constructor without a null check; a null source makes every forwarding
		/// getter fail with a NullReferenceException.
		/// </summary>
		protected IAddedMemberParam src;

		/// <summary>
		/// Backing store for `AngleAlpha`; together with `angleBeta`, this is the only state held
		/// here besides `src`, and both start at 0.
		/// </summary>
		private double angleAlpha;

		private double angleBeta;

		public int OperationId
		{
			get
			{
				// Adds a fixed offset to the source operation id, e.g. source id 5 reads as
				// 1073741829; a source id near `int.MaxValue` would overflow the sum.
				return src.OperationId + 1073741824;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public string Name
		{
			get
			{
				return src.OperationName;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public string OriginalModelId
		{
			get
			{
				return src.OriginalModelId;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public string CrossSectionType
		{
			get
			{
				return src.ProfileName;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		/// <summary>
		/// This property has no value in this wrapper: reading it throws just like writing, and so
		/// do `CssHeight`, `FlangeThickness` and `WebThickness`.
		/// </summary>
		public double CssWidth
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double CssHeight
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double FlangeThickness
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double WebThickness
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public string MaterialName
		{
			get
			{
				// Returns null instead of forwarding anything from `src`.
				return null;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double InsertPointOnRefLine
		{
			get
			{
				// Returns the start position as a fraction of the extended length, e.g.
				// HcsPosition 0.2 and src.Length 0.8 give Length 1.0 and ratio 0.2; a zero length
				// (no division) or a HcsPosition equal to it within 1e-6 gives 0.
				if (CheckHelper.IsZero(((ICreateSegmentParam)this).Length, 1E-09) || MathHelper.IsEqual(src.HcsPosition, ((ICreateSegmentParam)this).Length, 1E-06))
				{
					return 0.0;
				}
				return src.HcsPosition / ((ICreateSegmentParam)this).Length;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double RigidLinkX
		{
			get
			{
				// `RigidLink` is re-evaluated by the subclass on every component read.
				return RigidLink.X;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double RigidLinkY
		{
			get
			{
				return RigidLink.Y;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double RigidLinkZ
		{
			get
			{
				return RigidLink.Z;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public PlacementDefinitionType PlacementDefinition
		{
			get
			{
				// Fixed regardless of `src`, while the LCS Y and Z vector components below are
				// forwarded unchanged.
				return PlacementDefinitionType.DirectionVector;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double LCSYVectX
		{
			get
			{
				return src.LcsYVectX;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double LCSYVectY
		{
			get
			{
				return src.LcsYVectY;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double LCSYVectZ
		{
			get
			{
				return src.LcsYVectZ;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double LCSZVectX
		{
			get
			{
				return src.LcsZVectX;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double LCSZVectY
		{
			get
			{
				return src.LcsZVectY;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double LCSZVectZ
		{
			get
			{
				return src.LcsZVectZ;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double DirVectX
		{
			get
			{
				// `DirVect` is evaluated again for each component, so `GetDirVector` triggers it
				// three times.
				Vector3D dirVector = DirVect;
				return dirVector.X;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double DirVectY
		{
			get
			{
				Vector3D dirVector = DirVect;
				return dirVector.Y;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double DirVectZ
		{
			get
			{
				Vector3D dirVector = DirVect;
				return dirVector.Z;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double AngleAlpha
		{
			get
			{
				return angleAlpha;
			}
			set
			{
				angleAlpha = value;
			}
		}

		public double AngleBeta
		{
			get
			{
				return angleBeta;
			}
			set
			{
				angleBeta = value;
			}
		}

		public double EccentricityBeginX
		{
			get
			{
				// All six eccentricity components are fixed at zero.
				return 0.0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double EccentricityBeginY
		{
			get
			{
				return 0.0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double EccentricityBeginZ
		{
			get
			{
				return 0.0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double EccentricityEndX
		{
			get
			{
				return 0.0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double EccentricityEndY
		{
			get
			{
				return 0.0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double EccentricityEndZ
		{
			get
			{
				return 0.0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		protected abstract Vector3D DirVect
		{
			get;
		}

		public double Length
		{
			get
			{
				// Measured from HcsPosition rather than from the member start, e.g. HcsPosition
				// 0.2 plus src.Length 0.8 gives 1.0; `InsertPointOnRefLine` and
				// `ValidateRigidLinkOnPlate` both depend on this sum.
				return src.HcsPosition + src.Length;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public int SupportCode
		{
			get
			{
				return 0;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public BeamSegmentEndFlags SegmentEndBehavior
		{
			get
			{
				return BeamSegmentEndFlags.AllDirActive;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		/// <summary>
		/// Exposes the wrapped instance itself.
		/// </summary>
		public IAddedMemberParam SourceParam => src;

		public abstract double RotationRx
		{
			get;
			set;
		}

		public double TheoreticalLengthY
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public double TheoreticalLengthZ
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public bool MirrorZ
		{
			get
			{
				return src.MirrorZ;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public bool MirrorY
		{
			get
			{
				return src.MirrorY;
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		protected abstract IPoint3D RigidLink
		{
			get;
		}

		internal AddedParamWrapper(IAddedMemberParam from)
		{
			src = from;
		}

		public System.Windows.Media.Media3D.Vector3D GetDirVector()
		{
			// Builds a WPF Media3D vector, a different type from the CI.Geometry3D vector returned
			// by `DirVect`, from the three interface components.
			return new System.Windows.Media.Media3D.Vector3D(((ICreateSegmentParam)this).DirVectX, ((ICreateSegmentParam)this).DirVectY, ((ICreateSegmentParam)this).DirVectZ);
		}

		internal virtual void ValidateRigidLinkOnPlate()
		{
			// Throws when the component is not an `IPlate` (a null component included) or when the
			// extended length is zero within 1e-9; otherwise it returns without changing anything.
			if (!(src.Component is IPlate) || CheckHelper.IsZero(((ICreateSegmentParam)this).Length, 1E-09))
			{
				throw ExceptionHelper.Invalid_Job();
			}
		}

		public double ForceAbsPosition
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		public ForcesIn ForceIn
		{
			get
			{
				throw ExceptionHelper.SetNotSupported();
			}
			set
			{
				throw ExceptionHelper.SetNotSupported();
			}
		}

		/// <summary>
		/// Reading `IsActive` or any aligned-plate member throws, while `Alignment` itself reports
		/// `None`.
		/// </summary>
		public bool IsActive => throw ExceptionHelper.SetNotSupported();

		public AlignmentType Alignment => AlignmentType.None;

		public int AlignedPlateIndex => throw ExceptionHelper.SetNotSupported();

		public PlateIndexOfMember AlignedToPlate => throw ExceptionHelper.SetNotSupported();

		public PlateSideCode AlignedPlateSide => throw ExceptionHelper.SetNotSupported();

		public PlateSideCode AlignedToPlateSide => throw ExceptionHelper.SetNotSupported();
	}
}
