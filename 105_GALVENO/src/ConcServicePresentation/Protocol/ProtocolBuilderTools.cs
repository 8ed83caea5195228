using GALVENO.Analysis;
using System;

namespace GALVENO.ConcServicePresentation.Protocol
{
  /// <summary>
  /// Nastroje pouzivane proto pro generovani protokolu. Ne pro generovani WPF protokolu
  /// </summary>
  public class ProtocolBuilderTools
  {
    public static ReinfSectModelType GetModelTypeFromProperty( Object sourceObject, String propertyName )
    {
      // Looks the property up by name at run time; a missing property gives Error instead of
      // throwing, but a null sourceObject throws and a property of another type fails at the cast.
      System.Reflection.PropertyInfo propertyInfo = sourceObject.GetType().GetProperty( propertyName );
      if ( propertyInfo != null )
        return ( ReinfSectModelType )propertyInfo.GetValue( sourceObject, null );
      return ReinfSectModelType.Error;
    }

  }

}
