/*
 * Bundles a reinforced section, a concrete member, a span index, a setup presenter and a modeler
 * into one object with read-only properties, and looks up that span's column data once at
 * construction.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	public class ColumnDataEc2Advanced
	{
		public ColumnDataEc2Advanced(IReinforcedSection reinfSection, IConcreteMemberDataEc2 memberData, int designMemberSpanIndex, SetupPresenter setupPresenter, IRcsModeler rcsModeler)
		{
			MemberData = memberData;
			ReinfSection = reinfSection;
			SetupPresenter = setupPresenter;
			DesignMemberSpanIndex = designMemberSpanIndex;
			// The lookup happens only here, so ColumnData keeps the entry found at construction;
			// the as cast leaves it null when that entry is not an IColumnDataEc2.
			ColumnData = MemberData.GetColumnData(designMemberSpanIndex) as IColumnDataEc2;
			RcsModeler = rcsModeler;
		}
      
		public IConcreteMemberDataEc2 MemberData { get; private set; }
		public int DesignMemberSpanIndex { get; private set; }
		public IColumnDataEc2 ColumnData { get; private set; }
		public IReinforcedSection ReinfSection { get; private set; }
		public SetupPresenter SetupPresenter { get; private set; }
		public IRcsModeler RcsModeler { get; private set;}

    
	}
}
