/*
 * Fills layerPGlist, a list shared with the rest of this partial class, with property-grid
 * entries. There are four PGCategory headers, and each header is followed by the PGItem,
 * PGMaterialComboItem and PGCombo rows whose Category is the same resource string. Each row is
 * built with this as its owner and takes its label and tooltip from ResourceLookup or from helper
 * calls. Most rows are then passed to SelfHolder03 and/or SingletonHolder4414. Two combo tooltips,
 * and the value given to the third header, depend on state read at build time through myEditorVM
 * and SelfHolder23.
 */
namespace SyneLin.Grcs.Member
{
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.Grcs.Wrappers;
    using SyneLin.WsBase;
    using SyneLin.WsLibCssClient;
    using SyneLin.WsLibCssService;
    using Singletons;
    using System.ComponentModel;
    using System.Linq;

    public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage, IPGViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds the whole grid in one pass by appending only; it never clears layerPGlist, so
        /// each call adds another full set of entries after whatever the list already holds. The
        /// order of the Add calls is the order of the entries in the list. Headers and rows are
        /// linked only by equal strings: a header's title and its rows' Category come from the same
        /// resource id (33688, 23091, 23227 or 23268).
        /// </summary>
        private void InitializeLayerPG()
        {
            // First group: one header, then two rows whose Category is the same resource 33688
            // that titles this header.
            PGCategory category1 = new PGCategory(ResourceLookup.GetString(33688));
            Holder022.Invoke(category1, Marker46.Invoke());
            layerPGlist.Add(category1);

            // The only row here built with IsEditable = false; every other row keeps whatever
            // default PGItem or PGCombo gives it.
            PGItem item1 = new PGItem(ResourceLookup.GetString(33709), this) { Category = ResourceLookup.GetString(33688), IsEditable = false, TooltipText = ResourceLookup.GetString(33724) };
            SelfHolder03.Invoke(item1, SingletonHolder882.Invoke());
            SingletonHolder4414.Invoke(item1, SingletonHolder3416.Invoke());
            layerPGlist.Add(item1);

            // Unlike the other rows, this one is built from two resource strings plus the owner,
            // and its tooltip comes from a helper rather than from ResourceLookup.
            PGMaterialComboItem materialCombo = new PGMaterialComboItem(ResourceLookup.GetString(33636), ResourceLookup.GetString(33599), this) { Category = ResourceLookup.GetString(33688), TooltipText = SingletonHolder367.Invoke() };
            SelfHolder03.Invoke(materialCombo, SingletonHolder2216.Invoke());
            layerPGlist.Add(materialCombo);

            // Second and largest group: every row from here down to item21 uses resource 23091 as
            // its Category, which ties it to this header.
            PGCategory category2 = new PGCategory(ResourceLookup.GetString(23091));
            Holder022.Invoke(category2, SingletonHolder882.Invoke());
            layerPGlist.Add(category2);

            // Most rows in this group follow the same sequence: construct, pass to SelfHolder03
            // and/or SingletonHolder4414 with a helper result, then Add. item3 and item6 skip the
            // SingletonHolder4414 call, and item14 skips both calls.
            PGItem item2 = new PGItem(ResourceLookup.GetString(21727), this) { Category = ResourceLookup.GetString(23091), TooltipText = ResourceLookup.GetString(21620) };
            SelfHolder03.Invoke(item2, InstanceHolder575.Invoke());
            SingletonHolder4414.Invoke(item2, InstanceHolder1510.Invoke());
            layerPGlist.Add(item2);

            PGItem item3 = new PGItem(ResourceLookup.GetString(5457), this) { Category = ResourceLookup.GetString(23091), TooltipText = ResourceLookup.GetString(23110) };
            SelfHolder03.Invoke(item3, SingletonHolder4213.Invoke());
            layerPGlist.Add(item3);

            PGItem item4 = new PGItem(ResourceLookup.GetString(1478), this) { Category = ResourceLookup.GetString(23091), TooltipText = StaticHolder312.Invoke() };
            SelfHolder03.Invoke(item4, InstanceHolder206.Invoke());
            SingletonHolder4414.Invoke(item4, InstanceHolder1510.Invoke());
            layerPGlist.Add(item4);

            PGItem item5 = new PGItem(ResourceLookup.GetString(23113), this) { Category = ResourceLookup.GetString(23091), TooltipText = ResourceLookup.GetString(23136) };
            SelfHolder03.Invoke(item5, SingletonHolder4213.Invoke());
            SingletonHolder4414.Invoke(item5, StaticHolder76.Invoke());
            layerPGlist.Add(item5);

            PGItem item6 = new PGItem(ResourceLookup.GetString(22648), this) { Category = ResourceLookup.GetString(23091), TooltipText = Sentinel29.Invoke() };
            SelfHolder03.Invoke(item6, SlotHolder20.Invoke());
            layerPGlist.Add(item6);

            // The default tooltip for combo1. It is replaced below only when every guard passes.
            string tooltip = SingletonHolder4727.Invoke();
            // Guard 1: the object reached through myEditorVM must exist; otherwise the default
            // tooltip is kept.
            if (InstanceHolder3815.Invoke(myEditorVM) != null)
            {
                NotFirstEdgeFilter edgeFilter = new NotFirstEdgeFilter();
                // firstEdge is set before the filter's method is handed to Any, so the field is
                // already filled when the predicate runs. Token45 is called here and again in the
                // Any call, so its sequence is obtained twice.
                edgeFilter.firstEdge = Token45.Invoke(InstanceHolder3815.Invoke(myEditorVM)).FirstOrDefault<MemberGrcsCssVertexVM>();
                // Guard 2: an empty sequence makes FirstOrDefault return null, so the default
                // tooltip stays. For example, with no elements, combo1 shows the
                // SingletonHolder4727 text unchanged.
                if (edgeFilter.firstEdge != null)
                {
                    // Guard 3: at least one element must satisfy IsNotFirstEdge. Any stops at the
                    // first element that matches.
                    if (Token45.Invoke(InstanceHolder3815.Invoke(myEditorVM)).Any<MemberGrcsCssVertexVM>(edgeFilter.IsNotFirstEdge))
                    {
                        // The replacement text is built by SingletonHolder8213 from resource
                        // 14875, an InstanceHolder339 value and a fresh copy of the default text.
                        tooltip = SingletonHolder8213.Invoke(ResourceLookup.GetString(14875), InstanceHolder339.Invoke(), SingletonHolder4727.Invoke());
                    }
                }
            }

            // The third constructor argument, SingletonHolder642(this), is the combo's source,
            // computed once when the grid is built.
            PGCombo combo1 = new PGCombo(ResourceLookup.GetString(22129), this, SingletonHolder642.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = tooltip };
            layerPGlist.Add(combo1);

            // The tooltip is reset here so that combo2 does not inherit combo1's replaced text
            // when combo2's own guards fail.
            tooltip = SingletonHolder4727.Invoke();
            // Same three-guard pattern as for combo1, but starting from SharedInstanceHolder37 and
            // using NotFirstEdgeMatcher.IsNotFirstEdgeMatch as the predicate. The replacement text
            // is built the same way.
            if (SharedInstanceHolder37.Invoke(myEditorVM) != null)
            {
                NotFirstEdgeMatcher edgeMatcher = new NotFirstEdgeMatcher();
                edgeMatcher.firstEdge = Token45.Invoke(SharedInstanceHolder37.Invoke(myEditorVM)).FirstOrDefault<MemberGrcsCssVertexVM>();
                if (edgeMatcher.firstEdge != null)
                {
                    if (Token45.Invoke(SharedInstanceHolder37.Invoke(myEditorVM)).Any<MemberGrcsCssVertexVM>(edgeMatcher.IsNotFirstEdgeMatch))
                    {
                        tooltip = SingletonHolder8213.Invoke(ResourceLookup.GetString(14875), InstanceHolder339.Invoke(), SingletonHolder4727.Invoke());
                    }
                }
            }

            PGCombo combo2 = new PGCombo(ResourceLookup.GetString(22190), this, Token19.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = tooltip };
            layerPGlist.Add(combo2);

            // combo3 and item15 share the SingletonHolder427 tooltip.
            PGCombo combo3 = new PGCombo(ResourceLookup.GetString(22159), this, Sentinel05.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder427.Invoke() };
            layerPGlist.Add(combo3);

            // Items 7 to 10 get only the SingletonHolder4414 call with InstanceHolder1510, and no
            // SelfHolder03 call.
            PGItem item7 = new PGItem(ResourceLookup.GetString(3167), this) { Category = ResourceLookup.GetString(23091), TooltipText = StaticHolder49.Invoke() };
            SingletonHolder4414.Invoke(item7, InstanceHolder1510.Invoke());
            layerPGlist.Add(item7);

            PGItem item8 = new PGItem(ResourceLookup.GetString(4834), this) { Category = ResourceLookup.GetString(23091), TooltipText = Holder192.Invoke() };
            SingletonHolder4414.Invoke(item8, InstanceHolder1510.Invoke());
            layerPGlist.Add(item8);

            PGItem item9 = new PGItem(ResourceLookup.GetString(6751), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder5115.Invoke() };
            SingletonHolder4414.Invoke(item9, InstanceHolder1510.Invoke());
            layerPGlist.Add(item9);

            PGItem item10 = new PGItem(ResourceLookup.GetString(2164), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder0810.Invoke() };
            SingletonHolder4414.Invoke(item10, InstanceHolder1510.Invoke());
            layerPGlist.Add(item10);

            // item11 and item13 share the BirchHolder2 tooltip. Only item11 is also passed to
            // SelfHolder03.
            PGItem item11 = new PGItem(ResourceLookup.GetString(22387), this) { Category = ResourceLookup.GetString(23091), TooltipText = BirchHolder2.Invoke() };
            SelfHolder03.Invoke(item11, InstanceHolder407.Invoke());
            SingletonHolder4414.Invoke(item11, InstanceHolder1510.Invoke());
            layerPGlist.Add(item11);

            // Token27(this) is also the source for combo8 further down, so those two combos are
            // given values from the same call.
            PGCombo combo4 = new PGCombo(ResourceLookup.GetString(22418), this, Token27.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3911.Invoke() };
            layerPGlist.Add(combo4);

            PGItem item12 = new PGItem(ResourceLookup.GetString(22449), this) { Category = ResourceLookup.GetString(23091), TooltipText = InstanceHolder433.Invoke() };
            SelfHolder03.Invoke(item12, InstanceHolder425.Invoke());
            SingletonHolder4414.Invoke(item12, InstanceHolder1510.Invoke());
            layerPGlist.Add(item12);

            PGCombo combo5 = new PGCombo(ResourceLookup.GetString(22480), this, InstanceHolder1614.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = LocalSlot12.Invoke() };
            layerPGlist.Add(combo5);

            PGCombo combo6 = new PGCombo(ResourceLookup.GetString(22514), this, Marker16.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder4710.Invoke() };
            layerPGlist.Add(combo6);

            PGItem item13 = new PGItem(ResourceLookup.GetString(22555), this) { Category = ResourceLookup.GetString(23091), TooltipText = BirchHolder2.Invoke() };
            SingletonHolder4414.Invoke(item13, InstanceHolder1510.Invoke());
            layerPGlist.Add(item13);

            // item14 is added with neither helper call. It shares the SingletonHolder799 tooltip
            // with combo7.
            PGItem item14 = new PGItem(ResourceLookup.GetString(23149), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder799.Invoke() };
            layerPGlist.Add(item14);

            PGCombo combo7 = new PGCombo(ResourceLookup.GetString(22598), this, LocalSlot21.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder799.Invoke() };
            layerPGlist.Add(combo7);

            PGItem item15 = new PGItem(ResourceLookup.GetString(22627), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder427.Invoke() };
            SingletonHolder4414.Invoke(item15, InstanceHolder1510.Invoke());
            layerPGlist.Add(item15);

            // Items 16 to 20 repeat one pattern. The tooltip is built by SingletonHolder3213 from
            // a per-row resource (23172, 23183, 23194, 23205, 23216) together with the same
            // InstanceHolder538 value, and each row is passed to SelfHolder03 with
            // SingletonHolder502.
            PGItem item16 = new PGItem(ResourceLookup.GetString(22745), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3213.Invoke(ResourceLookup.GetString(23172), InstanceHolder538.Invoke()) };
            SelfHolder03.Invoke(item16, SingletonHolder502.Invoke());
            layerPGlist.Add(item16);

            PGItem item17 = new PGItem(ResourceLookup.GetString(22772), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3213.Invoke(ResourceLookup.GetString(23183), InstanceHolder538.Invoke()) };
            SelfHolder03.Invoke(item17, SingletonHolder502.Invoke());
            layerPGlist.Add(item17);

            PGItem item18 = new PGItem(ResourceLookup.GetString(22799), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3213.Invoke(ResourceLookup.GetString(23194), InstanceHolder538.Invoke()) };
            SelfHolder03.Invoke(item18, SingletonHolder502.Invoke());
            layerPGlist.Add(item18);

            PGItem item19 = new PGItem(ResourceLookup.GetString(22826), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3213.Invoke(ResourceLookup.GetString(23205), InstanceHolder538.Invoke()) };
            SelfHolder03.Invoke(item19, SingletonHolder502.Invoke());
            layerPGlist.Add(item19);

            PGItem item20 = new PGItem(ResourceLookup.GetString(22853), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3213.Invoke(ResourceLookup.GetString(23216), InstanceHolder538.Invoke()) };
            SelfHolder03.Invoke(item20, SingletonHolder502.Invoke());
            layerPGlist.Add(item20);

            PGCombo combo8 = new PGCombo(ResourceLookup.GetString(22675), this, Token27.Invoke(this)) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder3517.Invoke() };
            layerPGlist.Add(combo8);

