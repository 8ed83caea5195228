/*
 * Converts three kinds of open-model objects into structural-model objects: one-dimensional
 * members, points on lines and point loads on lines. Each converter acts only when both the source
 * and the target have the expected types, and it returns true whatever happens. Referenced hinges
 * and elements are resolved on demand through ConvertObject, which receives the same creator,
 * refMap and messages. A member builds a polyline axis from its elements' segments and stores it
 * in its properties. The point and load converters find the polyline in the model's polyline
 * container that holds a referenced segment, then restate the position along that whole polyline.
 */
using System;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using CI.DataModel;
using R = SyneLin.OpenModel;
using o3D = SyneLin.OpenModel.Geometry3D;
using m = SyneLin.OpenModel.Message;
using c = SyneLin.OpenModel.Connection;
using mm = SyneLin.OpenModel.Model;
using l = SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.UserObjects;
using CI.DataStorage;
using System.Xml.Linq;
using PrideZa.Diagnostics;
using Jsschemas = Newtonsoft.Json;
using StructuralModelTools.Creator;

namespace StructuralModelTools.Creator
{
  public partial class ObjectsFactory
  {

    /// <summary>
    /// Copies the id, name and type, resolves both hinges, then rebuilds Elements from the
    /// reference elements. A reference that does not convert to an Element1D is skipped. The type
    /// cast relies on the two Member1DType enums sharing numeric values.
    /// </summary>
    bool ConvertMember1D(StructuralModelCreator creator, object openObj, object smObj, R.OpenModel openModel, ReferenceElementMap refMap, m.OpenMessages messages)
    {
      CI.Geometry3D.IPolyLine3D axis;
      if (smObj is Member1D sMember)
      {
        if (openObj is mm.Member1D member)
        {
          sMember.Id = member.Id;
          sMember.Name = member.Name;
          sMember.Type = (GALVENO.StructModel.Structure.Member1DType)member.Type;

          sMember.StartHinge = ConvertObject(creator, member, "Hinge", member.StartHingeId, openModel, refMap, messages) as IHingeElement1D;
          sMember.EndHinge = ConvertObject(creator, member, "Hinge", member.EndHingeId, openModel, refMap, messages) as IHingeElement1D;

          var elements = sMember.Elements;
          // Emptying the list first keeps a repeated conversion from adding the same elements
          // twice.
          elements.Clear();
          foreach (var refE in member.ReferenceElements)
          {
            var element = ConvertObject(creator, member, "Element", refE, openModel, refMap, messages) as Element1D;
            if (element != null)
            {
              var lstElements = sMember.Elements;
              lstElements.Add(element);
            }
          }

          // axis
          if (creator.StructuralModel.GetContainerStorage().GetContainer<CI.Geometry3D.IPolyLine3D>().TryGetValue(sMember.Axis, out axis) == false)
            axis = creator.StructuralModel.GeomItemFactory3D.CreatePolyline(sMember.Axis);

          // The axis is reused when sMember.Axis is already in the container and is created
          // otherwise. Segments are appended in element order, so the axis is continuous only when
          // the reference elements are listed end to end.
          foreach (var element in sMember.Elements)
          {
            axis.AddSegment(element.Axis);
          }

          // only check properly sorted input
          var segments = axis.GetSegments();
          // Each segment's end point is compared with the next segment's first point. The first
          // mismatch logs an error, adds one warning message and stops the scan, so a member gets
          // at most one such message.
          if (segments > 1)
          {
            for (int i = 1; i < axis.GetSegments(); i++)
            {
              var s1 = axis.GetSegment(i - 1);
              var s2 = axis.GetSegment(i);

              if (s1.GetEndPoint() != s2.GetFirstPoint())
              {
                ideaLogger.LogError("Points are not the same", null);
                m.OpenMessage openMessage = new m.OpenMessage(m.MessageNumber.User14, member,
                  $"Member geometry may not be properly sorted. It can cause a problem in Global FEM mesh and joints analysis.");

                messages.AddModelMessage(openMessage);
                break;
              }
            }
          }

          // Keying the axis by the IPolyLine3D type is how later code reads the member's
          // analytical line from its properties.
          sMember.Properties[typeof(IPolyLine3D)] = axis;

          // A segment count that differs from the element count is only logged, and conversion
          // still succeeds.
          var length = axis.GetSegmentEnumerable().Count();
          if (length != sMember.Elements.Count)
            ideaLogger.LogError($"Total elements length is not matching analytical line");
        }
      }
      return true;
    }

