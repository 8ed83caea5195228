/*
 * Holds a fixed point of a 2D reinforcement model, with coordinates and a radius that starts at
 * 0.1, and finds the reinforcement groups tied to that point. GetConnectedReinforcement scans the
 * model's geometry groups that hold reinforcement and decides each group by the first parameter
 * attribute it carries. Opening and device groups match when their support point has this point's
 * Id. Net, single bar, bar group, inclined bar and stirrup groups match only when
 * AxisDetailing1Bounds is set and NCHelperClass.GetGroupfReinforcement accepts the group.
 * ValidDataObject marks the point invalid while it has no coordinates.
 */
using System;
using System.Linq;
using CI.Common;

namespace SyneLin.DRDesign
{
  /// <summary>
  /// Фиксированная точка на стадии разработки арматуры
  /// </summary>
  public class FixingDevicePoint2D : MemberPart
  {
    double _radiusOfLoadCircle;
    Point2D _point;

    public FixingDevicePoint2D()
    {
      // The radius keeps this default of 0.1 until a caller sets it.
      _radiusOfLoadCircle = 0.1;
    }

    /// <summary>
    /// Координаты точки
    /// </summary>
    public Point2D Point
    {
      get
      {
        return _point;
      }
      set
      {
        _point = value;
      }
    }

    /// <summary>
    /// Радиус окружности дополнительного армирования усиления
    /// </summary>
    public double RadiusOfLoadCircle
    {
      get
      {
        return _radiusOfLoadCircle;
      }
      set
      {
        _radiusOfLoadCircle = value;
      }
    }

    /// <summary>
    /// Получить эл.-т армирования, связанного с точкой
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public System.Collections.Generic.IList<Model2DBase> GetConnectedReinforcement(DRDesign.IDRModel2D model)
    {
      // Если в модели нет геометрии, то приинудительно возвращаем null
      if (model?.Geometry == null)
      {
        return null;
      }

      System.Collections.Generic.List<Model2DBase> reinf = new System.Collections.Generic.List<Model2DBase>();

      // Groups with no IReinforcement2D child are skipped without reading their attributes.
      foreach (Model2DGroup group in model.Geometry.OfType<Model2DGroup>().Where(g => g.Any(c => c is IReinforcement2D)))
      {
        var added = false;

        // Because the checks form an else-if chain, only the first matching attribute type
        // decides: a group with both an opening attribute and a net attribute is judged only by
        // the opening attribute.
        if (group.HasAttribute<IReinfAroundOpeningParam>())
        {
          IReinfAroundOpeningParam op = group.GetAttributesOfType<IReinfAroundOpeningParam>()
            .FirstOrDefault();
          // The match is by Id, so a different object that has the same Id still links the group.
          if (op?.SupportPoint != null && op.SupportPoint.Id == Id)
            added = true;
        }
        else if (group.HasAttribute<IReinfAroundDeviceParam>())
        {
          IReinfAroundDeviceParam op = group.GetAttributesOfType<IReinfAroundDeviceParam>()
            .FirstOrDefault();
          if (op != null && op.SupportPoint != null && op.SupportPoint.Id == Id)
            added = true;
        }
        else if (group.HasAttribute<IReinforcementNetParam>())
        {
          IReinforcementNetParam p = group.GetAttributesOfType<IReinforcementNetParam>()
            .FirstOrDefault();
          // When the flag is false, added stays false and the group is left out.
          if (p != null && p.AxisDetailing1Bounds)
            added = DRDesign.Nonconformity.NCHelperClass.GetGroupfReinforcement(group, this);
        }
        else if (group.HasAttribute<ISingleReinfBarParam>())
        {
          ISingleReinfBarParam p = group.GetAttributesOfType<ISingleReinfBarParam>()
            .FirstOrDefault();
          if (p != null && p.AxisDetailing1Bounds)
            added = DRDesign.Nonconformity.NCHelperClass.GetGroupfReinforcement(group, this);
        }
        else if (group.HasAttribute<IGroupReinfBarsParam>())
        {
          IGroupReinfBarsParam p = group.GetAttributesOfType<IGroupReinfBarsParam>()
            .FirstOrDefault();
          if (p != null && p.BarParam.AxisDetailing1Bounds)
            added = DRDesign.Nonconformity.NCHelperClass.GetGroupfReinforcement(group, this);
        }
        else if (group.HasAttribute<IInclinedReinfBarParam>())
        {
          IInclinedReinfBarParam p = group.GetAttributesOfType<IInclinedReinfBarParam>().FirstOrDefault();
          if (p != null && p.AxisDetailing1Bounds) added = DRDesign.Nonconformity.NCHelperClass.GetGroupfReinforcement(group, this);
        }
        else if (group.HasAttribute<IGroupOfStirrupsParam>())
        {
          IGroupOfStirrupsParam p = group.GetAttributesOfType<IGroupOfStirrupsParam>()
            .FirstOrDefault();
          if (p != null && p.AxisDetailing1Bounds)
            added = DRDesign.Nonconformity.NCHelperClass.GetGroupfReinforcement(group, this);
        }

        if (added)
        {
          reinf.Add(group);
        }
      }

      // Finding no group also gives null, so callers see the same result for an empty model and
      // for no match.
      if (reinf.Count <= 0)
      {
        return null;
      }

      return reinf;
    }

    /// <summary>
    /// Отработка логических ошибок
    /// </summary>
    /// <param name="nonconformities"></param>
    /// <returns></returns>
    protected override bool ValidDataObject(DRDesign.Nonconformity.DRModel2DNonConformities nonconformities)
    {
      bool result = true;
      // Only missing coordinates count as an error; the radius is not checked here.
      if (Point == null)
      {
        result = false;
      }
      return result;
    }
  }
}
