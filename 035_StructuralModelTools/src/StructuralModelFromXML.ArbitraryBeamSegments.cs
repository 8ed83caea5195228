/*
 * Splits a beam's polyline at the span boundaries of an arbitrary beam and works out, for every
 * resulting segment, which span it lies in and where it starts and ends within that span.
 * DivideSegmentsForArbitraryBeam does the splitting and fills the shared list of
 * SegmentGeometryForArbitraryBeam entries. It uses CreateDividedPolyline to swap one segment for
 * its pieces. TaperedSegmentCss later reads that list by segment index to produce start and end
 * cross-sections and eccentricities. Lengths are compared with a 1e-05 tolerance throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Windows;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{
		/// <summary>
		/// Returns the same segmentGeometry object with its segments replaced by the split ones, so
		/// existing references to it see the new geometry; listSegmentGeomData receives one entry
		/// per new segment that falls inside some span.
		/// </summary>
		private IPolyLine3D DivideSegmentsForArbitraryBeam(IStructuralModel structuralModel, IPolyLine3D segmentGeometry,  
			ArbitraryBeamDataXml arbitraryData, IList<SegmentGeometryForArbitraryBeam> listSegmentGeomData)
		{
			if (arbitraryData == null)
				return segmentGeometry;
            
			// first copy the original segments of IPolyLine3D
			IPolyLine3D polyNewSegment = new PolyLine3D();
			double length;
			foreach (ISegment3D seg in segmentGeometry.Segments)
			{
				// The clone is given the original point objects back, so the copy shares its end
				// points with the model geometry rather than holding copies of them.
				ISegment3D geom = seg.Clone(true);
				geom.StartPoint = seg.StartPoint;
				geom.EndPoint = seg.EndPoint;
				polyNewSegment.Add(geom);
			}
	
			length = polyNewSegment.Magnitude();
			List<double> suppPositions = new List<double>();
         
			// calculate resulting length of the segment and find out, which point of the member division points is contained in beginning or end
			double distanceMark = 0;
			foreach (SpanBeamDataXml span in arbitraryData.Span)
			{
            
				// For PolyLinePercentage a span value is a fraction of the whole polyline length,
				// otherwise an absolute length; e.g. length 10 with spans 0.3 and 0.7 gives marks
				// 3 and 10.
				double length2 = arbitraryData.Type == ArbitraryBeamType.PolyLinePercentage ? span.Value * length : span.Value;
				distanceMark += length2;
            
				// Only marks strictly inside the polyline are division points, so in the example
				// above only 3 is kept and the end mark 10 is dropped.
				if (TOpenDataAll.DoubleGreater(distanceMark, 0, 1e-05) && 
					TOpenDataAll.DoubleLesser(distanceMark, length, 1e-05))
					suppPositions.Add(distanceMark);
			}
         
			// define the new segments and get points where these segments are connected
			int currentSegment = 0;                    
			double currPos = 0;
			Vector3D firstPointOfPart = default(Vector3D);
			polyNewSegment.GetFirst(out firstPointOfPart);
			foreach (double position in suppPositions)
			{
				bool notFinished = true;
				// The walk restarts at the first segment for every position because the polyline
				// was rebuilt by the previous split, while positions stay measured from the
				// polyline start.
				currPos = 0;
				currentSegment = 0;
				
				for (;currentSegment < polyNewSegment.Segments.Count() && notFinished != false; currentSegment++)
				{                                                                                   
					double prevPos = currPos;
					ISegment3D currentSeg = polyNewSegment.Segments.ElementAt(currentSegment);
					currPos += currentSeg.Magnitude();                                                     
					// A position lying on an existing joint between segments satisfies neither
					// strict comparison and causes no split.
					if (TOpenDataAll.DoubleGreater(position, prevPos, 1e-05) &&
						TOpenDataAll.DoubleLesser(position, currPos, 1e-05))  // the division point lies inside the segment
					{
						double lengthSegment = currentSeg.Magnitude();
						IPolyLine3D newPoly = new PolyLine3D();
						IPoint3D connPoint = null;
               
						// Relative parameter along the segment, e.g. position 3 on a segment from
						// 2 to 6 gives 0.25.
						double localPosition = (position - prevPos) / lengthSegment;                       
						if (TOpenDataAll.DoubleGreater(lengthSegment, 0, 1e-05))
						{
							// split a segment using a newly found point
							if (currentSeg.PointInCoordRel(localPosition, out connPoint))
							{
								if (currentSeg.SegmentType == SegmentType.LineSegment)
								{
									int inx = structuralModel.Points.IndexOf(connPoint);
									ILineSegment3D newSegment = new LineSegment3D(currentSeg.StartPoint, connPoint);  // beginning of the original segment to the new point
									newPoly.Add(newSegment);                            
									newSegment = new LineSegment3D(connPoint, currentSeg.EndPoint);  // end of the original segment to the new point
									newPoly.Add(newSegment);
								}
								else if (currentSeg.SegmentType == SegmentType.ArcSegment)
								{
									IPoint3D connPointTwo = null;
									// An arc needs a third point, so each half is defined through
									// the point halfway along its own parameter range:
									// localPosition/2 for the first half and the midpoint between
									// localPosition and 1 for the second.
									if (currentSeg.PointInCoordRel(localPosition / 2, out connPointTwo))
									{
										int inx1 = structuralModel.Points.IndexOf(connPointTwo);
										int inx2 = structuralModel.Points.IndexOf(connPoint);
										IArcSegment3D newArcSeg = new ArcSegment3D(currentSeg.StartPoint, connPointTwo, connPoint); // from original segment start to new point                                 
										newPoly.Add(newArcSeg);
                        
										if (currentSeg.PointInCoordRel(localPosition + (1 - localPosition) / 2, out connPointTwo))       // split the remaining half of segment
										{
											int inx3 = structuralModel.Points.IndexOf(connPointTwo);
											newArcSeg = new ArcSegment3D(connPoint, connPointTwo, currentSeg.EndPoint);
											newPoly.Add(newArcSeg);
										}
									}
								}
								// create a new segment polyline, original segment replaced by a new won
								polyNewSegment = CreateDividedPolyline(polyNewSegment, newPoly, currentSegment);                                      
							}
						}
						// Stops the search after the containing segment is found, whether or not
						// the split succeeded.
						notFinished = false;
					}
				} 
			}
         
			currentSegment = 0;
			currPos = 0;
			// define parameters of arbitrary beam
			while (currentSegment < polyNewSegment.Segments.Count())
			{
				double prevPos = currPos;
				ISegment3D currentSeg = polyNewSegment.Segments.ElementAt(currentSegment);
				currPos += currentSeg.Magnitude();                       
            
				SegmentGeometryForArbitraryBeam segmentArbGeomData = new SegmentGeometryForArbitraryBeam();
				segmentArbGeomData.SetSegmentIndex(currentSegment);
				int inx = 0;
				double distance = 0;
				bool notFinished = true;
				// Finds the first span with positive length whose end lies beyond the segment
				// start; because the polyline was split at span ends, the segment then lies within
				// that span.
				while (inx < arbitraryData.Span.Count() && notFinished != false)
				{
					double spanStart = distance;
					SpanBeamDataXml span = arbitraryData.Span.ElementAt(inx);
					double length2 = arbitraryData.Type == ArbitraryBeamType.PolyLinePercentage ? span.Value * length : span.Value;
					distance = spanStart + length2;
				
					if (TOpenDataAll.DoubleGreater(length2, 0, 1e-05))
					{
						if (TOpenDataAll.DoubleGreater(distance, prevPos, 1e-05))
						{
							// Start and End are relative positions inside the span; e.g. spans of
							// 3 and 7 and a segment from 3 to 10 skip span 0 (end 3 is not beyond
							// 3) and give span 1 with Start 0 and End 1.
							segmentArbGeomData.SetId(inx);
							if (TOpenDataAll.DoubleEqual(prevPos, spanStart, 1e-05))
								segmentArbGeomData.SetStart(0);
							else
								segmentArbGeomData.SetStart((prevPos - spanStart) / length2);
                     
							if (TOpenDataAll.DoubleEqual(distance, currPos, 1e-05))
								segmentArbGeomData.SetEnd(1);
							else
								segmentArbGeomData.SetEnd((currPos - spanStart) / length2);
                  
							// A segment that no positive span reaches gets no entry in the list.
							listSegmentGeomData.Add(segmentArbGeomData);
					
							notFinished = false;
						}
					}
					inx++;
				}
				currentSegment++;
			}
         
			(segmentGeometry.Segments as IList<ISegment3D>).Clear();
         
			foreach (ISegment3D segment in polyNewSegment.Segments)
			{
				if (segment is LineSegment3D)
				{
					int inx = structuralModel.Points.IndexOf(segment as LineSegment3D);
				}
				else if (segment is ArcSegment3D)
				{
					int inx = structuralModel.Points.IndexOf(segment as ArcSegment3D);
				}
				// The original polyline object is refilled instead of being replaced, keeping its
				// identity for the caller.
				segmentGeometry.Add(segment);
			}
            
			return segmentGeometry;
		}                                 
		
		
		/// <summary>
		/// Builds a new polyline in which the segment at inxSegment is replaced by all segments of
		/// dividedSegmentPoly, keeping the order of the others; the segment objects themselves are
		/// reused, not cloned.
		/// </summary>
		private IPolyLine3D CreateDividedPolyline(IPolyLine3D origPoly, IPolyLine3D dividedSegmentPoly,
			int inxSegment)
		{
			var polyLine = new PolyLine3D();
			// Add all segments until the segment to be replaced
			for (int i = 0; i < inxSegment; i++)
			{
				polyLine.Add(origPoly.Segments.ElementAt(i));
			}
			
			// Add the new segments
			foreach (ISegment3D seg in dividedSegmentPoly.Segments)
			{					
				polyLine.Add(seg);
			}
			
			// Add the remaining segments
			for (int i = inxSegment + 1; i < origPoly.Count; i++)
			{
				polyLine.Add(origPoly.Segments.ElementAt(i));
			}	
			
			return polyLine;
		}
		
		/// <summary>
		/// Returns true only when both a start and an end cross-section were found; on every early
		/// false return the cross-sections stay null and both eccentricities are zero.
		/// </summary>
		private  bool TaperedSegmentCss(IStructuralModel structuralModel, int inxSegment,
			ArbitraryBeamDataXml arbitraryData, IList<SegmentGeometryForArbitraryBeam> listSegmentGeomData, MemberDataXml ribMemberData, string memberName, out ICrossSection begCss,
			out ICrossSection endCss, out Point addEccBeg, out Point addEccEnd)
		{
			int id = inxSegment;
			ICssFactory factory = structuralModel.CrossSectionFactory;
			begCss = null;
			endCss = null;
			addEccBeg = new Point(0, 0);
			addEccEnd = new Point(0, 0);

			if (listSegmentGeomData == null || listSegmentGeomData.Count == 0)
				return false;
				
			// Uses the first entry recorded for this segment index, matching the order in which
			// DivideSegmentsForArbitraryBeam added them.
			var segment = listSegmentGeomData.Where(x => x.SegmentIndex == id).FirstOrDefault();
			if (segment == null)
			{
				return false;
			}
			
			if (arbitraryData == null || segment.Id < 0 || segment.Id >= arbitraryData.Span.Count())
			{
				return false; //span does not exist
			}
			
			SpanBeamDataXml segmentData = arbitraryData.Span.ElementAt(segment.Id);
			
			if (segmentData != null)
			{
				// Eccentricity and cross-section are taken at the segment's relative Start and End
				// inside the span, which gives the taper between the two ends.
				addEccBeg = GetArbitraryBeamEccentricity(segmentData, segment.Start);
				addEccEnd= GetArbitraryBeamEccentricity(segmentData, segment.End);
				begCss = GetArbitraryBeamCs(structuralModel, segmentData, segment.Start);
				endCss = GetArbitraryBeamCs(structuralModel, segmentData, segment.End);
				
				if (ribMemberData != null) // create a sectin from parametrization, with overrided parameters
				{
					Dictionary<string, IList<Guid>> memberDataByFox = new Dictionary<string, IList<Guid>>();
					// The next key is read again before the second call, so if the first call adds
					// a section to mapCrossSections the end section does not reuse its key.
					int csId = GetMaxKey(null, null, mapCrossSections) + 1;
					var decorationCrossSectionRib = CreateDecorationCssFromRibXML(begCss, factory, ribCssList, mapCrossSections, csId, mapCreatedCssIndex, ribMemberData, memberName, memberDataByFox);
					csId = GetMaxKey(null, null, mapCrossSections) + 1;
					var decorationCrossSectionEndRib = CreateDecorationCssFromRibXML(endCss, factory, ribCssList, mapCrossSections, csId, mapCreatedCssIndex, ribMemberData, memberName, memberDataByFox);
					
					if (memberDataByFox.Count > 0)
					{
						// Each collected member Guid is given the decoration stored under its key
						// once both sections have been created.
						foreach (var elementMemberData in memberDataByFox)
						{
							foreach(var memberGuid in elementMemberData.Value)
								SetDecorationForRibXMLmemberFromFoxItem(memberGuid, elementMemberData.Key);
						}
					}
					
					// The decorated sections are used only as a pair; if either creation returns
					// null, both plain span sections are kept.
					if (decorationCrossSectionRib != null && decorationCrossSectionEndRib != null)
					{
						begCss = decorationCrossSectionRib;
						endCss = decorationCrossSectionEndRib;
					}
				}
				

				// Fallback only for the first span with no CrossId and a positive CrosshapeId,
				// when no span section could be built.
				if (begCss == null && endCss == null && segmentData.Id == 0 && segmentData.CrossId == null &&
				    segmentData.CrosshapeId > 0)
				{
				
					ICrossSection crossSection = null;
					int crossId = segmentData.CrosshapeId;
					ISimpleConversionTableID table = structuralModel.ConversionTableFactory.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), nameof(GALVENO.StructModel.Conversion.ISimpleConversionTableID));
					if (table != null)
					{
						object outValue = crossId;
						// The id is translated back through the conversion table when a mapping
						// exists, otherwise the raw CrosshapeId is used as the key into
						// mapCrossSections.
						if (table.TryGetOriginalValue(crossId, out outValue))
							crossId = (int)outValue;
					}

					if (mapCrossSections.TryGetValue(crossId, out crossSection))
					{
						if (crossSection != null)
							begCss = crossSection;
					}
				}
				
				return begCss != null && endCss != null;
			}
			
			
			return false;
		}	
		
	}
}
