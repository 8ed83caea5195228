/*
 * Holds the client's current setup selections: task, design member, two check classes, selected
 * member, stationing display, projection and two display scales. None of them has a backing field
 * here. Each getter and setter passes a lambda that refers to the property itself to the base
 * class's GetProperty or SetProperty, and the base class stores the value. The class adds no
 * checks on top of that storage, so any value given to a setter is passed on unchanged.
 */
using SyneLin.Common;
using PlugIn.TendonService;
using PlugIn.TendonService.Main.DataContract;

namespace PlugIn.TendonClient
{
    public class MainSetupDataWr : UrClientComplex<MainSetupData>
    {
        /// <summary>
        /// The only setup is choosing the StaticDictionary client type for the base class.
        /// </summary>
        public MainSetupDataWr() : base(UrClientType.StaticDictionary)
        {
        }

        public TaskIdent ActualTaskID
        {
            get => GetProperty<TaskIdent>(() => ActualTaskID);
            set => SetProperty(() => ActualTaskID, value);
        }

        /// <summary>
        /// ActualDesignMember and ActualMemberId are separate integers, and nothing in this class
        /// keeps them consistent with each other.
        /// </summary>
        public int ActualDesignMember
        {
            get => GetProperty<int>(() => ActualDesignMember);
            set => SetProperty(() => ActualDesignMember, value);
        }

        /// <summary>
        /// Check classes are held as plain integers, with no range enforced here.
        /// </summary>
        public int ActualCheckClassULS
        {
            get => GetProperty<int>(() => ActualCheckClassULS);
            set => SetProperty(() => ActualCheckClassULS, value);
        }

        public int ActualCheckClassSLSCharacteristics
        {
            get => GetProperty<int>(() => ActualCheckClassSLSCharacteristics);
            set => SetProperty(() => ActualCheckClassSLSCharacteristics, value);
        }

        /// <summary>
        /// Actual selected member Id
        /// </summary>
        public int ActualMemberId
        {
            get => GetProperty<int>(() => ActualMemberId);
            set => SetProperty(() => ActualMemberId, value);
        }
        public bool DrawStationing
        {
            get => GetProperty<bool>(() => DrawStationing);
            set => SetProperty(() => DrawStationing, value);
        }

        public ProjectionType Projection
        {
            get => GetProperty<ProjectionType>(() => Projection);
            set => SetProperty(() => Projection, value);
        }

        public double MemberScale
        {
            get => GetProperty<double>(() => MemberScale);
            set => SetProperty(() => MemberScale, value);
        }

        public double CssScale
        {
            get => GetProperty<double>(() => CssScale);
            set => SetProperty(() => CssScale, value);
        }


    }
}
