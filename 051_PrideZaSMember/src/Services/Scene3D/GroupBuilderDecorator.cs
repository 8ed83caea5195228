using CI.DataModel;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember.Services.Scene3D;

/// <summary>
/// Support model builder that merge generated Connection presentation to an existin scene.
/// Merged presentation is inserted as a block with groupID tag.
/// </summary>
public class GroupBuilderDecorator<M, S> : ISceneModelBuilder<M, S>
{
    /// <summary>
    /// The decorator keeps its own dictionary of cached item lists; ClearCache empties each list
    /// but keeps the keys.
    /// </summary>
    private readonly Dictionary<int, List<IModelItem>> cacheCollection = new Dictionary<int, List<IModelItem>>();
    private IDataModel _sceneModel;
    private IDataModel _drawModel;

    private ISceneModelBuilder<M, S> _cdBuilder;
    /// <summary>
    /// The group id tags every group this decorator adds to the scene; it defaults to -1 when none
    /// is given.
    /// </summary>
    private readonly int _groupId = -1;

    /// <summary>
    /// The constructor of <see cref="GroupBuilderDecorator"/>.
    /// </summary>
    /// <param name="sceneModel"></param>
    /// <param name="sceneBuilder"></param>
    /// <param name="groupID"></param>
    public GroupBuilderDecorator(IDataModel sceneModel, ISceneModelBuilder<M, S> sceneBuilder, int groupID = -1)
    {
        _sceneModel = sceneModel;
        // The wrapped builder draws into a private model, never into the scene, so its output can
        // be merged as one group.
        _drawModel = new SyneLin.ConnectionPresenter.ConnectionPresentModel();
        _cdBuilder = sceneBuilder;
        // This must follow assigning the wrapped builder, since it points that builder at the
        // private draw model.
        _cdBuilder.SetSceneModel(_drawModel);
        _groupId = groupID;
    }

    /// <summary>
    /// <see cref="ISceneModelBuilder{T}.BuildScene"/>
    /// </summary>
    /// <param name="source"><see cref="ISceneModelBuilder{T}.BuildScene"/></param>
    /// <param name="add"><see cref="ISceneModelBuilder{T}.BuildScene"/></param>
    /// <param name="update"><see cref="ISceneModelBuilder{T}.BuildScene"/></param>
    /// <param name="remove"><see cref="ISceneModelBuilder{T}.BuildScene"/></param>
    /// <param name="setup"><see cref="ISceneModelBuilder{T}.BuildScene"/></param>
    /// <param name="disableNotify"><see cref="ISceneModelBuilder{T}.BuildScene"/></param>
    public void BuildScene(M source, IList<int> add, IList<int> update, IList<int> remove, S setup, bool disableNotify = false)
    {
        // Notifications are turned off for the inner build, because the scene receives its changes
        // through the copies below.
        _cdBuilder.BuildScene(source, add, update, remove, setup, true);
        // Removals and updates are copied to the scene lists as they are, without grouping.
        foreach (var modelItem in _drawModel.RemovedItems)
        {
            _sceneModel.RemovedItems.Add(modelItem);
        }
        foreach (var modelItem in _drawModel.UpdatedItems)
        {
            _sceneModel.UpdatedItems.Add(modelItem);
        }
        // A group is added only when the inner build produced structure items, so an empty build
        // adds no empty group.
        if (_drawModel.GetAllUpdateStructureItems().Any())
        {
            GroupElement grp = new GroupElement { GroupId = _groupId };
            foreach (var upt in _drawModel.GetAllUpdateStructureItems())
            {
                grp.Items.Add(upt);
            }
            _sceneModel.AddModelItem(grp);
        }
        
    }

    /// <summary>
    /// <see cref="ISceneModelBuilder{M,S}.ClearCache()"/>
    /// </summary>
    public void ClearCache()
    {
        // Each cached list is emptied before the draw model and the wrapped builder reset their
        // own state.
        foreach (var modelItemCollection in cacheCollection)
        {
            modelItemCollection.Value.Clear();
        }
        _drawModel.Clear();
        _cdBuilder.ClearCache();
    }

    /// <summary>
    /// <see cref="ISceneModelBuilder{M,S}.RegisterTask(int, ISceneBuilderTask{M, S})"/>
    /// </summary>
    /// <param name="viewFlag"><see cref="ISceneModelBuilder{M,S}.RegisterTask(int, ISceneBuilderTask{M, S})"/></param>
    /// <param name="task"><see cref="ISceneModelBuilder{M,S}.RegisterTask(int, ISceneBuilderTask{M, S})"/></param>
    /// <exception cref="NotSupportedException"><see cref="ISceneModelBuilder{M,S}.RegisterTask(int, ISceneBuilderTask{M, S})"/></exception>
    public bool RegisterTask(int viewFlag, ISceneBuilderTask<M, S> task)
    {
        // Tasks must be registered on the wrapped builder directly; this decorator always throws.
        throw new NotSupportedException();
    }

    /// <summary>
    /// <see cref="ISceneModelBuilder{M,S}.SetSceneModel"/>
    /// </summary>
    /// <param name="sceneModel"><see cref="ISceneModelBuilder{M,S}.SetSceneModel"/></param>
    public void SetSceneModel(IDataModel sceneModel)
    {
        // The cache is cleared before switching scenes, so no items from the old scene carry over.
        ClearCache();
        _sceneModel = sceneModel;
    }
}
