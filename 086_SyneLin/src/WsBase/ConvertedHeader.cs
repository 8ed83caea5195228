/*
 * Builds header text. When a Converter is set, 0 is converted with parameter "signOnly" and the
 * resulting string is combined with Header by StringExtendUnit.FormatUnit; without one, an empty
 * string is passed.
 */
using SyneLin.Common;
using System;
using System.Windows.Data;

namespace SyneLin.WsBase
{
    public class ConvertedHeader
    {
        public ConvertedHeader() { }

        public string Header { set; get; }

        public IValueConverter Converter { set; get; }

        public override string ToString()
        {
            string signOnly = String.Empty;

            if (Converter != null)
            {
                signOnly = (string)Converter.Convert(0d, typeof(string), "signOnly", null);
            }

            return StringExtendUnit.FormatUnit(signOnly, Header);
        }
    }
}