            // Last row of the 23091 group. Everything after this belongs to a later header.
            PGItem item21 = new PGItem(ResourceLookup.GetString(22710), this) { Category = ResourceLookup.GetString(23091), TooltipText = SingletonHolder7616.Invoke() };
            SingletonHolder4414.Invoke(item21, InstanceHolder1510.Invoke());
            layerPGlist.Add(item21);

            // Third group, whose rows use Category 23227.
            PGCategory category3 = new PGCategory(ResourceLookup.GetString(23227));
            // The value given to this header depends on SelfHolder23(this): true picks
            // SingletonHolder66, false picks SingletonHolder7512. It is evaluated once at build
            // time.
            Holder022.Invoke(category3, SelfHolder23.Invoke(this) ? SingletonHolder66.Invoke() : SingletonHolder7512.Invoke());
            layerPGlist.Add(category3);

            // Groups three and four share one layout: a combo sourced from Holder612(this) and
            // passed to SelfHolder03 with Holder712, followed by rows with fixed tooltips 23248,
            // 23255, 23262 and 23265.
            PGCombo combo9 = new PGCombo(ResourceLookup.GetString(22221), this, Holder612.Invoke(this)) { Category = ResourceLookup.GetString(23227), TooltipText = SingletonHolder688.Invoke() };
            SelfHolder03.Invoke(combo9, Holder712.Invoke());
            layerPGlist.Add(combo9);

