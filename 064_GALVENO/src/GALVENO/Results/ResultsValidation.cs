/*
 * Checks the nodal deformation results of one analysis against a translation limit and a rotation
 * limit, stopping at the first record that exceeds either. ValidateNodalDeformations reads six
 * floats per node for each load case and, on a violation, uses SelectResult to pick the dominant
 * component and GetNodeID to map the node's position to its id. The outcome is wrapped in a
 * ValidationResult holding a status and one node entry.
 */
using System;
using System.Collections.Generic;

namespace GALVENO.Results
{
	public static class ResultsValidation
	{
		public static ValidationResult ValidateNodalDeformations(string filePath, double limitDisplacement, double limitRotation)
		{
			// If either file fails to open or the float count is not a multiple of six, Ok is
			// returned with a single null entry in Nodes.
			var status = ValidationResult.ValidationStatus.Ok;
			ValidationResult.NodeData nData = null;
			var intReader = new ResultsStorage.Int64BlockReader();
			var floatReader = new ResultsStorage.FloatBlockReader();
			if (floatReader.Open(ResultsPaths.ResultsFilePath(filePath, ResultsPaths.ResultType.NodalDeformations)))
			{
				if (floatReader.Count % 6 == 0)
				{
					if (intReader.Open(ResultsPaths.ResultsFilePath(filePath, ResultsPaths.ResultType.NodalDeformationsIds)))
					{
						int intOffset = 0;
						int floatOffset = 0;
						long[] intData = new long[2];
						int intDataCount = intData.Length;
						float[] floatData = new float[6];
						int floatDataCount = floatData.Length;

						// The first pair in the id file is the header: the load case count, then
						// the node count per load case.
						intOffset += intReader.Read(intData, intOffset, intDataCount);
						long loadCases = intData[0];
						long nodes = intData[1];

						for (long i = 0; i < loadCases; ++i)
						{
							// Each load case starts with its own pair, whose first value becomes
							// LoadCase in any reported NodeData.
							intOffset += intReader.Read(intData, intOffset, intDataCount);
							for (long n = 0; n < nodes; ++n)
							{
								// The six floats are three translations followed by three
								// rotations.
								floatOffset += floatReader.Read(floatData, floatOffset, floatDataCount);
								// Every record of the load case, the last ones too, is checked
								// against the limits.
								if (n < nodes)
								{
									// Translations are tested first, so a node exceeding both
									// limits is reported as DisplacementExceeded.
									if ((Math.Abs(floatData[0]) > limitDisplacement) ||
										(Math.Abs(floatData[1]) > limitDisplacement) ||
										(Math.Abs(floatData[2]) > limitDisplacement))
									{
										SelectResult(floatData[0], floatData[1], floatData[2], "Translational", out float value, out string valueType);
										nData = new ValidationResult.NodeData()
										{
											Node = GetNodeID(n, filePath),
											LoadCase = intData[0],
											Value = value,
											Name = valueType
										};
										status = ValidationResult.ValidationStatus.DisplacementExceeded;
										// The break leaves the node loop and the status check
										// below leaves the load case loop, so only the first
										// violation is reported.
										break;
									}
									if ((Math.Abs(floatData[3]) > limitRotation) || (Math.Abs(floatData[4]) > limitRotation) || (Math.Abs(floatData[5]) > limitRotation))
									{
										SelectResult(floatData[3], floatData[4], floatData[5], "Rotational", out float value, out string valueType);
										nData = new ValidationResult.NodeData()
										{
											Node = GetNodeID(n, filePath),
											LoadCase = intData[0],
											Value = value,
											Name = valueType
										};
										status = ValidationResult.ValidationStatus.RotationExceeded;
										break;
									}
								}
							}
							if (status != ValidationResult.ValidationStatus.Ok)
								break;
						}
						floatReader.Close();
						intReader.Close();
					}
				}
			}
			return new ValidationResult(status, new ValidationResult.NodeData[] { nData });
			
		}

		/// <summary>
		/// Reopens the node id file on every call, reads its count and then all ids, and returns
		/// the id at the given position, or -1 if the file doesn't open or the position is out of
		/// range.
		/// </summary>
		private static long GetNodeID(long index, string filePath)
		{
			long nodeID = -1;
			var intReader = new ResultsStorage.Int64BlockReader();
			if (intReader.Open(ResultsPaths.ResultsFilePath(filePath, ResultsPaths.ResultType.Nodes)))
			{
				int offset = 0;
				long[] ids = { 0 };
				int length = ids.Length;

				offset += intReader.Read(ids, offset, length);
				long numberOfIds = ids[0];
				if ((index < numberOfIds) && (index >= 0))
				{
					ids = new long[numberOfIds];
					length = ids.Length;
					offset += intReader.Read(ids, offset, length);
					nodeID = ids[(int)index];
				}
				intReader.Close();
			}
			return nodeID;
		}

		/// <summary>
		/// Returns the signed component with the largest magnitude and its axis name, for example
		/// (1, -3, 2) gives -3 and "Y". On equal magnitudes X beats Z and Y beats X.
		/// </summary>
		private static void SelectResult(float v0, float v1, float v2, string category, out float value, out string valueType)
		{
			if(Math.Abs(v2) > Math.Abs(v0))
			{
				if (Math.Abs(v2) > Math.Abs(v1))
				{
					value = v2;
					valueType = $"{category}Z";
				} 
				else
				{
					if(Math.Abs(v0) > Math.Abs(v1))
					{
						value = v0;
						valueType = $"{category}X";
					} else
					{
						value = v1;
						valueType = $"{category}Y";
					}

				}
			} else
			{
				if(Math.Abs(v0) > Math.Abs(v1))
				{
					value = v0;
					valueType = $"{category}X";
				} else
				{
					value = v1;
					valueType = $"{category}Y";
				}
			}
		}
	}

	public class ValidationResult
	{
		public enum ValidationStatus
		{
			Ok, DisplacementExceeded, RotationExceeded
		}

		public class NodeData
		{
			public long Node { get; set; }
			public long LoadCase { get; set; }
			public float Value { get; set; }
			public string Name { get; set; }
		}

		public ValidationResult(ValidationStatus status, IEnumerable<NodeData> nodes)
		{
			Status = status;
			Nodes = nodes;
		}

		public ValidationStatus Status { get; private set; }

		public IEnumerable<NodeData> Nodes { get; private set; }
	}
}
