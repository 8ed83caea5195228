using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CI.Geometry2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using Xunit;

namespace Tests
{
	public class SectionEditorListsTests
	{
		// The single check's section editors (components, openings, edge covers, looped bars,
		// tendons and ducts, bar groups, stirrups) cast the section's lists to
		// INotifyCollectionChanged, as CssComponentsViewModel and the layer collections do, and
		// rebuild their rows from the list that tells of a change. Plain lists failed the cast.
		[Fact]
		public void SectionListsTellTheirEditorsOfEachAddition()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var section = (ReinfSection)project.Sections.Single().ReinfSection;
			ICssComponent component = section.CrossSection.Components.First();
			var lists = new object[] { section.CrossSection.Components.Items, component.Geometry.Openings, section.ShearReinf.Covers.Covers, section.ShearReinf.LoopedBars, section.TendonLayers, section.TendonDuctLayers, section.LongReinf.Groups, section.ShearReinf.Stirrups };
			var told = new List<object>();
			foreach (object list in lists)
			{
				((INotifyCollectionChanged)list).CollectionChanged += (sender, e) => told.Add(sender);
			}

			section.CrossSection.Components.Add(new CssComponent(component.Geometry.Clone(), component.Material));
			component.Geometry.Openings.Add(new PolyLine2D());
			section.ShearReinf.Covers.Covers.Add(new CssEdgeCover(section, 0, 0, 0.03, EdgeCoverType.AllEdges));
			section.ShearReinf.LoopedBars.Add(new ShearLoopedBars(section));
			section.TendonLayers.Add(new ReinfBarsGroupSingle(null, section));
			section.TendonDuctLayers.Add(new ReinfBarsGroupSingle(null, section));
			section.LongReinf.Groups.Add(new ReinfBarsGroupSingle(null, section));
			section.ShearReinf.Stirrups.Add(new OneStirrup());

			Assert.Equal(lists, told);
		}
	}
}
