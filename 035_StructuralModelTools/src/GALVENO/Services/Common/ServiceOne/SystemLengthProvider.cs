/*
 * Looks up, creates and caches system lengths for 1D members, and computes buckling coefficients
 * for the parts of a system length. The model's system-length collection, captured in the
 * constructor, is the main store: GetSystemByMember1D reads it and adds a new system length when
 * none is found, while the NoCreate variant only reads. A separate temporary map from member id to
 * system length is filled through AddTempDataForUpdate after CreateTempDataForUpdate is set true,
 * and GetSystemByMember1DTemp reads only that map. UpdateCalculatedSystemLength runs GetBuckling
 * over every part and six directions and writes each result back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	public partial class SystemLengthProvider : ISystemLengthProvider
	{
		/// <summary>
		/// Taken once from serviceInputParam.Model.SystemLengths in the constructor, so later
		/// lookups, removals and additions all go to this same collection object.
		/// </summary>
		private ISystemLengthsInModel systemLengthsInModel;
		private IServiceInputParam serviceInputParam;
		private ISystemLengthProviderData systemLengthProviderData;
		/// <summary>
		/// Gates GetSystemByMember1DTemp: while false, that method returns null whatever the
		/// temporary map holds.
		/// </summary>
		private bool myCreateTempDataForUpdate;
		/// <summary>
		/// Maps a member id to the system length that contains it; created lazily by the
		/// CreateTempDataForUpdate setter and kept when the flag is later set false, so entries
		/// survive turning the flag off and on again.
		/// </summary>
		private IDictionary<int, ISystemLength1D> myTempDataForUpdate;

		/// <summary>
		/// Reads serviceInputParam.Model immediately, so the parameter and its Model must be
		/// non-null here.
		/// </summary>
		public SystemLengthProvider(IServiceInputParam serviceInputParam, ISystemLengthProviderData systemLengthProviderData)
		{
			this.systemLengthsInModel = serviceInputParam.Model.SystemLengths;
			this.serviceInputParam = serviceInputParam;
			this.systemLengthProviderData = systemLengthProviderData;
		}

		public ISystemLengthProviderData SystemLengthProviderData
		{
			get
			{
				return systemLengthProviderData;
			}
			set
			{
				systemLengthProviderData = value;
			}
		}

		public bool CreateTempDataForUpdate
		{
			get
			{
				return myCreateTempDataForUpdate;
			}
			set
			{
				myCreateTempDataForUpdate = value;
				// Only a true value allocates the map, and an existing map is reused, so setting
				// true twice does not discard entries added in between.
				if (myCreateTempDataForUpdate)
				{
					if (myTempDataForUpdate == null)
					{
						myTempDataForUpdate = new Dictionary<int, ISystemLength1D>();
					}
				}
			}
		}

		/// <summary>
		/// Requires CreateTempDataForUpdate to have been set true first, because that setter is
		/// what creates the map used here.
		/// </summary>
		public void AddTempDataForUpdate(ISystemLength1D sL)
		{
			using (var memberEnumerator = sL.GetMemberEnumerator())
			{
				while (memberEnumerator.MoveNext())
				{
					var member = memberEnumerator.Current;
					// Each member id may belong to one system length only: a system length over
					// members 5 and 7 adds two entries, and a later system length that also
					// contains member 7 throws.
					if (!myTempDataForUpdate.ContainsKey(member.Id))
					{
						myTempDataForUpdate.Add(member.Id, sL);
					}
					else
					{
						throw new Exception("Member prńvńklejich systemovych delek se nesmej opakovat");
					}
				}
			}
		}

		public void RemoveSysLengthForBeam(IModelItem member)
		{
			this.systemLengthsInModel.RemoveSysLengthForIdMember(member);
		}


		public void CleanSysLength()
		{
			this.systemLengthsInModel.CleanSysLength();
		}

		public ISystemLength1D GetSystemByMember1D(IMember1D memberInSystem)
		{
			ISystemLength1D systemLength;
			// A found system length is returned as is; otherwise one is built from the member's
			// design member and registered, so a second call for the same member finds it instead
			// of creating another.
			if (this.systemLengthsInModel.GetSystemByIdMember1D(memberInSystem, out systemLength))
			{
				return systemLength;
			}
			else
			{
				ISystemLength1D systemLength1D = this.CreateSystemLength(memberInSystem);
				this.systemLengthsInModel.AddSystemLengthToCreatedSystem(systemLength1D);
				return systemLength1D;
			}
		}

	

		public ISystemLength1D GetSystemByMember1DTemp(IMember1D memberInSystem)
		{
			if(myCreateTempDataForUpdate)
			{
				ISystemLength1D systemLength;
				var result = myTempDataForUpdate.TryGetValue(memberInSystem.Id, out systemLength);
				// TryGetValue leaves systemLength null when the id is absent, so a missing member
				// yields null just like the flag being off.
				if(systemLength == null)
				{
					return null;
				}
				return systemLength;
			}
			return null;

		}

		/// <summary>
		/// Read-only counterpart of GetSystemByMember1D: returns null rather than creating and
		/// registering a system length.
		/// </summary>
		public ISystemLength1D GetSystemByMember1DNoCreate(IMember1D memberInSystem)
		{
			ISystemLength1D systemLength;
			if (this.systemLengthsInModel.GetSystemByIdMember1D(memberInSystem, out systemLength))
			{
				return systemLength;
			}
			return null;
		}

		public ISystemLength1D CreateSystemLength(IMember1D structMemb)
		{
			// Starts with just the given member, which is the result when the model has no design
			// member for it or that design member has no members.
			IList<IMember1D> list = new List<IMember1D> { structMemb };

            IDesignMember designMember = serviceInputParam.Model.GetDesignMember(structMemb);
            if (designMember != null)
			{
				int num = designMember.Members.Count();
				if (num > 0)
				{
					// When a design member with members exists, the list is replaced by all of its
					// members, e.g. a design member over A, B and C gives [A, B, C] regardless of
					// which of them was passed in.
					list.Clear();
					foreach (IModelItem structuralMember1D in designMember.Members)
					{
						IMember1D newStructMemb = (IMember1D)structuralMember1D;
						if (newStructMemb != null)
						{
							list.Add(newStructMemb);
						}
					}
				}
			}

			return CreateSystemLength(list);

		}


		public void UpdateCalculatedSystemLength(ISystemLength1D beamBuckLength)
		{

			// Counts parts in enumeration order, so the index passed to GetBuckling and
			// SetBuckLengthAtIndex is the zero-based position of the part being visited.
			int partInx = 0;
			using (var sysLengthPartEnumerator = beamBuckLength.GetSystemLengthPartEnumerator())
			{
				while (sysLengthPartEnumerator.MoveNext())
				{
					int BegPartInx = 0;

					// The same part index is used for all six directions; the begin part index
					// returned through BegPartInx is not used afterwards.
					IBucklingCoefficients buckLen = this.GetBuckling(beamBuckLength, BucklingDirection.YdirBuckling, partInx, out BegPartInx);
					this.SetBuckLengthAtIndex(beamBuckLength, BucklingDirection.YdirBuckling, partInx, buckLen);

					buckLen = this.GetBuckling(beamBuckLength, BucklingDirection.ZdirBuckling, partInx, out BegPartInx);
					this.SetBuckLengthAtIndex(beamBuckLength, BucklingDirection.ZdirBuckling, partInx, buckLen);

					buckLen = this.GetBuckling(beamBuckLength, BucklingDirection.TorBuckling, partInx, out BegPartInx);
					this.SetBuckLengthAtIndex(beamBuckLength, BucklingDirection.TorBuckling, partInx, buckLen);

					buckLen = this.GetBuckling(beamBuckLength, BucklingDirection.LtbBuckling, partInx, out BegPartInx);
					this.SetBuckLengthAtIndex(beamBuckLength, BucklingDirection.LtbBuckling, partInx, buckLen);

					buckLen = this.GetBuckling(beamBuckLength, BucklingDirection.YdirBucklingDefl, partInx, out BegPartInx);
					this.SetBuckLengthAtIndex(beamBuckLength, BucklingDirection.YdirBucklingDefl, partInx, buckLen);

					buckLen = this.GetBuckling(beamBuckLength, BucklingDirection.ZdirBucklingDefl, partInx, out BegPartInx);
					this.SetBuckLengthAtIndex(beamBuckLength, BucklingDirection.ZdirBucklingDefl, partInx, buckLen);

					partInx++;
				}
			}
		}

		/// <summary>
		/// Y, Z and lateral-torsional buckling default to manual input, while the deflection,
		/// torsional and diagonal variants default to automatic by structure rules.
		/// </summary>
		private static void SetDefaulTypeBCL(SystemLength1D beamBuckLength)
		{
			beamBuckLength.DefaultTypeYdirBucklingDefl = TypeOfInputBuckling.AutomaticByStructureRules;
			beamBuckLength.DefaultTypeZdirBucklingDefl = TypeOfInputBuckling.AutomaticByStructureRules;
			beamBuckLength.DefaultTypeTorBuckling = TypeOfInputBuckling.AutomaticByStructureRules;
			beamBuckLength.DefaultTypeLtbBuckling = TypeOfInputBuckling.Manual;
			beamBuckLength.DefaultTypeZdirBuckling = TypeOfInputBuckling.Manual;
			beamBuckLength.DefaultTypeYdirBuckling = TypeOfInputBuckling.Manual;
			beamBuckLength.DefaultTypeZdirBucklingDiag = TypeOfInputBuckling.AutomaticByStructureRules;
			beamBuckLength.DefaultTypeYdirBucklingDiag = TypeOfInputBuckling.AutomaticByStructureRules;
			beamBuckLength.DefaultTypeTorBucklingDiag = TypeOfInputBuckling.AutomaticByStructureRules;
		}


		public IBucklingCoefficients GetBuckling(IMember1D Beam, double Position)
		{
			return this.GetBuckling(Beam, Position, null);
		}

		/// <summary>
		/// Returns only the coefficient K that GetSysLength writes for this part and direction at
		/// position 0.0; the lengths, members and other outputs are discarded.
		/// </summary>
		public double GetLengthOfSysSength(ISystemLength1D sl, BucklingDirection dir, int partInx)
		{
			double sysLength = 0.0;
			IMember1D sysMember = null;
			double maxSysLength = 0.0;
			IMember1D maxSysMember = null;
			double Kz = 1.0;
			double Ky = 1.0;
			double K = 1.0;
			double position = 0.0;
			double length = 0.0;
			int BegPartInx = 0;
			ConsoleDefinition consoleDefinition = ConsoleDefinition.No;
			bool success = GetSysLength(sl as SystemLength1D, partInx, dir, 0.0, ref BegPartInx, out sysMember, out sysLength, out maxSysMember, out maxSysLength, out K, out position, out length, out Kz, out Ky, out consoleDefinition);
			return K;
		}


		public IBucklingCoefficients GetBuckling(ISystemLength1D sl, BucklingDirection dir, int partInx, out int begPartInx)
		{
			BucklingCoefficients coefficients = new BucklingCoefficients();

			double sysLength = 0.0;
			IMember1D sysMember = null;
			double maxSysLength = 0.0;
			IMember1D maxSysMember = null;
			double Kz = 1.0;
			double Ky = 1.0;
			double K = 1.0;
			double position = 0.0;
			double length = 0.0;

			begPartInx = 0;
			ConsoleDefinition consoleDefinition = ConsoleDefinition.No;
			bool success = GetSysLength(sl as SystemLength1D, partInx, dir, 0.0, ref begPartInx, out sysMember, out sysLength, out maxSysMember, out maxSysLength, out K, out position, out length, out Kz, out Ky, out consoleDefinition);

			// For Y, Z and both deflection directions, UpdateLengthIfNotDefined overwrites Kz
			// through its out parameter before it is stored as the length of element; torsion and
			// lateral-torsional buckling store Kz exactly as GetSysLength returned it.
			switch (dir)
			{
				case BucklingDirection.YdirBuckling:
					UpdateLengthIfNotDefined(sl, dir, partInx, sysMember, sysLength, maxSysMember, maxSysLength, out Kz, K);
					coefficients.KyCoefficient = K;
					coefficients.KyLengthOfElement = Kz;
					coefficients.ConsoleDefinitionY = consoleDefinition;

					break;
				case BucklingDirection.ZdirBuckling:
					UpdateLengthIfNotDefined(sl, dir, partInx, sysMember, sysLength, maxSysMember, maxSysLength, out Kz, K);
					coefficients.KzCoefficient = K;
					coefficients.KzLengthOfElement = Kz;
					coefficients.ConsoleDefinitionZ = consoleDefinition;

					break;
				case BucklingDirection.TorBuckling:
					coefficients.KtCoefficient = K;
					coefficients.KtLengthOfElement = Kz;

					break;
				case BucklingDirection.LtbBuckling:
					coefficients.KltCoefficient = K;
					coefficients.KltLengthOfElement = Kz;
					coefficients.KltSecondLengthOfElement = Ky;

					// With manual input both element lengths are forced to 1.0, so only the
					// coefficient K carries the entered value; the same rule applies to the two
					// deflection directions below.
					if (sl.TypeOfInputLtbBuckling == TypeOfInputBuckling.Manual)
					{
						coefficients.KltLengthOfElement = 1.0;
						coefficients.KltSecondLengthOfElement = 1.0;
					}
					break;
				case BucklingDirection.YdirBucklingDefl:
					UpdateLengthIfNotDefined(sl, dir, partInx, sysMember, sysLength, maxSysMember, maxSysLength, out Kz, K);
					coefficients.KyDeflCoefficient = K;
					coefficients.KyDeflLengthOfElement = Kz;
					coefficients.KyDeflSecondLengthOfElement = Ky;

					if (sl.TypeOfInputYdirBucklingDefl == TypeOfInputBuckling.Manual)
					{
						coefficients.KyDeflLengthOfElement = 1.0;
						coefficients.KyDeflSecondLengthOfElement = 1.0;
					}
					break;
				case BucklingDirection.ZdirBucklingDefl:
					UpdateLengthIfNotDefined(sl, dir, partInx, sysMember, sysLength, maxSysMember, maxSysLength, out Kz, K);
					coefficients.KzDeflCoefficient = K;
					coefficients.KzDeflLengthOfElement = Kz;
					coefficients.KzDeflSecondLengthOfElement = Ky;

					if (sl.TypeOfInputZdirBucklingDefl == TypeOfInputBuckling.Manual)
					{
						coefficients.KzDeflLengthOfElement = 1.0;
						coefficients.KzDeflSecondLengthOfElement = 1.0;
					}
					break;
			}
			return coefficients;
		}


		protected ISystemLengthsInModel SystemLengthsInModel
		{
			get
			{
				return systemLengthsInModel;
			}
		}

		private int GetIDNode(CI.Geometry3D.IPoint3D point3D )
		{
            // Takes the first point support whose node equals the given point, so with several
            // supports on one node the earlier one in the container decides the id.
            var supportNode = this.serviceInputParam.Model.StructuralModel.GetContainer<IPointSupportNode>().FirstOrDefault(supportObj => supportObj.Node == point3D);
            if (supportNode != null)
            {
                return ((IModelItem)supportNode.Node).Id;
            }
            // 0 is returned when no point support sits on the point.
            return 0;
        }
	}
}
