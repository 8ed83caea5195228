using CI.Material;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    public static class LibItemDataExtensions
	{
		/// <summary>
		/// Universal method for writing material id.
		/// </summary>
		/// <param name="data"> Concrete library element. </param>
		/// <param name="material"> Concrete material to set. </param>
		/// <param name="id"> Id if not matching default ones. </param>
		public static void WriteMaterial(this LibItemData data, IMaterial material, int id = -1)
		{
			// A negative id selects the default material slot 150.
			if (id < 0)
				id = 150;

			// A null material leaves the stored entry untouched.
			if (material != null)
			{
				MatOpCmdProp matcp = data.ReadObject<MatOpCmdProp>(id);
				matcp.MatId = material.Id;
				data.WriteObject<MatOpCmdProp>(id, matcp);
			}
		}

		/// <summary>
		/// Universal method for writing material id. Use when two materials are in play. This one takes weakier of them.
		/// </summary>
		/// <param name="data"> Concrete library element. </param>
		/// <param name="material1"> Concrete material to set. </param>
		/// <param name="material2"> Concrete material to set. </param>
		/// <param name="id"> Id if not matching default ones. </param>
		public static void WriteMaterial(this LibItemData data, IMaterial material1, IMaterial material2, int id = -1)
		{
			// Picks the steel with the lower fy; if either is not steel, the first non-null
			// material is used.
			data.WriteMaterial(GetWeakerMaterial(material1, material2), id);
		}

		/// <summary>The material id into the default material slot 150, as WriteMaterial(material) does.</summary>
		public static void WriteMaterial(this LibItemData data, int matId)
		{
			data.WriteMaterial(matId, 150);
		}

		public static void WriteMaterial(this LibItemData data, int matId, int libId)
		{
			// A negative material id is ignored and nothing is written.
			if (matId >= 0)
			{
				MatOpCmdProp matcp = data.ReadObject<MatOpCmdProp>(libId);
				matcp.MatId = matId;
				data.WriteObject<MatOpCmdProp>(libId, matcp);
			}
		}

		/// <summary>
		/// Writes a plate thickness, thickness should be in [m]. 
		/// </summary>
		public static void WritePlateThickness(this LibItemData data, double thickness, int id = -1)
		{
			// A negative id selects the default plate-thickness slot 151.
			if (id < 0)
				id = 151;

			// Thickness is given in metres and passed on in millimetres with two decimals, e.g.
			// 0.012 becomes "12.00".
			data.WriteObject<PlateMprlData>(id, SimpleCssFactory.Plate_T((thickness * 1000).ToString("F2")));
		}

		public static void WriteWeld(this LibItemData data, WeldDataCmdProp.WeldTypeCode type, double size, IPlate masterPlate1, IPlate masterPlate2, ConnectionDataContract conDataContract, int id = -1)
		{
			WriteWeld(data, type, size, GetWeakerMaterial(masterPlate1?.Material, masterPlate2?.Material), conDataContract, id);
		}

		public static void WriteWeld(this LibItemData data, WeldDataCmdProp.WeldTypeCode type, double size, IPlate masterPlate, ConnectionDataContract conDataContract, int id = -1)
		{
			WriteWeld(data, type, size, masterPlate?.Material, conDataContract, id);
		}

		private static IMaterial GetWeakerMaterial(IMaterial m1, IMaterial m2)
		{
			if (m1 is IMatSteel s1 && m2 is IMatSteel s2)
			{
				// Equal fy keeps the first material.
				if (s1.fy <= s2.fy)
					return s1;
				else
					return s2;
			}
			else
				return m1 ?? m2;
		}

        private static void WriteWeld(LibItemData data, WeldDataCmdProp.WeldTypeCode type, double size, IMaterial material, ConnectionDataContract conDataContract, int id = -1)
        {
            // A negative id selects the default weld slot 105.
            if (id < 0)
                id = 105;

            WeldDataCmdProp weldProp = data.ReadObject<WeldDataCmdProp>(id);
            weldProp.WeldType = type;
            // An already set weld material is kept, and none is derived when the design code uses
            // a special electrode.
            if (weldProp.Material == null && !conDataContract.HeaderData.DesignCode.HasWeldSpecialElectrode())
                weldProp.Material = LibCmdTools.ParseMaterial(material?.Name, conDataContract);
            // Size is always overwritten, even when the material is kept.
            weldProp.Size = size;
            data.WriteObject<WeldDataCmdProp>(id, weldProp);
        }

        public static void WriteWeld(this LibItemData data, WeldDataCmdProp.WeldTypeCode type, double size, string weldMatName, ConnectionDataContract conDataContract, int libId)
        {
            WeldDataCmdProp weldProp = data.ReadObject<WeldDataCmdProp>(libId);
            weldProp.WeldType = type;
            if (weldProp.Material == null && !conDataContract.HeaderData.DesignCode.HasWeldSpecialElectrode())
                weldProp.Material = LibCmdTools.ParseMaterial(weldMatName, conDataContract);
            weldProp.Size = size;
            data.WriteObject<WeldDataCmdProp>(libId, weldProp);
        }

		/*
		* It is important to note that Prs is parameterized for inner usage. Method SwitchBoltProperties can be called generally with proper indices included in PositionRelatedTo enum.
		* The first receiving this request occurs in Prs and is callled with indices associated with ordinary bolt.
		* Compared to this case PositionRelatedTo.Top occurs.
		* To obtain the same reaction from both functions SwitchBoltProperties is inverted in the case of PositionRelatedTo.Top.
		*/

		/// <summary>
		/// Change properties between two indices.
		/// </summary>
		/// <param name="data"> ConnectionDataContract. </param>
		/// <param name="positionRelatedTo"> Should be either top or bottom. </param>
		/// <param name="ordinaryBolt_shift"> Shift hapening into the indices related to ordinary bolt.</param>
		/// <param name="topOfSteelBolt_shift"> Shift happening into the indices particularly related to top of steel bolt. Focus to <see cref="SyneLin.Connections.Data.BoltShearType"/> when assigning respective Tos to OrTos. </param>
		public static void SwitchBoltProperties(this LibItemData data, SyneLin.OpenModel.Parameters.PositionRelatedTo positionRelatedTo, int ordinaryBolt_shift, int topOfSteelBolt_shift)
		{
			// Top copies from the top-of-steel slots into the ordinary-bolt slots; any other
			// position copies the opposite way.
			if (positionRelatedTo is SyneLin.OpenModel.Parameters.PositionRelatedTo.Top)
			{
				/*
				* In this context topOfSteel_shift is of value 0 and ordinaryBolt_shift should be substracted by number of Tos indices.
				* 423 - index contains bolt code. 422 - bolt tension force. Check indices values in BoltAssemblyOpCmdProp, BoltShearType and BoltAssemblyOpCmdProp.
				*/
				bool tension = data.ReadBool(422 + topOfSteelBolt_shift);
				// Slot 422 holds the tension flag, 423 the shear type and 401 the bolt assembly,
				// each offset by the given shift.
				BoltShearType boltShearType = data.ReadEnum<BoltShearType>(423 + topOfSteelBolt_shift);
				data.WriteBool(422 + ordinaryBolt_shift, tension);
				data.WriteEnum<BoltShearType>(423 + ordinaryBolt_shift, boltShearType);
				BoltAssemblyOpCmdProp boltProp = data.ReadObject<BoltAssemblyOpCmdProp>(401 + topOfSteelBolt_shift);
				data.WriteObject<BoltAssemblyOpCmdProp>(401 + ordinaryBolt_shift, boltProp);
			}
			else
			{
				/*
				* In this context ordinaryBolt_shift is of value 0 and topOfSteel_shift should be substracted by number of OrTos indices.
				* 423 - index contains bolt code. 422 - bolt tension force. Check indices values in BoltAssemblyOpCmdProp, BoltShearType and BoltAssemblyOpCmdProp.
				*/
				bool tension = data.ReadBool(422 + ordinaryBolt_shift);
				BoltShearType boltShearType = data.ReadEnum<BoltShearType>(423 + ordinaryBolt_shift);
				data.WriteBool(422 + topOfSteelBolt_shift, tension);
				data.WriteEnum<BoltShearType>(423 + topOfSteelBolt_shift, boltShearType);
				// The bolt assembly object is read and written whole, so every field in it is
				// copied to the target slot.
				BoltAssemblyOpCmdProp boltProp = data.ReadObject<BoltAssemblyOpCmdProp>(401 + ordinaryBolt_shift);
				data.WriteObject<BoltAssemblyOpCmdProp>(401 + topOfSteelBolt_shift, boltProp);
			}
		}
	}
}