    /// <summary>
    /// Sets the point's position along a polyline. The element it references may be a whole
    /// polyline or a single segment of one.
    /// </summary>
    bool ConvertPointOnLine3D(StructuralModelCreator creator, object openObj, object smObj, R.OpenModel openModel, ReferenceElementMap refMap, m.OpenMessages messages)
    {
      if (smObj is CI.Geometry3D.PointOnLine smPointOnLine)
      {
        if (openObj is o3D.PointOnLine3D point)
        {
          smPointOnLine.Id = (int)point.Id;

          var el = ConvertObject(creator, point, "Element", point.Element, openModel, refMap, messages);

          if (el == null)
          {
            ideaLogger.LogError($"{point.Element.TypeName} with Id={point.Element.ObjId} doesn't exist");
          }
          else
          {
            IPolyLine3D element = null;
            var relativeDistanceFromBeginning = true;
            var relativeValue = true;
            var value = 0.0;

            if (el is ISegment3D)
            {
              PointOnLineSegmentFilter segmentFilter = new PointOnLineSegmentFilter();
              segmentFilter.seg = el as ISegment3D;

              element = creator.StructuralModel.GetContainerStorage().GetContainer<CI.Geometry3D.IPolyLine3D>().Values.FirstOrDefault(segmentFilter.ContainsSegment);
              // When no polyline holds the segment, the defaults stay: measured from the first
              // point, relative, with value 0.
              if (element != null)
              {
                double lengthTotal = 0.0;
                double lengthNor = 0.0;
                double lengthElement = 0.0;
                var found = false;

                // The loop gathers three lengths: lengthTotal is the sum of all segments,
                // lengthElement is the matched segment, and lengthNor is the sum of the segments
                // before it, because found is set before the check. For example, segments of 2, 3
                // and 5 with the middle one matched give lengthNor 2, lengthElement 3 and
                // lengthTotal 10.
                for (int i = 0; i < element.GetSegments(); i++)
                {
                  var s = element.GetSegment(i);

                  var len = s.GetLength();

                  if (s == segmentFilter.seg)
                  {
                    lengthElement = len;
                    found = true;
                  }

                  if (found == false)
                  {
                    lengthNor += len;
                  }

                  lengthTotal += len;
                }

                relativeDistanceFromBeginning = point.RelativeDistanceFromInsertionPoint;
                relativeValue = point.RelativeValue;
                value = point.Offset;

                if (point.RelativeValue)
                {
                  if (point.RelativeDistanceFromInsertionPoint)
                  {
                    // With the lengths 2, 3 and 10 and an offset of 0.5, the result is (2 + 1.5) /
                    // 10 = 0.35 of the polyline.
                    value = (lengthNor + (double)value * lengthElement) / lengthTotal;
                  }
                  else
                  {
                    // With the same numbers, the result is (10 - 2 - 1.5) / 10 = 0.65.
                    value = (lengthTotal - lengthNor - (double)value * lengthElement) / lengthTotal;
                  }
                }
                else
                {
                  if (point.RelativeDistanceFromInsertionPoint)
                  {
                    // An absolute offset is shifted by the length before the segment, so an offset
                    // of 1 becomes 3.
                    value = lengthNor + (double)value;
                  }
                  else
                  {
                    value = lengthTotal - lengthNor - (double)value * lengthElement;
                  }
                }
              }
            }
            else if (el is IPolyLine3D)
            {
              // When a polyline is referenced directly, the offset and both flags are copied
              // unchanged.
              element = el as IPolyLine3D;
              relativeDistanceFromBeginning = point.RelativeDistanceFromInsertionPoint;
              relativeValue = point.RelativeValue;
              value = point.Offset;
            }

            smPointOnLine.IsFromFirstPoint = relativeDistanceFromBeginning;
            smPointOnLine.IsRelative = relativeValue;
            smPointOnLine.Value = value;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Uses the same segment-to-polyline mapping as ConvertPointLoadOnLine3D, but Distance is
    /// always treated as relative from the start. If the referenced element does not convert,
    /// Distance and Load are left untouched. If no polyline holds the segment, Load becomes null
    /// and Distance becomes 0.
    /// </summary>
    bool ConvertPointLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, R.OpenModel openModel, ReferenceElementMap refMap, m.OpenMessages messages)
    {
      if (smObj is GALVENO.StructModel.Loading.PointLoadOnLine sPointLoadOnLine)
      {
        if (openObj is l.PointLoadOnLine pointLoadOnLine)
        {
          sPointLoadOnLine.Id = (int)pointLoadOnLine.Id;

          var el = ConvertObject(creator, pointLoadOnLine, "Element", pointLoadOnLine.Element, openModel, refMap, messages);

          if (el == null)
          {
            ideaLogger.LogError($"{pointLoadOnLine.Element.TypeName} with Id={pointLoadOnLine.Element.ObjId} doesn't exist");
          }
          else
          {
            IPolyLine3D element = null;
            double value = 0.0;

            if (el is ISegment3D)
            {
              PointLoadSegmentFilter segmentFilter = new PointLoadSegmentFilter();
              segmentFilter.seg = el as ISegment3D;

              element = creator.StructuralModel.GetContainerStorage().GetContainer<CI.Geometry3D.IPolyLine3D>().Values.FirstOrDefault(segmentFilter.ContainsSegment);
              if (element != null)
              {
                double lengthTotal = 0.0;
                double lengthNor = 0.0;
                double lengthElement = 0.0;
                var found = false;

                for (int i = 0; i < element.GetSegments(); i++)
                {
                  var s = element.GetSegment(i);

                  var len = s.GetLength();

                  if (s == segmentFilter.seg)
                  {
                    lengthElement = len;
                    found = true;
                  }

                  if (found == false)
                  {
                    lengthNor += len;
                  }

                  lengthTotal += len;
                }

                value = pointLoadOnLine.Distance;
                // With segments of 2, 3 and 5, the middle one referenced and a Distance of 0.5,
                // the result is (2 + 0.5 * 3) / 10 = 0.35.
                value = (lengthNor + (double)value * lengthElement) / lengthTotal;

              }
            }
            else if (el is IPolyLine3D)
            {
              element = el as IPolyLine3D;
              // A distance given on a whole polyline is used as it is.
              value = pointLoadOnLine.Distance;
            }

            sPointLoadOnLine.Distance = value;
            sPointLoadOnLine.Load = element;
          }

          // Only the local and global values are mapped. Any other value leaves DirectionCS as it
          // was.
          switch (pointLoadOnLine.DirectionCS)
          {
            case (l.LoadDirection.LocalCoords):
              sPointLoadOnLine.DirectionCS = GALVENO.StructModel.Loading.LoadDirection.LocalCoords;
              break;
            case (l.LoadDirection.GlobalCoords):
              sPointLoadOnLine.DirectionCS = GALVENO.StructModel.Loading.LoadDirection.GlobalCoords;
              break;
          }

          // The force and moment components and the two eccentricities are copied field by field,
          // with no change of sign or unit.
          sPointLoadOnLine.FX = pointLoadOnLine.Fx;
          sPointLoadOnLine.FY = pointLoadOnLine.Fy;
          sPointLoadOnLine.FZ = pointLoadOnLine.Fz;

          sPointLoadOnLine.MX = pointLoadOnLine.Mx;
          sPointLoadOnLine.MY = pointLoadOnLine.My;
          sPointLoadOnLine.MZ = pointLoadOnLine.Mz;

          sPointLoadOnLine.ExY = pointLoadOnLine.ExY;
          sPointLoadOnLine.ExZ = pointLoadOnLine.ExZ;
        }
      }
      return true;
    }
  }
}
