/*
 * Holds settable values for one member's extreme check (section count, extreme section name,
 * member, concrete member data, check value and result) for display. CheckMemberName reads
 * CheckMember and MemberData, so both must be set before it is read.
 */
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using System;
using System.Globalization;
using System.Text;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject
{
  public class MemberExtremeViewModel
  {
    public MemberExtremeViewModel()
    {
    }

    public int NumberOfSections { get; set; }

    public string ExtremeSectionName { get; set; }

    public ICheckMember CheckMember { get; set; }

    public string CheckMemberName
    {
      get
      {
        // Gives "Name (type)", where the type text comes from ConcreteMemberDataConverter with the
        // "MemberType" parameter; a null conversion gives "Name ()".
        return CheckMember.Name + " (" + new ConcreteMemberDataConverter().Convert(MemberData, typeof (string), "MemberType", null)?.ToString() + ")";
      }
    }

    public IConcreteMemberData MemberData { get; set; }

    public double CheckValue { get; set; }

    public CheckResult Result { get; set; }
  }
}
