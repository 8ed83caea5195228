namespace App.Actions
{
    using CI.ProjectData;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Puts the member data of an AddMemberDataAction or UpdateMemberDataAction into the storage:
    /// under its id where it has one (the stored data of that id replaced, its differences logged),
    /// else under the next free id.
    /// </summary>
    internal sealed class MemberDataReducer : IActionApplier
    {
        private static MemberDataReducer instance;

        private MemberDataReducer()
        {
        }

        internal static MemberDataReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MemberDataReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var container = (context as ContainerStorageImmutable).GetContainer<IMemberData>();
            var memberData = (action as MemberDataAction).MemberData;
            if (memberData.Id > 0)
            {
                if (container.TryGetValue(memberData.Id, out IMemberData oldData))
                {
                    changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldData, memberData));
                }
                else
                {
                    changelog.EvaluateChange(() => new ObjectDiff(memberData.Id, typeof(IMemberData), null));
                }

                container.Set(memberData, memberData.Id);
            }
            else
            {
                memberData.Id = container.Add(memberData);
                changelog.EvaluateChange(() => new ObjectDiff(memberData.Id, typeof(IMemberData), null));
            }
        }
    }
}
