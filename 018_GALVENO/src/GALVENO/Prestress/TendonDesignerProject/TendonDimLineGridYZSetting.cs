using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using GALVENO.StructModel.Structure;
using System.ComponentModel;
using System.Globalization;

namespace GALVENO.Prestress.TendonDesignerProject
{
  /// <summary>
  /// Custom type converter for converting TendonDimLineGridYZSetting to string and vice versa.
  /// </summary>
  public class TendonDimLineGridYZSettingTypeConverter : TypeConverter
  {
    #region Public Methods

    /// <summary>
    /// Returns whether this converter can convert an object of the given type to the type of this converter.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="sourceType">A <see cref="T:System.Type"></see> that represents the type you want to convert from.</param>
    /// <returns></returns>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;
      return base.CanConvertFrom(context, sourceType);
    }


    /// <summary>
    /// Returns whether this converter can convert the object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you want to convert to.</param>
    /// <returns></returns>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(string))
        return true;
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="culture">An optional <see cref="T:System.Globalization.CultureInfo"></see>. If not supplied, the current culture is assumed.</param>
    /// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
    /// <returns>
    /// An <see cref="T:System.Object"></see> that represents the converted value.
    /// </returns>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
                                       object value)
    {
      if (value is string)
      {
        var result = new TendonDimLineGridYZSetting();
        string text = value as string;
        // Null or empty text yields the default setting.
        if (!string.IsNullOrEmpty(text))
        {
          // Expected text: "DistanceType, UniformDistanceType, UniformDistance, count, p1, ...,
          // pn", e.g. "FromMemberTop, True, 0.2, 2, 0.2, 0.5". Parts keep the leading space from
          // the ", " separator, which the enum, bool and number parsers accept.
          string[] strArr = text.Split(',');
          // If parsing fails partway, fields set before the failure keep their parsed values,
          // later ones keep defaults, and the result is still returned.
          try
          {
            result.DistanceType = (VerticalDistanceFrom) Enum.Parse(typeof (VerticalDistanceFrom), strArr[0]);
            result.UniformDistanceType = bool.Parse(strArr[1]);
            result.UniformDistance = double.Parse(strArr[2], CultureInfo.InvariantCulture);

            // The count decides how many trailing values are read: extra values are ignored, and
            // too few throw inside this try.
            int count = int.Parse(strArr[3], CultureInfo.InvariantCulture);
            result.Positions = new List<double>();
            for (int i = 0; i < count; i++)
            {
              result.Positions.Add(double.Parse(strArr[(4 + i)], CultureInfo.InvariantCulture));
            }               
          }
          catch (Exception ex)
          {
            string msg = string.Format("{0}", value as string);
            foreach (string infoS in strArr)
            {
              msg = string.Format("{0}\n{1}", msg, infoS);
            }
            msg = string.Format("{0}\n\n{1}", msg, ex.ToString());
          }
        }
        return result;
      }
      return base.ConvertFrom(context, culture, value);
    }    

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="culture">An optional <see cref="T:System.Globalization.CultureInfo"></see>. If not supplied, the current culture is assumed.</param>
    /// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
    /// <param name="destinationType">The <see cref="T:System.Type"></see> to convert the <paramref name="value">value</paramref> parameter to.</param>
    /// <returns>
    /// An <see cref="T:System.Object"></see> that represents the converted value.
    /// </returns>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                     Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        var setting = value as TendonDimLineGridYZSetting;
        // value must be a TendonDimLineGridYZSetting with a non-null Positions list. Numbers use
        // the invariant culture so a decimal comma never clashes with the field separator; the
        // default setting gives "FromMemberTop, True, 0.2, 1, 0.2".
        string result = string.Format("{0}, {1}, {2}, {3}", 
          setting.DistanceType, setting.UniformDistanceType, setting.UniformDistance.ToString(CultureInfo.InvariantCulture), setting.Positions.Count.ToString(CultureInfo.InvariantCulture));
        foreach (double position in setting.Positions)
        {
          result = string.Format("{0}, {1}", result, position.ToString(CultureInfo.InvariantCulture));
        }
        return result;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    #endregion Public Methods
  }


  /// <summary>
  /// Application settings store this type as a single string produced by the converter above.
  /// </summary>
  [SettingsSerializeAs(SettingsSerializeAs.String)]
  [TypeConverter(typeof(TendonDimLineGridYZSettingTypeConverter))]
  public class TendonDimLineGridYZSetting
  {
    public TendonDimLineGridYZSetting()
    {
      this.DistanceType = VerticalDistanceFrom.FromMemberTop;
      this.UniformDistanceType = true;
      this.UniformDistance = 0.2;
      this.Positions = new List<double>() { 0.2};
    }

    /// <summary>
    /// Positions is copied into a new list, so editing the copy does not change the source.
    /// </summary>
    public TendonDimLineGridYZSetting(TendonDimLineGridYZSetting source)
    {
      this.DistanceType = source.DistanceType;
      this.UniformDistanceType = source.UniformDistanceType;
      this.UniformDistance = source.UniformDistance;
      this.Positions = new List<double>(source.Positions);
    }

    public VerticalDistanceFrom DistanceType { get; set; }

    public bool UniformDistanceType { get; set; }

    public double UniformDistance { get; set; }

    /// <summary>
    /// The count of this list is written before its values, and ConvertFrom reads back exactly that
    /// many.
    /// </summary>
    public IList<double> Positions { get; set; }
  }
}