            // In groups three and four, TooltipText is assigned after the SingletonHolder4414 call
            // instead of in the initializer.
            PGItem item22 = new PGItem(ResourceLookup.GetString(22260), this) { Category = ResourceLookup.GetString(23227) };
            SingletonHolder4414.Invoke(item22, InstanceHolder1510.Invoke());
            item22.TooltipText = ResourceLookup.GetString(23248);
            layerPGlist.Add(item22);

            PGItem item23 = new PGItem(ResourceLookup.GetString(22289), this) { Category = ResourceLookup.GetString(23227) };
            SingletonHolder4414.Invoke(item23, InstanceHolder1510.Invoke());
            item23.TooltipText = ResourceLookup.GetString(23255);
            layerPGlist.Add(item23);

            // Group three opens a second combo with the same source and tooltip as combo9. Only
            // the label resource differs (21857 vs 22221).
            PGCombo combo10 = new PGCombo(ResourceLookup.GetString(21857), this, Holder612.Invoke(this)) { Category = ResourceLookup.GetString(23227), TooltipText = SingletonHolder688.Invoke() };
            SelfHolder03.Invoke(combo10, Holder712.Invoke());
            layerPGlist.Add(combo10);

            PGItem item24 = new PGItem(ResourceLookup.GetString(21980), this) { Category = ResourceLookup.GetString(23227) };
            SingletonHolder4414.Invoke(item24, InstanceHolder1510.Invoke());
            item24.TooltipText = ResourceLookup.GetString(23248);
            layerPGlist.Add(item24);

