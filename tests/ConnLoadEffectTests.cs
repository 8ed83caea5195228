using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.WsLib;
using Unity;
using Xunit;

namespace Tests
{
	// The connection editor's load effects (101's LoadEffectDataWr over its collections, as the
	// editor's wrapper registers them by name in its container).
	public class ConnLoadEffectTests
	{
		// A new load effect gets one internal forces item (and its percentage twin) for each end
		// of a member where the member meets the connection: both ends of a member that runs
		// through it (inserted at its centre), one of a member that ends there.
		[Fact]
		public void NewLoadEffectGetsForcesForEachConnectedMemberEnd()
		{
			var container = new UnityContainer();
			var beams = new DiWrapperDictionary<BeamData, BeamWr>(container, new Dictionary<int, BeamData>(), "cnBeam", true);
			var forces = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForces", true);
			var percentages = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForcesPercentage", true);
			var loads = new DiWrapperDictionary<LoadEffectData, LoadEffectDataWr>(container, new Dictionary<int, LoadEffectData>(), "cnLoads", true);
			var through = new LibItemData { Data = new Dictionary<int, DataRec> { [7] = new DataRec { Id = 7, TypeValue = TypeValue.Enum } } };
			through.WriteEnum(7, SegInsertPointType.Center);
			var first = new BeamWr(container);
			first.Initialize(new BeamData { Name = "M1", Data = through }, 0, null, false);
			int continuous = beams.AddItem(first);
			var second = new BeamWr(container);
			second.Initialize(new BeamData { Name = "M2" }, 0, null, false);
			int ending = beams.AddItem(second);

			var load = new LoadEffectDataWr(container);
			load.Initialize(new LoadEffectData { InternalForces = new List<int>() }, 0, null, false);
			int id = loads.AddItem(load);

			LoadEffectDataWr added = loads.GetData(id);
			Assert.Equal("LE" + id, added.Name);
			Assert.Equal(3, added.InternalForcesIds.Count);
			List<InternalForcesDataWr> items = added.InternalForcesIds.Select(forces.GetData).ToList();
			Assert.All(items, item => Assert.Equal(id, item.LoadEffectId));
			Assert.Equal(new[] { continuous, continuous, ending }, items.Select(item => item.BeamId).OrderBy(b => b));
			Assert.Equal(3, percentages.Count);
		}

		// A copied load effect (the editor's AddLoad with a pattern) gets clones of the pattern's
		// forces and of their percentage twins; the clones belong to the copy, so the pattern keeps
		// only its own percentage item.
		[Fact]
		public void CopiedLoadEffectOwnsItsPercentageClones()
		{
			var container = new UnityContainer();
			var beams = new DiWrapperDictionary<BeamData, BeamWr>(container, new Dictionary<int, BeamData>(), "cnBeam", true);
			new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForces", true);
			var percentages = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForcesPercentage", true);
			var loads = new DiWrapperDictionary<LoadEffectData, LoadEffectDataWr>(container, new Dictionary<int, LoadEffectData>(), "cnLoads", true);
			var beam = new BeamWr(container);
			beam.Initialize(new BeamData { Name = "M1" }, 0, null, false);
			beams.AddItem(beam);
			var load = new LoadEffectDataWr(container);
			load.Initialize(new LoadEffectData { InternalForces = new List<int>() }, 0, null, false);
			int id = loads.AddItem(load);

			int copy = loads.CopyItem(loads.GetData(id));

			Assert.NotEqual(id, copy);
			Assert.Single(percentages.List, item => item.LoadEffectId == id);
		}

		// A member given by its axes and inserted at an end keeps that end in ConnectedBy (its
		// insert point reads Start): it meets the connection with its end point, and the force
		// item of a new load effect is marked so. A member inserted at its centre runs through;
		// a ConnectedBy left on it does not make it end there.
		[Fact]
		public void MemberConnectedByItsEndIsMarkedSo()
		{
			LibItemData Segment(SegInsertPointType insertPoint)
			{
				var data = new LibItemData { Data = new Dictionary<int, DataRec> { [7] = new DataRec { Id = 7, TypeValue = TypeValue.Enum }, [26] = new DataRec { Id = 26, TypeValue = TypeValue.Enum } } };
				data.WriteEnum(7, insertPoint);
				data.WriteEnum(26, SegInsertPointType.End);
				return data;
			}

			Assert.True(BeamData.IsConnectedByEndPoint(new BeamData { Data = Segment(SegInsertPointType.Start) }));
			Assert.False(BeamData.IsConnectedByEndPoint(new BeamData { Data = Segment(SegInsertPointType.Center) }));

			var container = new UnityContainer();
			var beams = new DiWrapperDictionary<BeamData, BeamWr>(container, new Dictionary<int, BeamData>(), "cnBeam", true);
			var forces = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForces", true);
			new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForcesPercentage", true);
			var loads = new DiWrapperDictionary<LoadEffectData, LoadEffectDataWr>(container, new Dictionary<int, LoadEffectData>(), "cnLoads", true);
			var beam = new BeamWr(container);
			beam.Initialize(new BeamData { Name = "M1", Data = Segment(SegInsertPointType.Start) }, 0, null, false);
			beams.AddItem(beam);
			var load = new LoadEffectDataWr(container);
			load.Initialize(new LoadEffectData { InternalForces = new List<int>() }, 0, null, false);

			LoadEffectDataWr added = loads.GetData(loads.AddItem(load));

			Assert.True(forces.GetData(Assert.Single(added.InternalForcesIds)).IsBegin);
		}

		// A member that ended at the connection and is made to run through it (inserted at its
		// centre) gets forces at its other end too in each load effect: BeamWr.AfterModify
		// compares the member as its collection held it (CloneSource) with the changed one.
		[Fact]
		public void MemberMadeContinuousGetsForcesAtItsOtherEnd()
		{
			var container = new UnityContainer();
			var beams = new DiWrapperDictionary<BeamData, BeamWr>(container, new Dictionary<int, BeamData>(), "cnBeam", true);
			var forces = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForces", true);
			new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(container, new Dictionary<int, InternalForcesData>(), "cnIForcesPercentage", true);
			var loads = new DiWrapperDictionary<LoadEffectData, LoadEffectDataWr>(container, new Dictionary<int, LoadEffectData>(), "cnLoads", true);
			var beam = new BeamWr(container);
			beam.Initialize(new BeamData { Name = "M1" }, 0, null, false);
			beams.AddItem(beam);
			var load = new LoadEffectDataWr(container);
			load.Initialize(new LoadEffectData { InternalForces = new List<int>() }, 0, null, false);
			LoadEffectDataWr added = loads.GetData(loads.AddItem(load));
			Assert.Single(added.InternalForcesIds);

			var through = new LibItemData { Data = new Dictionary<int, DataRec> { [7] = new DataRec { Id = 7, TypeValue = TypeValue.Enum } } };
			through.WriteEnum(7, SegInsertPointType.Center);
			beam.Data = through;

			Assert.Equal(new[] { false, true }, added.InternalForcesIds.Select(id => forces.GetData(id).IsBegin).OrderBy(b => b));
		}
	}
}
