/*
 * Defines serializable load and internal-force records and two small operation-command filter
 * holders, and turns loads into the connection model's calculation cases. A LoadEffectData stores
 * only internal-force Ids. Its ToCM looks each Id up in a forces dictionary, then asks each
 * InternalForcesData found to build a segment force for its beam, leaving out the forces whose
 * beam the model cannot resolve. The static Copy methods fill an existing record from another, and
 * ConnectionDataContract.Clone relies on them.
 */
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Extensions.StructuralIntegrity;
using SyneLin.WsBasicTypes.DataMembers;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using WsBasicTypes = SyneLin.WsBasicTypes;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	public class MatOpCmdProp
	{
		[DataMember]
		public int MatId { get; set; }
		[DataMember]
		public SyneLin.WsLibCssService.MaterialType Filter { get; set; }
		[DataMember]
		public Boolean DefaultValue { get; set; }

		/// <summary>
		/// Joins the three values with " | ". For MatId 5 and DefaultValue true, the result is "5 |
		/// ", then the filter name, then " | True".
		/// </summary>
		public override string ToString()
		{
			return MatId.ToString() + " | " + Filter.ToString() + " | " + DefaultValue.ToString();
		}
	}

    [DataContract]
    public class CssOpCmdProp
	{
        [DataMember]
        public int CssId { get; set; }
		[DataMember]
		public CssOpCmdPropFilter Filter { get; set; }

		public override string ToString()
		{
			return CssId.ToString() + " | " + Filter.ToString();
		}
	}

	[Serializable]
	[DataContract]
	[WsDataRecord]
	public class LoadEffectData
	{
		/// <summary>
		/// The first three members get the implicit values 0 to 2, and the explicit values continue
		/// from 3.
		/// </summary>
		public enum ePurpose
		{
			Common,
			MaxCapacityCalculation,
			MaxCapacityCalculationNegative,

			// Values that files of another version name (ConnectionEditorWr, TaskLoadsVM): appended, so stored numbers keep theirs.
			ForCapacityDesign = 3,
			MAXIMUM = 4
		};

		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public bool IsActive { get; set; } = true;
		[DataMember]
		public List<int> InternalForces { get; set; }
		[DataMember]
		public ePurpose Purpose { get; set; }

		/// <summary>
		/// Id and Name carry over. For each force Id, the force is added only when the Id exists in
		/// forces and the force's own ToCM returns non-null. For example, with InternalForces [3,
		/// 7], a forces dictionary holding only key 3, and force 3's beam resolving, the result has
		/// one segment force. A null InternalForces throws NullReferenceException.
		/// </summary>
		public ConnectionCalcCase ToCM(IConnectionModel connectionModel, IDictionary<int, InternalForcesData> forces)
		{
			var result = new ConnectionCalcCase
			{
				Id = this.Id,
				Name = this.Name,
			};
			foreach (var force in this.InternalForces)
			{
				if (forces.ContainsKey(force))
				{
					var item = forces[force].ToCM(connectionModel);
					// A null result means BeamByOperationId found no beam for that force's BeamId.
					if (item is not null)
					{
						result.ForcesOnSegments.Add(item);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// The list exists from the start, so Ids can be added at once. Purpose is left at Common,
		/// and IsActive is true from its initializer.
		/// </summary>
		public static LoadEffectData Default
		{
			get
			{
				return new LoadEffectData
				{
					InternalForces = new List<int>(),
				};
			}
		}

		/// <summary>
		/// Copies the Id list into a new list, so adding to or removing from either list leaves the
		/// other unchanged. A null source list becomes an empty one.
		/// </summary>
		public static void Copy(LoadEffectData from, LoadEffectData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.Description = from.Description;
			to.Purpose = from.Purpose;
			to.IsActive = from.IsActive;
			if (from.InternalForces != null)
			{
				to.InternalForces = new List<int>(from.InternalForces);
			}
			else
			{
				to.InternalForces = new List<int>();
			}
		}
	}

	[Serializable]
	[DataContract]
	[DebuggerDisplay("{Id}, {MatrixId}, N={N/1000}, Vz={Vz/1000} My={My/1000}")]
	[WsDataRecord]
	public class InternalForcesData
	{
		[DataMember]
		public Int32 Id { get; set; }
		[DataMember]
		public Int32 BeamId { get; set; }
		[DataMember]
		public Int32 LoadId { get; set; }
		[DataMember]
		public Double N { get; set; }
		[DataMember]
		public Double Vy { get; set; }
		[DataMember]
		public Double Vz { get; set; }
		[DataMember]
		public Double Mx { get; set; }
		[DataMember]
		public Double My { get; set; }
		[DataMember]
		public Double Mz { get; set; }
		[DataMember]
		public bool IsBegin { get; set; }

		[DataMember]
		[Obsolete]
		public double AbsPosition { get; set; }

		[DataMember]
		[Obsolete]
		public SyneLin.Connections.Data.ForcesIn ForceIn { get; set; }

		/// <summary>
		/// BeamId is resolved through BeamByOperationId, and the segment id written is the resolved
		/// beam's Id, not BeamId itself. Vy and Vz become Qy and Qz. N and the three moments pass
		/// through unchanged, and IsBegin picks the Begin or End position.
		/// </summary>
		public SyneLin.Connections.Data.InternalForceOnSegmentData ToCM(IConnectionModel conModel)
		{
			var beam = conModel.BeamByOperationId(this.BeamId);
			if (beam == null)
			{
				return null;
			}

			var result = new SyneLin.Connections.Data.InternalForceOnSegmentData
			{
				BeamSegmentId = beam.Id,
				N = this.N,
				Qy = this.Vy,
				Qz = this.Vz,
				Mx = this.Mx,
				My = this.My,
				Mz = this.Mz,
				Position = this.IsBegin ? SyneLin.Connections.Data.InternalForcesPosition.Begin : SyneLin.Connections.Data.InternalForcesPosition.End
			};

			return result;
		}

		/// <summary>
		/// Copies all ten non-obsolete members. The obsolete AbsPosition and ForceIn keep whatever
		/// the target already held.
		/// </summary>
		public static void Copy(InternalForcesData from, InternalForcesData to)
		{
			to.Id = from.Id;
			to.BeamId = from.BeamId;
			to.LoadId = from.LoadId;
			to.N = from.N;
			to.Vy = from.Vy;
			to.Vz = from.Vz;
			to.Mx = from.Mx;
			to.My = from.My;
			to.Mz = from.Mz;
			to.IsBegin = from.IsBegin;
		}
	}
}
