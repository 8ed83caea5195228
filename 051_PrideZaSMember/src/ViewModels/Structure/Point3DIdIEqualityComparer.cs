/*
 * Treats two points as equal when they have the same runtime type and the same model item Id; the
 * hash code is that Id, so it agrees with Equals.
 */
namespace PrideZa.SMember.ViewModels.Structure;

using System.Collections.Generic;
using CI.Geometry3D;
using CI.DataModel;

internal class Point3DIdIEqualityComparer : IEqualityComparer<IPoint3D>
{
    public bool Equals(IPoint3D x, IPoint3D y)
    {
        if (x.GetType() != y.GetType())
        {
            return false;
        }

        IModelItem mi1 = x as IModelItem;
        IModelItem mi2 = y as IModelItem;
        return mi1.Id == mi2.Id;
    }

    public int GetHashCode(IPoint3D obj)
    {
        return (obj as IModelItem).Id;
    }
}
