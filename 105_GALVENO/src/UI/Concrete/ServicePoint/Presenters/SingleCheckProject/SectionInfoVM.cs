/*
 * Copies a section's display data (description, member name and reinforced section name) into
 * plain properties. Time is set only for a StagedSectionExtreme and otherwise stays null. A null
 * section leaves every property null.
 */
using System.Security.Policy;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject
{
  public class SectionInfoVM
  {
    public SectionInfoVM(ISingleCheckSection section)
    {
      if (section == null)
      {
        return;
      }

      this.SectionName = section.Description;
      this.MemberName = section.CheckMember.Name;
      this.ReinfSectionName = section.ReinfSection.Name;

      if (section is StagedSectionExtreme)
      {
        this.Time = (section as StagedSectionExtreme).Time;
      }
    }

    public string SectionName { get; set; }

    public string MemberName { get; set; }

    public string ReinfSectionName { get; set; }

    public double? Time { get; set; }
  }
}