            PGItem item25 = new PGItem(ResourceLookup.GetString(22007), this) { Category = ResourceLookup.GetString(23227) };
            SingletonHolder4414.Invoke(item25, InstanceHolder1510.Invoke());
            item25.TooltipText = ResourceLookup.GetString(23255);
            layerPGlist.Add(item25);

            // The last two rows of group three use tooltips 23262 and 23265, which the last two
            // rows of group four also use.
            PGItem item26 = new PGItem(ResourceLookup.GetString(21781), this) { Category = ResourceLookup.GetString(23227) };
            SingletonHolder4414.Invoke(item26, InstanceHolder1510.Invoke());
            item26.TooltipText = ResourceLookup.GetString(23262);
            layerPGlist.Add(item26);

            PGItem item27 = new PGItem(ResourceLookup.GetString(21800), this) { Category = ResourceLookup.GetString(23227) };
            SingletonHolder4414.Invoke(item27, InstanceHolder1510.Invoke());
            item27.TooltipText = ResourceLookup.GetString(23265);
            layerPGlist.Add(item27);

            // Fourth and last group, Category 23268. Its header gets a single helper value, with
            // no condition.
            PGCategory category4 = new PGCategory(ResourceLookup.GetString(23268));
            Holder022.Invoke(category4, SingletonHolder487.Invoke());
            layerPGlist.Add(category4);

