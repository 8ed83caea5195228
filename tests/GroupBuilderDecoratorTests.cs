using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using PrideZa.SMember.Services.Scene3D;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using Xunit;

namespace Tests
{
	public class GroupBuilderDecoratorTests
	{
		// A task that draws each source item into the target as the scene tasks do (AddDataElement).
		private sealed class DrawItems : ISceneBuilderTask<List<IModelItem>, object>
		{
			public void ExecuteTask(List<IModelItem> source, object setup, IDataModel target, List<IModelItem> cache)
			{
				foreach (IModelItem item in source)
				{
					target.AddDataElement(item);
					cache.Add(item);
				}
			}
		}

		[Fact]
		public void BuildMergesTheDrawingAsOneGroupAndARebuildTakesTheOldItemsAway()
		{
			var scene = new ConnectionPresentModel();
			var created = new List<IModelItem>();
			var deleted = new List<IModelItem>();
			scene.DataModelCreated += (s, e) => created.AddRange((List<IModelItem>)s);
			scene.DataModelDeleted += (s, e) => deleted.AddRange((List<IModelItem>)s);
			var inner = new SceneModelBuilder<List<IModelItem>, object>(new ConnectionPresentModel());
			inner.RegisterTask(1, new DrawItems());
			inner.RegisterTask(2, new DrawItems());
			var decorator = new GroupBuilderDecorator<List<IModelItem>, object>(scene, inner, 7);

			var first = new List<IModelItem> { new ElementBase { Id = 1 }, new ElementBase { Id = 2 } };
			decorator.BuildScene(first, new[] { 1 }, new int[0], new int[0], null);
			scene.Notify();

			GroupElement group = Assert.IsType<GroupElement>(Assert.Single(created));
			Assert.Equal(7, group.GroupId);
			Assert.Equal(first, group.Items);
			Assert.Empty(deleted);

			created.Clear();
			var second = new List<IModelItem> { new ElementBase { Id = 3 } };
			decorator.BuildScene(second, new[] { 1 }, new int[0], new[] { 1 }, null);
			scene.Notify();

			Assert.Equal(first, deleted);
			Assert.Equal(second, Assert.IsType<GroupElement>(Assert.Single(created)).Items);

			// Another flag drawn beside flag 1: its group holds its own items only, and nothing is taken away again.
			created.Clear();
			deleted.Clear();
			var third = new List<IModelItem> { new ElementBase { Id = 4 } };
			decorator.BuildScene(third, new[] { 2 }, new int[0], new int[0], null);
			scene.Notify();

			Assert.Equal(third, Assert.IsType<GroupElement>(Assert.Single(created)).Items);
			Assert.Empty(deleted);

			// A flag only updated: its items' change reaches the scene through the decorator's copy; the
			// groups that did not change are not told again.
			var updated = new List<IModelItem>();
			scene.DataModelUpdated += (s, e) => updated.AddRange((List<IModelItem>)s);
			decorator.BuildScene(third, new int[0], new[] { 2 }, new int[0], null);
			scene.Notify();

			Assert.Contains(third[0], updated);
			Assert.DoesNotContain(updated, i => i is GroupElement);
		}
	}
}
