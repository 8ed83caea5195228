/*
 * Exposes, in a property grid, the bolt data attached to a plate on a connected beam. The
 * constructor builds a connection script engine from the state's substructure and the member whose
 * id matches dmId. Both the engine and the rest of the class depend on Name being a dot-separated
 * path. Its first segment selects the beam through the engine, and the full path selects the
 * plate. ArrayItems lists the beam's bolt instances for the editor that CreateEditor returns.
 */
using System.Linq;
using System.Windows.Input;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections.Formulas;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Controls.PropertyGrid;
using PrideZa.SMember.Views.PropertyGrid;
using PrideZa.SMemberStore.States;
using Prism.Commands;

namespace PrideZa.SMember.PropertyGrid
{
	/// <summary>
	/// For selecting parts
	/// </summary>
    internal class SelectEntityPGItem_Obsolete : PGItem, IPropertyGridEditorService
    {
	    private RequiredPartTypeDescritionArray myPartTypeLst;
	    private RequiredPartType selectedFilter;
	    private readonly SMemberState myState;
	    private ConnectionScriptEngine scriptEngine;
	    private System.Collections.Generic.IList<object> arrayItems;
	    private GALVENO.UI.Common.Commands.CommandStatus lastCommandStatus = GALVENO.UI.Common.Commands.CommandStatus.CanNotExecute;

	    public SelectEntityPGItem_Obsolete(string propertyName, object parent, SMemberState state, RequiredPartTypeDescritionArray filter,
		    int dmId)
		    : base(propertyName, parent)
	    {
		    myPartTypeLst = filter;
		    // The initial filter is the first entry of the filter array, so that array must not be
		    // empty.
		    this.selectedFilter = filter.ToArray()[0].ToPartTypeFilter();

		    this.myState = state;

		    var c = state.ToSubstructure() as ISteelStructureModel;
		    var mb = c.GetMembers();

		    IMemberInSubstructureModel m = mb.FirstOrDefault(x => x.GetDmId() == dmId);

		    var fctory = state.ToStructure().GetMaterialFactory();

		    // The context combines the substructure with the whole structure's material factory.
		    var substructureContext = new ConnInSubStructContext(null,  state.ToSubstructure(), fctory);
		    this.scriptEngine = new ConnectionScriptEngine(substructureContext, (IConnectionModel)m);
	    }

	    public object ActualItem
	    {
		    get
		    {
			    var name = this.Name;
			    // For a Name such as "Beam1.Plate2", the plate is found by the full path and the
			    // beam by "Beam1".
			    var plate = this.scriptEngine.FindProperty(name) as IPlate;
			    var strings = name.Split('.');
			    var show = this.scriptEngine.FindProperty(strings.First());

			    var beam = show as IConnectedBeam;
			    return beam.FindBoltAttachedToConn(plate);
		    }

		    set
		    {
				// The assigned value must be an int. If FindBoltByInst yields 5 and 7, the stored
				// text is "dmId5ConnectionPlateId7name".
				this.FindBoltByInst((int) value, out int tmpDmId, out int plateDmId);
				this.SetValue("dmId" + tmpDmId.ToString() + "ConnectionPlateId" + plateDmId.ToString() + "name");

				// Change is reported for Name, since the value is stored through SetValue.
				this.OnChanged(nameof(this.Name), false);
		    }
	    }

	    public System.Collections.Generic.IList<object> ArrayItems
	    {
		    get
		    {
				// The list is built once and cached, so later changes to Name do not rebuild it.
				if (arrayItems == null)
				{
					arrayItems = new System.Collections.Generic.List<object>();
					var strings = this.Name.Split('.');
					var parent = this.scriptEngine.FindProperty(strings.First());
					var tmp = parent as IConnectedBeam;
					var opCmd = OptionsListHelper.CreateBoltTypeArray(tmp, true);

					var list = opCmd.BoltInstanceData.Select(x => (object) x);

					arrayItems = list.ToList();
				}

				return arrayItems;
		    }
	    }

	    public RequiredPartTypeDescrition[] PartTypeLst { get => myPartTypeLst.ToArray(); }

	    public RequiredPartType PartTypeFilter
	    {
		    get { return selectedFilter; }
		    set 
		    {
			    selectedFilter = value;
			    OnChanged(nameof(PartTypeFilter), false);
		    }
	    }

	    public ICommand Select { get; private set; }

	    public bool IsHeader { get; set; }

	    void OnCommandAction(GALVENO.UI.Common.Commands.CommandActionEventArg obj)
	    {
		    // The status is stored first so that ValueSetter's can-execute check sees it when
		    // requeried.
		    lastCommandStatus = obj.CommandStatus;

		    if(ValueSetter != null)
			    (ValueSetter as DelegateCommand<object>).RaiseCanExecuteChanged();
	    }

	    #region Commands

	    bool CanSelect(object arg)
	    {
		    return false;
	    }

	    void OnSelect(object obj)
	    {
	    }
	    #endregion

	    public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
	    {
		    // The editor is bound to the pgItem passed in, and is created with a NaN width and 100
		    // as the last argument.
		    var ed = new PartTypeSelectionPGEditor2();
			ed.SetPGItem(pgItem);
		    return CreatePgEditor(label, pgItem, ed, double.NaN, 100);
	    }

	    protected override void OnDispose()
	    {
	    }
    }
}
