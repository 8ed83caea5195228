using GALVENO.Services.NonConformity;
using Singletons;
using System;

namespace SyneLin.DRDesign.Nonconformity
{
    public partial class DRModel2DNonConformitySetup
    {
        /// <summary>
        /// The ignore list is complete once construction returns, so every IsExcludedIssue call on
        /// a built instance sees the full set.
        /// </summary>
        public DRModel2DNonConformitySetup()
        {
            Init();
        }

        /// <summary>
        /// Protected so a derived setup can call it again or extend it; since AddExcludedIssue adds
        /// to the existing set, a repeated call leaves the contents unchanged.
        /// </summary>
        protected void Init()
        {
            // Each line registers one purpose; the order carries no meaning because membership is
            // all that is ever tested. To stop ignoring a finding, remove its line here; to ignore
            // a new one, add a line.
            AddExcludedIssue(SingletonHolder078.Invoke());
            AddExcludedIssue(Token021.Invoke());
            AddExcludedIssue(PurposeHolder003.Invoke());
            AddExcludedIssue(Token056.Invoke());
            AddExcludedIssue(SharedHolder115.Invoke());
            AddExcludedIssue(Holder142.Invoke());
            AddExcludedIssue(InstanceHolder1173.Invoke());
            AddExcludedIssue(SingletonHolder68.Invoke());
            AddExcludedIssue(SingletonHolder0753.Invoke());
            AddExcludedIssue(SingletonHolder862.Invoke());
            AddExcludedIssue(InstanceHolder0542.Invoke());
            AddExcludedIssue(Krypton.Invoke());
            AddExcludedIssue(SingletonHolder1214.Invoke());
            AddExcludedIssue(Holder113.Invoke());
            AddExcludedIssue(Token023.Invoke());
            AddExcludedIssue(SingletonHolder0722.Invoke());
            AddExcludedIssue(InstanceHolder0768.Invoke());
            AddExcludedIssue(InstanceHolder1056.Invoke());
            AddExcludedIssue(SentinelHolder66.Invoke());
            AddExcludedIssue(InstanceHolder1067.Invoke());
            AddExcludedIssue(PurposeHolder021.Invoke());
            AddExcludedIssue(SingletonHolder0634.Invoke());
            AddExcludedIssue(PurposeHolder023.Invoke());
            AddExcludedIssue(PurposeHolder024.Invoke());
            AddExcludedIssue(InstanceHolder0906.Invoke());
            AddExcludedIssue(InstanceHolder0177.Invoke());
            AddExcludedIssue(InstanceHolder13110.Invoke());
            AddExcludedIssue(InstanceHolder130.Invoke());
            AddExcludedIssue(PurposeHolder029.Invoke());
            AddExcludedIssue(SentinelHolder136.Invoke());
            AddExcludedIssue(SingletonHolder1266.Invoke());
            AddExcludedIssue(Holder124.Invoke());
            AddExcludedIssue(PurposeHolder033.Invoke());
            AddExcludedIssue(SingletonHolder1209.Invoke());
            AddExcludedIssue(InstanceHolder0093.Invoke());
            AddExcludedIssue(InstanceHolder0999.Invoke());
            AddExcludedIssue(InstanceHolder1179.Invoke());
            AddExcludedIssue(PurposeHolder038.Invoke());
            AddExcludedIssue(InstanceHolder0389.Invoke());
            AddExcludedIssue(InstanceHolder0018.Invoke());
            AddExcludedIssue(SingletonHolder1177.Invoke());
            AddExcludedIssue(SingletonHolder0384.Invoke());
            AddExcludedIssue(InstanceHolder0384.Invoke());
            AddExcludedIssue(PurposeHolder044.Invoke());
            AddExcludedIssue(InstanceHolder0436.Invoke());
            AddExcludedIssue(PurposeHolder046.Invoke());
            AddExcludedIssue(PurposeHolder047.Invoke());
            AddExcludedIssue(SharedSlot076.Invoke());
            AddExcludedIssue(ObjectHolder1092.Invoke());
            AddExcludedIssue(SingletonHolder0543.Invoke());
            AddExcludedIssue(Tinder.Invoke());
            AddExcludedIssue(SingletonHolder0964.Invoke());
            AddExcludedIssue(SingletonHolder0266.Invoke());
            AddExcludedIssue(PurposeHolder054.Invoke());
            AddExcludedIssue(PurposeHolder055.Invoke());
            AddExcludedIssue(PurposeHolder056.Invoke());
            AddExcludedIssue(SharedHolder049.Invoke());
            AddExcludedIssue(PurposeHolder058.Invoke());
            AddExcludedIssue(Dapple.Invoke());
            AddExcludedIssue(SharedSlot074.Invoke());
            AddExcludedIssue(SingletonHolder223.Invoke());
            AddExcludedIssue(SingletonHolder0513.Invoke());
            AddExcludedIssue(SingletonHolder1059.Invoke());
            AddExcludedIssue(ObjectHolder138.Invoke());
            AddExcludedIssue(InstanceHolder0372.Invoke());
            AddExcludedIssue(PurposeHolder066.Invoke());
            AddExcludedIssue(ObjectHolder009.Invoke());
            AddExcludedIssue(PurposeHolder068.Invoke());
            AddExcludedIssue(PurposeHolder069.Invoke());
            AddExcludedIssue(Windlass.Invoke());
            AddExcludedIssue(PurposeHolder071.Invoke());
            AddExcludedIssue(SingletonHolder0326.Invoke());
            AddExcludedIssue(ObjectHolder103.Invoke());
            AddExcludedIssue(ObjectHolder024.Invoke());
            AddExcludedIssue(Sentinel136.Invoke());
            AddExcludedIssue(SharedSlot026.Invoke());
            AddExcludedIssue(SingletonHolder1283.Invoke());
            AddExcludedIssue(SingletonHolder0866.Invoke());
            AddExcludedIssue(InstanceHolder0044.Invoke());
            AddExcludedIssue(SentinelHolder117.Invoke());
            AddExcludedIssue(SingletonHolder412.Invoke());
            AddExcludedIssue(InstanceHolder0368.Invoke());
            AddExcludedIssue(SingletonHolder1325.Invoke());
            AddExcludedIssue(InstanceHolder046.Invoke());
            AddExcludedIssue(PurposeHolder085.Invoke());
            AddExcludedIssue(InstanceHolder0249.Invoke());
            AddExcludedIssue(SingletonHolder1373.Invoke());
            AddExcludedIssue(PurposeHolder088.Invoke());
            AddExcludedIssue(InstanceHolder0607.Invoke());
            AddExcludedIssue(SelfHolder121.Invoke());
            AddExcludedIssue(Holder107.Invoke());
            AddExcludedIssue(Holder41.Invoke());
            AddExcludedIssue(PurposeHolder093.Invoke());
            AddExcludedIssue(PurposeHolder094.Invoke());
            AddExcludedIssue(Holder034.Invoke());
            AddExcludedIssue(InstanceHolder141.Invoke());
            AddExcludedIssue(InstanceHolder1267.Invoke());
            AddExcludedIssue(PurposeHolder098.Invoke());
            AddExcludedIssue(Holder054.Invoke());
            AddExcludedIssue(SingletonHolder0193.Invoke());
            AddExcludedIssue(PurposeHolder101.Invoke());
            AddExcludedIssue(Holder091.Invoke());
            AddExcludedIssue(SelfHolder131.Invoke());
            AddExcludedIssue(SingletonHolder1249.Invoke());
            AddExcludedIssue(InstanceHolder0465.Invoke());
            AddExcludedIssue(SentinelHolder101.Invoke());
            AddExcludedIssue(SingletonHolder104.Invoke());
            AddExcludedIssue(InstanceHolder08910.Invoke());
            AddExcludedIssue(PurposeHolder109.Invoke());
            AddExcludedIssue(InstanceHolder0137.Invoke());
            AddExcludedIssue(SharedSlot088.Invoke());
            AddExcludedIssue(SingletonHolder0194.Invoke());
            AddExcludedIssue(ObjectHolder030.Invoke());
            AddExcludedIssue(Holder1382.Invoke());
            AddExcludedIssue(SelfHolder056.Invoke());
            AddExcludedIssue(Onyx.Invoke());
            AddExcludedIssue(SingletonHolder0913.Invoke());
            AddExcludedIssue(SelfHolder087.Invoke());
            AddExcludedIssue(SelfHolder083.Invoke());
            AddExcludedIssue(PurposeHolder120.Invoke());
            AddExcludedIssue(Holder07.Invoke());
            AddExcludedIssue(SelfHolder098.Invoke());
            AddExcludedIssue(PurposeHolder123.Invoke());
            AddExcludedIssue(ObjectHolder0952.Invoke());
            AddExcludedIssue(SingletonHolder044.Invoke());
            AddExcludedIssue(SharedHolder088.Invoke());
            AddExcludedIssue(SingletonHolder53.Invoke());
            AddExcludedIssue(SingletonHolder1157.Invoke());
            AddExcludedIssue(SingletonHolder30.Invoke());
            AddExcludedIssue(Token033.Invoke());
        }
    }
}