            // combo11 repeats the setup of combo9 and combo10 under this group's own label.
            PGCombo combo11 = new PGCombo(ResourceLookup.GetString(23287), this, Holder612.Invoke(this)) { Category = ResourceLookup.GetString(23268), TooltipText = SingletonHolder688.Invoke() };
            SelfHolder03.Invoke(combo11, Holder712.Invoke());
            layerPGlist.Add(combo11);

            PGItem item28 = new PGItem(ResourceLookup.GetString(22075), this) { Category = ResourceLookup.GetString(23268) };
            SingletonHolder4414.Invoke(item28, InstanceHolder1510.Invoke());
            item28.TooltipText = ResourceLookup.GetString(23248);
            layerPGlist.Add(item28);

            PGItem item29 = new PGItem(ResourceLookup.GetString(22102), this) { Category = ResourceLookup.GetString(23268) };
            SingletonHolder4414.Invoke(item29, InstanceHolder1510.Invoke());
            item29.TooltipText = ResourceLookup.GetString(23255);
            layerPGlist.Add(item29);

            PGItem item30 = new PGItem(ResourceLookup.GetString(21819), this) { Category = ResourceLookup.GetString(23268) };
            SingletonHolder4414.Invoke(item30, InstanceHolder1510.Invoke());
            item30.TooltipText = ResourceLookup.GetString(23262);
            layerPGlist.Add(item30);

            // Last entry added. The final list holds the four headers, each followed by all rows
            // that carry its Category.
            PGItem item31 = new PGItem(ResourceLookup.GetString(21838), this) { Category = ResourceLookup.GetString(23268) };
            SingletonHolder4414.Invoke(item31, InstanceHolder1510.Invoke());
            item31.TooltipText = ResourceLookup.GetString(23265);
            layerPGlist.Add(item31);
        }
    }
}
