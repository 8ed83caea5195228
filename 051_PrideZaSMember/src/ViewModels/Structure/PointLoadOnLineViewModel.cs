namespace PrideZa.SMember.ViewModels.Structure;

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using PrideZa.SMemberStore;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using PrideZa.SMemberStore.States;

using SyneLin.Common;

using SyneLin.Connections.Data ;
using Action = System.Action ;

using GALVENO.UI.Common.Controls ;
using GALVENO.UI.Common.Helpers ;
using GALVENO.UI.Common.ViewModels;

/// <summary>
/// A ViewModel for a point load on a line.
/// </summary>
internal sealed class PointLoadOnLineViewModel : ViewModelBase, IMultiEditableObject, IChangeTracking
{
    private readonly int loadCaseId;
    private readonly IStore<SMemberState> store;
    private double fx;
    private double fy;
    private double fz;
    private bool editing;
    private IPointLoadOnLine model;
    private double mx;
    private double my;
    private double mz;
    private double relativePosition;

    /// <summary>
    /// Initializes a new instance of the <see cref="PointLoadOnLineViewModel"/> class.
    /// </summary>
    /// <param name="model">A model of loads.</param>
    /// <param name="loadCaseId">A load case id.</param>
    /// <param name="store">Application store.</param>
    public PointLoadOnLineViewModel(IPointLoadOnLine model, int loadCaseId, IStore<SMemberState> store, IDialogService ds)

        : base(ds)
    {
        this.model = model;
        this.loadCaseId = loadCaseId;
        this.store = store;

        this.UpdateViewModel(model);
    }      

    /// <summary>
    /// Gets or sets a force in x direction.
    /// </summary>
    public double Fx
    {
        get => this.fx;
        set => this.SetProperty(ref this.fx, value, this.OnChanged);
    }

    /// <summary>
    /// Gets or sets a force in y direction.
    /// </summary>
    public double Fy
    {
        get => this.fy;
        set => this.SetProperty(ref this.fy, value, this.OnChanged);
    }

    /// <summary>
    /// Gets or sets a force in z direction.
    /// </summary>
    public double Fz
    {
        get => this.fz;
        set => this.SetProperty(ref this.fz, value, this.OnChanged);
    }

    /// <summary>
    /// Gets a value indicating whether data are changed.
    /// </summary>
    public bool IsChanged
    {
        get; private set;
    }

    /// <summary>
    /// Gets a member name.
    /// </summary>
    public string MemberName
    {
        get; private set;
    }

    /// <summary>
    /// Gets or sets a moment in x direction.
    /// </summary>
    public double Mx
    {
        get => this.mx;
        set => this.SetProperty(ref this.mx, value, this.OnChanged);
    }

    /// <summary>
    /// Gets or sets a moment in y direction.
    /// </summary>
    public double My
    {
        get => this.my;
        set => this.SetProperty(ref this.my, value, this.OnChanged);
    }

    /// <summary>
    /// Gets or sets a moment in z direction.
    /// </summary>
    public double Mz
    {
        get => this.mz;
        set => this.SetProperty(ref this.mz, value, this.OnChanged);
    }

    /// <summary>
    /// Gets or sets a relative postion along the member.
    /// </summary>
    public double RelativePosition
    {
        get => this.relativePosition;
        // The position is given OnChanged, so it is stored like any force or moment change.
        set => this.SetProperty(ref this.relativePosition, value, this.OnChanged);
    }

    /// <inheritdoc />
    public void AcceptChanges()
    {
        this.IsChanged = false;
    }

    void IMultiEditableObject.BeginEdit()
    {
        // Nested BeginEdit calls are not counted; one EndEdit ends editing.
        if (!this.editing)
        {
            this.editing = true;
        }
    }

    void IMultiEditableObject.EndEdit()
    {
        if (this.editing)
        {
            this.editing = false;
        }
    }

    internal IPointLoadOnLine GetModifiedLoad()
    {
        // The shallow copy gets the edited values, so the model held here is left untouched until
        // the store sends a new one.
        IPointLoadOnLine l = ModelItemHelper.CreateShallowCopy(this.model);
        this.UpdateModel(l);
        return l;
    }

    internal void SetNewModel(IPointLoadOnLine model)
    {
        this.model = model;
        this.UpdateViewModel(model);
        this.OnPropertyChanged();
    }

    private string GetMemberName(IPointLoadOnLine model)
    {
        ISubStructure subStructure = this.store.GetState().InputModel.SubStructure();
        ISubStructureGeometry geometry = subStructure.GeometryStatic();
        // Looks the member up among both design and connected members; an Id found in neither
        // gives an empty name.
        IEnumerable<IDesignMemberInSubStructure> members = ((IEnumerable<IDesignMemberInSubStructure>)geometry.DesignMembers).Concat(geometry.ConnectedMembers);
        IModelItem mi = members.OfType<IModelItem>().FirstOrDefault(x => x.Id == model.MemberId);
        if (mi == null)
        {
            return string.Empty;
        }

        return mi.GetLabel();
    }

    private void OnChanged()
    {
        if (this.editing)
        {
            this.IsChanged = true;
        }
        else
        {
            IPointLoadOnLine model = this.GetModifiedLoad();
            this.store.Dispatch(new InputDataAction_UpdateLoadOnLine(model, this.loadCaseId));
        }
    }

    private void UpdateModel(IPointLoadOnLine model)
    {
        model.Fx = this.fx;
        model.Fy = this.fy;
        model.Fz = this.fz;
        model.Mx = this.mx;
        model.My = this.my;
        model.Mz = this.mz;
        model.RelativePosition = this.relativePosition;
    }

    /// <summary>
    /// Backing fields are written directly, so loading a model raises no change notifications and
    /// dispatches nothing.
    /// </summary>
    private void UpdateViewModel(IPointLoadOnLine model)
    {
        this.fx = model.Fx;
        this.fy = model.Fy;
        this.fz = model.Fz;
        this.mx = model.Mx;
        this.my = model.My;
        this.mz = model.Mz;
        this.relativePosition = model.RelativePosition;
        this.MemberName = this.GetMemberName(model);
    }
}
