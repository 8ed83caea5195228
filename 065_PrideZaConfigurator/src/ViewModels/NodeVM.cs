/*
 * View model for a structural node shown in the wizard. It holds the node's name, id, point,
 * connection point and related items, and lists Id and Name as read-only rows in the property
 * grid.
 */
using CI.Geometry3D;
using System.Collections.Generic;

using GALVENO.StructModel.Structure;
using SyneLin.Wizard;

namespace PrideZa.Configurator.ViewModels
{
    public class NodeVM : BIMBaseClass
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public IPoint3D Point3D { get; set; }

        public IConnectionPoint ConnectionPoint { get; set; }

        private List<BIMBaseClass> m_ModelItemsProp;
        public List<BIMBaseClass> ModelItemsProp
        {
            get { return m_ModelItemsProp; }
            set
            {
                m_ModelItemsProp = value;
                // Raises the change notification on every set, even when the same list is assigned
                // again.
                this.OnPropertyChanged("ModelItemsProp");
            }
        }
        public IList<BeamVM> MembersList { get; set; }

        public NodeVM()
        {
            ModelItemsProp = new List<BIMBaseClass>();
        }
        public override string ToString()
        {
            // Name is the text that list controls display for this node.
            return Name;
        }

        protected override void BuildProperties()
        {
            AddCategory(DefaultCategory, "Properties");
            AddNumber(DefaultCategory, nameof(Id), nameof(Id), readOnly: true);
            AddString(DefaultCategory, nameof(Name), nameof(Name), readOnly: true);
        }
    }
}
