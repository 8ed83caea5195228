/*
 * Exposes a line support's stored data as connection parameters: most properties read and write
 * straight through to the wrapped LineSupportData, so changes land in that data object. The
 * supported plate is the exception: it is read-only, resolved from the stored plate id by
 * EvaluateValue on first access and then kept in this wrapper.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Wrapper
{
	public class LineSupportWrp : ConnectionParamWrapper<LineSupportData>, ILineSupportParam, IConnectionPartData
	{
		private IPlate _supportedPlate = null;

		public LineSupportWrp(IConnectionScriptEngine engine, LineSupportData data)
		  : base(engine, data)
		{
			InitModel();
		}

		public int OperationId { get { return Data.OperationId; } set { Data.OperationId = value; } }
		public string Name { get { return Data.Name; } set { Data.Name = value; } }
		public bool IsActive { get { return Data.IsActive; } set { Data.IsActive = value; } }

		public IPlate SupportedPlate
		{
			get
			{
				// A null result is not kept, so a failed lookup runs again on the next read; once
				// a plate is held, later changes to Data.SupportedPlateId are not picked up.
				if (_supportedPlate == null)
				{
					_supportedPlate = EvaluateValue<IPlate>(Data.SupportedPlateId);
				}

				return _supportedPlate;
			}
		}

		public bool FullMemberLength { get { return Data.FullMemberLength; } set { Data.FullMemberLength = value; } }

		/// <summary>
		/// These two map to Data.Xposition and Data.Length, whose names differ from the wrapper's.
		/// </summary>
		public double SupportXposition { get { return Data.Xposition; } set { Data.Xposition = value; } }

		public double SupportLength { get { return Data.Length; } set { Data.Length = value; } }

		public SupportType LineSupportType { get { return Data.SupportType; } set { Data.SupportType = value; } }

		public double DiscreteSpacing { get { return Data.DiscreteSpacing; } set { Data.DiscreteSpacing = value; } }

		public ISupportGeneral TorsionalRestraint { get { return Data.TorsionalRestraint; } set { Data.TorsionalRestraint = value; } }

		public ISupportGeneral LateralRestraint { get { return Data.LateralRestraint; } set { Data.LateralRestraint = value; } }
	}
}
