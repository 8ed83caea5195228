/*
 * Turns a design member into text listing the Ids of its Members, formatted by
 * ParseHelper.UnParseID, but only when the converter parameter is "Members". A null member, a
 * different parameter, a null Members list or an empty one all give an empty string.
 */
using System;
using System.Linq;
using System.Windows.Data;
using CI.Common.CheckMember;

namespace GALVENO.UI.Services.Prestress
{
  [ValueConversion(typeof(DesignMemberConverter), typeof(string))]
  class DesignMemberConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A direct cast: a value of another type throws, while null passes and leads to the empty
      // result.
      IDesignMember designMember = (IDesignMember)value;

      // The parameter is only read when a member is present, and it must then be non-null.
      if(designMember != null && parameter.Equals("Members"))
      {
        if (designMember.Members == null)
        {
          return string.Empty;
        }

        if (designMember.Members.Any())
        {
          return CI.Common.ParseHelper.UnParseID(designMember.Members.Select(item=>item.Id).ToList());
        }
      }

      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      IDesignMember designMember = (IDesignMember)value;

      // An empty string is returned only when Members is null; every other case throws.
      if (designMember != null && parameter.Equals("Members"))
      {
        if (designMember.Members == null)
        {
          return string.Empty;
        }
      }
      throw new NotImplementedException(); 
    }

    #endregion
  }
}
