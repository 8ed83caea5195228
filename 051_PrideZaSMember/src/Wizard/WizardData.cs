/*
 * Holds the wizard's model as collections keyed by integer id, alongside the main member direction
 * and design code.
 */
using System.Collections.Generic;
using PrideZa.SMember.Wizard.WizardModel;
using SyneLin.WsLibCssService;
namespace PrideZa.SMember.Wizard
{
    public class WizardData
    {
        public Direction MainMemberDirection;

        public Dictionary<int, Material> Materials;
        public Dictionary<int, CrossSection> CrossSections;
        public Dictionary<int, Node> Nodes;
        public Dictionary<int, Member> Members;
        public Dictionary<int, DesignMember> DesignMembers;
        public Dictionary<int, NodeTopology> Topologies;

        public CodeType DesignCode;

        /// <summary>
        /// Every dictionary starts empty rather than null, so callers can add entries straight
        /// after construction; the direction and the design code keep their default values.
        /// </summary>
        public WizardData()
        {
            Materials = new Dictionary<int, Material>();
            CrossSections = new Dictionary<int, CrossSection>();
            Nodes = new Dictionary<int, Node>();
            Members = new Dictionary<int, Member>();
            DesignMembers = new Dictionary<int, DesignMember>();
            Topologies = new Dictionary<int, NodeTopology>();
        }
    }
}
