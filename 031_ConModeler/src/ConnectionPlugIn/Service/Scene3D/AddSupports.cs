/*
 * Draws support symbols at the ends of the connection's beams. For each ConnectedBeam that is not
 * an added member and has beam properties, the support code chooses fixed supports at the begin
 * end, the end end or both. An end not chosen gets a symbol of its segment end behaviour unless
 * that behaviour is Free, and at the begin end only for continuous beams. Each symbol sits 0.020
 * beyond the reference line end along local X and is sized from the cross-section bounds. The
 * cache is cleared first so it holds only this run's symbols.
 */
using SyneLin.Presentation.Scene3D;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Commands;
using SyneLin.ConnectionPresenter;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// Class supports drown on the beam ends
	/// </summary>
	internal class AddSupports : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		#region Public methods

        /// <summary>
        /// executes the build task
        /// </summary>
        /// <param name="source">the source repositiory for the task</param>
        /// <param name="setup">the setup for the build task</param>
        /// <param name="target">the target data model</param>
        /// <param name="cache">the data model item cache</param>
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Count > 0)
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}
			
				IConnectionModel cModel = source.ConnectionOperations.ConnectionModel;

				// In frame analysis, continuous beams are treated differently below.
				bool isFrame = (source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Frame);

			foreach (IConnectedBeam beamKV in cModel.Beams.Values)
			{
				// The sign is -1 for beams connected by their end point, which flips the 0.020
				// offsets: the begin symbol moves +0.020 along local X instead of -0.020.
				double sign = ConnectedBeamTools.IsConnectedByEndPoint(beamKV) ? -1 : 1;
				if (beamKV is ConnectedBeam beam && !ConnectedBeamTools.IsAddedMember(beam))
				{
					Matrix44 lcs = beam.LCS as Matrix44;
					IPoint3D supportPoint = null;

					IList<IPoint3D> pList = GeomOperation.GetPolylinePoints(beam.ReferenceLine);
					IBeamProperties beamProps = beam.GetBeamProperties();
					if (beamProps != null)
					{
						int supportCode = beamProps.SupportCode; // 1 = begin, 2 = end;
						BeamSegmentEndFlags sEType = beamProps.SegmentEndBehavior;

						bool isContinuous = beamKV.IsContinuous();
						// In frame analysis a continuous beam coded BeginEnd keeps only a fixed
						// begin support. Its end then falls to the behaviour branch as Continuous.
						if ((isFrame && isContinuous) && supportCode == (int)SupportedArea.SupportPoint.BeginEnd)
						{
							supportCode = (int)SupportedArea.SupportPoint.Begin;
							sEType = BeamSegmentEndFlags.Continuous;
						}
						if (supportCode == (int)SupportedArea.SupportPoint.Begin || supportCode == (int)SupportedArea.SupportPoint.BeginEnd)
						{
							// Transforming the local offset and subtracting the origin gives a
							// global direction vector, which is then added to the first reference
							// point.
							IPoint3D shift = new Point3D(-0.020 * sign, 0, 0);
							shift = lcs.TransformToGCS(shift);
							Vector3D diff = GeomOperation.Subtract(shift, lcs.Origin);
							supportPoint = GeomOperation.Add(pList[0], diff);

							SupportVM sVM = new SupportVM(
								new Matrix44(beam.LCS.AxisY, beam.LCS.AxisZ) { Origin = supportPoint },
								supportPoint);
							sVM.SupportType = BeamSegmentEndFlags.SupportFixed;
							if(beam.CrossSection != null)
							{
								System.Windows.Rect bounds = beam.CrossSection.Bounds;
								// The symbol takes 0.65 of the larger bound: a 0.30 by 0.15
								// section gives 0.195 for both width and height.
								sVM.Width = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
								sVM.Height = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
							}
							target.AddDataElement(sVM);
							cache.Add(sVM);
						}
						else if (sEType != BeamSegmentEndFlags.Free && isContinuous)
						{
							// At the begin end, a non-fixed symbol is drawn only for continuous
							// beams and takes the segment end behaviour as its type.
							IPoint3D shift = new Point3D(-0.020 * sign, 0, 0);
							shift = lcs.TransformToGCS(shift);
							Vector3D diff = GeomOperation.Subtract(shift, lcs.Origin);
							supportPoint = GeomOperation.Add(pList[0], diff);

							SupportVM sVM = new SupportVM(
								new Matrix44(beam.LCS.AxisY, beam.LCS.AxisZ) { Origin = supportPoint },
								supportPoint);
							sVM.SupportType = sEType;
							if(beam.CrossSection != null)
							{
								System.Windows.Rect bounds = beam.CrossSection.Bounds;
								sVM.Width = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
								sVM.Height = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
							}
							target.AddDataElement(sVM);
							cache.Add(sVM);
						}

						// The end symbol is placed from the last reference point, and its offset
						// sign is the opposite of the begin offset.
						if (supportCode == (int)SupportedArea.SupportPoint.End || supportCode == (int)SupportedArea.SupportPoint.BeginEnd)
						{
							IPoint3D shift = new Point3D(0.020 * sign, 0, 0);
							shift = lcs.TransformToGCS(shift);
							Vector3D diff = GeomOperation.Subtract(shift, lcs.Origin);
							supportPoint = GeomOperation.Add(pList[pList.Count - 1], diff);

							SupportVM sVM = new SupportVM(
								new Matrix44(beam.LCS.AxisY, beam.LCS.AxisZ) { Origin = supportPoint },
								supportPoint);
							sVM.SupportType = BeamSegmentEndFlags.SupportFixed;
							if (beam.CrossSection != null)
							{
								System.Windows.Rect bounds = beam.CrossSection.Bounds;
								sVM.Width = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
								sVM.Height = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
							}
							target.AddDataElement(sVM);
							cache.Add(sVM);
						}
						else if (sEType != BeamSegmentEndFlags.Free)
						{
							// Unlike the begin end, a non-fixed end symbol is drawn whenever the
							// behaviour is not Free, whether or not the beam is continuous.
							IPoint3D shift = new Point3D(0.020 * sign, 0, 0);
							shift = lcs.TransformToGCS(shift);
							Vector3D diff = GeomOperation.Subtract(shift, lcs.Origin);
							supportPoint = GeomOperation.Add(pList[pList.Count - 1], diff);

							SupportVM sVM = new SupportVM(
								new Matrix44(beam.LCS.AxisY, beam.LCS.AxisZ) { Origin = supportPoint },
								supportPoint);
							sVM.SupportType = sEType;
							if (beam.CrossSection != null)
							{
								System.Windows.Rect bounds = beam.CrossSection.Bounds;
								sVM.Width = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
								sVM.Height = 0.65 * System.Math.Max(bounds.Width, bounds.Height);
							}
							target.AddDataElement(sVM);
							cache.Add(sVM);
						}
					}
				}
			}
		}
		#endregion
	}
}
