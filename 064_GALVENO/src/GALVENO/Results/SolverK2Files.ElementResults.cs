/*
 * Turns stored result data for 2D finite elements into lists of DeformationRecord objects, one per
 * node, each holding a fixed number of floats for every step counted by
 * InstanceHolder031.Get(this). Each builder looks up a FileSeekFemElem2D entry in a seek table for
 * its result kind, keyed by element id (the spring builder keys by node id). It converts the
 * entry's Seek through InstanceHolder129, then either indexes the in-memory forces2DValues array
 * or reads consecutive values from a filer stream, advancing the seek by four per value. Except in
 * the spring builder, an entry with three nodes also gets a trailing all-zero record. The two
 * private readers fill a caller-supplied float array from the stream chosen by TypeResults,
 * starting at the position from GetSeekValue.
 */
using System;
using System.Collections.Generic;
using AnalysisModel;
using Singletons;

namespace GALVENO.Results
{
	public partial class SolverK2Files : System.IDisposable
	{
		/// <summary>
		/// Reads from the in-memory forces2DValues array instead of a stream, and returns an empty
		/// list when the element id has no entry in forces2DSeekTable.
		/// </summary>
		internal IList<SolverK2Files.DeformationRecord> BuildQuadResults(IFemElement2D theFemElem)
		{
			IList<SolverK2Files.DeformationRecord> list = new List<SolverK2Files.DeformationRecord>();
			FileSeekFemElem2D value;
			value = default(FileSeekFemElem2D);
			if (InstanceHolder105.Invoke(forces2DSeekTable, Element1DIdResolver.Invoke(theFemElem), ref value))
			{
				// The seek is counted in bytes while forces2DValues is indexed in floats, hence
				// the division by four: a seek of 320 starts at float 80.
				int valueIndex = InstanceHolder129.Get(value.Seek) / 4;
				for (int i = 0; i < value.NumNode; i++)
				{
					// Each record holds 8 values per step, so with 2 steps it holds 16 floats and
					// step j fills slots 8j through 8j+7.
					SolverK2Files.DeformationRecord item = new SolverK2Files.DeformationRecord(8 * InstanceHolder031.Get(this));
					NodeIdAssigner.Invoke(item, NodeIdAtResolver.Invoke(theFemElem, i));
					ElementIdAssigner.Invoke(item, Element1DIdResolver.Invoke(theFemElem));
					for (int j = 0; j < InstanceHolder031.Get(this); j++)
					{
						int valueOffset = j * 8;
						// valueIndex is never reset, so the block must hold 8 values per load case for
						// node 0, then node 1, and so on. With 2 load cases, node 1 starts 16
						// floats after node 0.
						item.Values[valueOffset] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 1] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 2] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 3] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 4] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 5] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 6] = forces2DValues[valueIndex++];
						item.Values[valueOffset + 7] = forces2DValues[valueIndex++];
					}
					InstanceHolder0262.Invoke(list, item);
				}
				// A three-node entry gets one extra record with all values zero and node id 0, so
				// the list ends with four records.
				if (value.NumNode == 3)
				{
					SolverK2Files.DeformationRecord femElemDisplacementResults = new SolverK2Files.DeformationRecord(8 * InstanceHolder031.Get(this));
					int j = 0;
					while (j < InstanceHolder031.Get(this))
					{
						int valueOffset = j * 8;
						femElemDisplacementResults.Values[valueOffset] = 0f;
						femElemDisplacementResults.Values[valueOffset + 1] = 0f;
						femElemDisplacementResults.Values[valueOffset + 2] = 0f;
						femElemDisplacementResults.Values[valueOffset + 3] = 0f;
						femElemDisplacementResults.Values[valueOffset + 4] = 0f;
						femElemDisplacementResults.Values[valueOffset + 5] = 0f;
						femElemDisplacementResults.Values[valueOffset + 6] = 0f;
						femElemDisplacementResults.Values[valueOffset + 7] = 0f;
						j++;
					}
					NodeIdAssigner.Invoke(femElemDisplacementResults, 0);
					ElementIdAssigner.Invoke(femElemDisplacementResults, Element1DIdResolver.Invoke(theFemElem));
					InstanceHolder0262.Invoke(list, femElemDisplacementResults);
				}
			}
			return list;
		}

		/// <summary>
		/// Uses the same record layout as BuildQuadResults, but the values come from filer06 at
		/// positions found through stress2DSeekTable rather than from an in-memory array.
		/// </summary>
		internal IList<SolverK2Files.DeformationRecord> BuildQuadStressResults(IFemElement2D theFemElem)
		{
			IList<SolverK2Files.DeformationRecord> list = new List<SolverK2Files.DeformationRecord>();
			FileSeekFemElem2D value;
			value = default(FileSeekFemElem2D);
			if (InstanceHolder105.Invoke(stress2DSeekTable, Element1DIdResolver.Invoke(theFemElem), ref value))
			{
				// iseek keeps advancing across nodes and steps, so the stream block must list 8
				// values per step for node 0, then for node 1, in the order the loops visit them.
				int iseek = InstanceHolder129.Get(value.Seek);
				for (int nodeIndex = 0; nodeIndex < value.NumNode; nodeIndex++)
				{
					float[] array = new float[8 * InstanceHolder031.Get(this)];
					SolverK2Files.DeformationRecord item = new SolverK2Files.DeformationRecord(8 * InstanceHolder031.Get(this));
					NodeIdAssigner.Invoke(item, NodeIdAtResolver.Invoke(theFemElem, nodeIndex));
					ElementIdAssigner.Invoke(item, Element1DIdResolver.Invoke(theFemElem));
					for (int i = 0; i < InstanceHolder031.Get(this); i++)
					{
						// Only the first 8 entries of array are filled and copied per read, and
						// the buffer is reused for each step of this node. iseek then moves on by
						// 32, the size of 8 values at four each.
						int readCount = InstanceHolder39.Invoke(filer06, array, iseek, 8);
						iseek += 4 * 8;
						int valueOffset = i * 8;
						item.Values[valueOffset] = array[0];
						item.Values[valueOffset + 1] = array[1];
						item.Values[valueOffset + 2] = array[2];
						item.Values[valueOffset + 3] = array[3];
						item.Values[valueOffset + 4] = array[4];
						item.Values[valueOffset + 5] = array[5];
						item.Values[valueOffset + 6] = array[6];
						item.Values[valueOffset + 7] = array[7];
					}
					InstanceHolder0262.Invoke(list, item);
				}
				// This is the same zero padding record as in BuildQuadResults, sized to 8 values
				// per step.
				if (value.NumNode == 3)
				{
					SolverK2Files.DeformationRecord femElemDisplacementResults = new SolverK2Files.DeformationRecord(8 * InstanceHolder031.Get(this));
					int loadCase = 0;
					while (loadCase < InstanceHolder031.Get(this))
					{
						int valueOffset = loadCase * 8;
						femElemDisplacementResults.Values[valueOffset] = 0f;
						femElemDisplacementResults.Values[valueOffset + 1] = 0f;
						femElemDisplacementResults.Values[valueOffset + 2] = 0f;
						femElemDisplacementResults.Values[valueOffset + 3] = 0f;
						femElemDisplacementResults.Values[valueOffset + 4] = 0f;
						femElemDisplacementResults.Values[valueOffset + 5] = 0f;
						femElemDisplacementResults.Values[valueOffset + 6] = 0f;
						femElemDisplacementResults.Values[valueOffset + 7] = 0f;
						loadCase++;
					}
					NodeIdAssigner.Invoke(femElemDisplacementResults, 0);
					ElementIdAssigner.Invoke(femElemDisplacementResults, Element1DIdResolver.Invoke(theFemElem));
					InstanceHolder0262.Invoke(list, femElemDisplacementResults);
				}
			}
			return list;
		}

		/// <summary>
		/// Reads two values per step from filer20 at positions from criteriaSeekTable, so both the
		/// record size and the seek step of 8 follow from that count of two.
		/// </summary>
		internal IList<SolverK2Files.DeformationRecord> BuildTrussResults(IFemElement2D theFemElem)
		{
			IList<SolverK2Files.DeformationRecord> list = new List<SolverK2Files.DeformationRecord>();
			FileSeekFemElem2D value;
			value = default(FileSeekFemElem2D);
			if (InstanceHolder105.Invoke(criteriaSeekTable, Element1DIdResolver.Invoke(theFemElem), ref value))
			{
				int iseek = InstanceHolder129.Get(value.Seek);
				for (int i = 0; i < value.NumNode; i++)
				{
					float[] array = new float[2 * InstanceHolder031.Get(this)];
					SolverK2Files.DeformationRecord item = new SolverK2Files.DeformationRecord(2 * InstanceHolder031.Get(this));
					NodeIdAssigner.Invoke(item, NodeIdAtResolver.Invoke(theFemElem, i));
					ElementIdAssigner.Invoke(item, Element1DIdResolver.Invoke(theFemElem));
					for (int j = 0; j < InstanceHolder031.Get(this); j++)
					{
						int readCount = InstanceHolder39.Invoke(filer20, array, iseek, 2);
						iseek += 4 * 2;
						int valueOffset = j * 2;
						item.Values[valueOffset] = array[0];
						item.Values[valueOffset + 1] = array[1];
					}
					InstanceHolder0262.Invoke(list, item);
				}
				if (value.NumNode == 3)
				{
					SolverK2Files.DeformationRecord femElemDisplacementResults = new SolverK2Files.DeformationRecord(2 * InstanceHolder031.Get(this));
					int j = 0;
					while (j < InstanceHolder031.Get(this))
					{
						int valueOffset = j * 2;
						femElemDisplacementResults.Values[valueOffset] = 0f;
						femElemDisplacementResults.Values[valueOffset + 1] = 0f;
						j++;
					}
					NodeIdAssigner.Invoke(femElemDisplacementResults, 0);
					ElementIdAssigner.Invoke(femElemDisplacementResults, Element1DIdResolver.Invoke(theFemElem));
					InstanceHolder0262.Invoke(list, femElemDisplacementResults);
				}
			}
			return list;
		}

		/// <summary>
		/// Unlike the other builders, this one looks up entries per node id in
		/// contactStressSeekTable and sets element id 0 on each record. A node without an entry
		/// produces no record, so the list may hold fewer records than nodes, and it never gets a
		/// padding record.
		/// </summary>
		internal IList<SolverK2Files.DeformationRecord> BuildSpringResults(IFemElement2D theFemElem)
		{
			IList<SolverK2Files.DeformationRecord> list = EntryListFactory.Get();
			List<int> nodeIdList = IntListFactory.Get();
			// The list starts with three node ids taken from the element. InstanceHolder055 gets
			// the id from InstanceHolder007 only when InstanceHolder40 returns true for the
			// element.
			KestrelHolder.Invoke(nodeIdList, FirstNodeResolver.Invoke(theFemElem));
			KestrelHolder.Invoke(nodeIdList, InstanceHolder1062.Invoke(theFemElem));
			KestrelHolder.Invoke(nodeIdList, ThirdNodeResolver.Invoke(theFemElem));
			IList<int> nodeIds = nodeIdList;
			if (InstanceHolder40.Invoke(theFemElem))
			{
				InstanceHolder055.Invoke(nodeIds, InstanceHolder007.Invoke(theFemElem));
			}
			IEnumerator<int> enumerator = InstanceHolder0922.Invoke(nodeIds);
			try
			{
				while (EnumeratorAdvancer.Invoke(enumerator))
				{
					int nodeId = InstanceHolder14.Invoke(enumerator);
					FileSeekFemElem2D value;
					value = default(FileSeekFemElem2D);
					if (InstanceHolder105.Invoke(contactStressSeekTable, nodeId, ref value))
					{
						int iseek = InstanceHolder129.Get(value.Seek);
						float[] array = new float[2 * InstanceHolder031.Get(this)];
						SolverK2Files.DeformationRecord femElemDisplacementResults = new SolverK2Files.DeformationRecord(2 * InstanceHolder031.Get(this));
						int j = 0;
						while (j < InstanceHolder031.Get(this))
						{
							int readCount = InstanceHolder39.Invoke(filer16, array, iseek, 2);
							iseek += 8;
							int valueOffset = j * 2;
							// The first value of each pair is stored with its sign flipped and the
							// second as read, so a pair read as (3.0, 0.5) is stored as (-3.0,
							// 0.5).
							femElemDisplacementResults.Values[valueOffset] = -array[0];
							femElemDisplacementResults.Values[valueOffset + 1] = array[1];
							j++;
						}
						NodeIdAssigner.Invoke(femElemDisplacementResults, nodeId);
						ElementIdAssigner.Invoke(femElemDisplacementResults, 0);
						InstanceHolder0262.Invoke(list, femElemDisplacementResults);
					}
				}
			}
			finally
			{
				// The enumerator cleanup call sits in finally, so it runs even when a read throws.
				if (enumerator != null)
				{
					InstanceHolder068.Invoke(enumerator);
				}
			}
			return list;
		}

		/// <summary>
		/// Reads three values per step from filer10 at positions from foundationSeekTable. The seek
		/// step of 12 matches that count.
		/// </summary>
		internal IList<SolverK2Files.DeformationRecord> BuildBeamResults(IFemElement2D theFemElem)
		{
			IList<SolverK2Files.DeformationRecord> list = new List<SolverK2Files.DeformationRecord>();
			FileSeekFemElem2D value;
			value = default(FileSeekFemElem2D);
			if (InstanceHolder105.Invoke(foundationSeekTable, Element1DIdResolver.Invoke(theFemElem), ref value))
			{
				int iseek = InstanceHolder129.Get(value.Seek);
				for (int i = 0; i < value.NumNode; i++)
				{
					float[] array = new float[3 * InstanceHolder031.Get(this)];
					SolverK2Files.DeformationRecord item = new SolverK2Files.DeformationRecord(3 * InstanceHolder031.Get(this));
					NodeIdAssigner.Invoke(item, NodeIdAtResolver.Invoke(theFemElem, i));
					ElementIdAssigner.Invoke(item, Element1DIdResolver.Invoke(theFemElem));
					for (int j = 0; j < InstanceHolder031.Get(this); j++)
					{
						int readCount = InstanceHolder39.Invoke(filer10, array, iseek, 3);
						iseek += 4 * 3;
						int valueOffset = j * 3;
						// The first value is clamped to at most zero and then negated, so the
						// stored value is never below zero: -2.5 is stored as 2.5, while 1.2
						// becomes zero.
						if (array[0] > 0f)
						{
							array[0] = 0f;
						}
						item.Values[valueOffset] = -array[0];
						item.Values[valueOffset + 1] = array[1];
						item.Values[valueOffset + 2] = array[2];
					}
					InstanceHolder0262.Invoke(list, item);
				}
				if (value.NumNode == 3)
				{
					SolverK2Files.DeformationRecord femElemDisplacementResults = new SolverK2Files.DeformationRecord(3 * InstanceHolder031.Get(this));
					int j = 0;
					while (j < InstanceHolder031.Get(this))
					{
						int valueOffset = j * 3;
						femElemDisplacementResults.Values[valueOffset] = 0f;
						femElemDisplacementResults.Values[valueOffset + 1] = 0f;
						femElemDisplacementResults.Values[valueOffset + 2] = 0f;
						j++;
					}
					NodeIdAssigner.Invoke(femElemDisplacementResults, 0);
					ElementIdAssigner.Invoke(femElemDisplacementResults, Element1DIdResolver.Invoke(theFemElem));
					InstanceHolder0262.Invoke(list, femElemDisplacementResults);
				}
			}
			return list;
		}

		/// <summary>
		/// Fills allData with iniRegister values from one of three streams chosen by
		/// typeEstructural, starting at the seek from GetSeekValue. Any result type not listed
		/// returns without reading.
		/// </summary>
		private void ReadResultBlock(TypeResults typeEstructural, ResObjectSelectItem theObject, int iniRegister, int wantedSize, ref float[] allData)
		{
			int value = IndexLookup.Get(this, typeEstructural, theObject);
			int elementCount = ReadElementCount();
			int iseek = GetSeekValue(SelectItemIdResolver.Invoke(theObject), typeEstructural);
			switch (typeEstructural)
			{
			default:
				return;
			case TypeResults.MEMBRANE_STRESS:
				// For membrane stress the block is read at iseek only when (elementCount * 6 + 1)
				// * value reaches iniRegister. For example, 10 elements and a value of 2 give 122,
				// which is enough for an iniRegister of 100. Otherwise the read starts at the
				// stream's current position from ArborHolder.
				if ((elementCount * 6 + 1) * value >= iniRegister)
				{
					bool stressRead = InstanceHolder0882.Invoke(filer03, allData, iseek, iniRegister);
					// ReadValueForType is called only when the lookup value differs from
					// wantedSize.
					if (value != wantedSize)
					{
						int stressValue = ReadValueForType(SelectItemIdResolver.Invoke(theObject), typeEstructural, iseek, wantedSize);
					}
				}
				else
				{
					// rtpos is taken before the read, so ReadValueForType receives the position as
					// it stood before InstanceHolder0882 ran. The read itself fetches that
					// position again and casts it to int.
					long rtpos = ArborHolder.Invoke(filer03);
					bool stressReadAtPosition = InstanceHolder0882.Invoke(filer03, allData, (int)ArborHolder.Invoke(filer03), iniRegister);
					int stressValueAtPosition = ReadValueForType(SelectItemIdResolver.Invoke(theObject), typeEstructural, rtpos, wantedSize);
				}
				return;
			case TypeResults.NODAL_TEMPERATURE:
			{
				bool temperatureRead = InstanceHolder0882.Invoke(filer04, allData, iseek, iniRegister);
				return;
			}
			// Membrane force and resultant moment share the filer02 stream and the same read.
			case TypeResults.MEMBRANE_FORCE:
			case TypeResults.RESULTANT_MOMENTUM:
			{
				bool forceRead = InstanceHolder0882.Invoke(filer02, allData, iseek, iniRegister);
				return;
			}
			}
		}

		/// <summary>
		/// Unlike ReadResultBlock, this reader skips the size check and reads at the seek for the
		/// given object id. A negative seek means no read, and allData is left as passed.
		/// </summary>
		private void ReadResultAt(TypeResults typeEstructural, int theObject, int iniRegister, ref float[] allData)
		{
			int seek = GetSeekValue(theObject, typeEstructural);
			if (seek < 0)
			{
				return;
			}
			switch (typeEstructural)
			{
			default:
				return;
			case TypeResults.MEMBRANE_STRESS:
				int stressReadCount = InstanceHolder39.Invoke(filer03, allData, seek, iniRegister);
				return;
			case TypeResults.NODAL_TEMPERATURE:
				int temperatureReadCount = InstanceHolder39.Invoke(filer04, allData, seek, iniRegister);
				return;
			case TypeResults.MEMBRANE_FORCE:
			case TypeResults.RESULTANT_MOMENTUM:
				{
					int forceReadCount = InstanceHolder39.Invoke(filer02, allData, seek, iniRegister);
					return;
				}
			// These two types leave the switch and fall through to the filer02 read below, which
			// is the same stream the force types use. Any type not listed in the switch returns
			// without reading.
			case TypeResults.MEMBRANE_STRAIN:
			case TypeResults.BENDING_MOMENT_AND_TORSION:
				break;
			}
			int readCount = InstanceHolder39.Invoke(filer02, allData, seek, iniRegister);
		}
	}
}
