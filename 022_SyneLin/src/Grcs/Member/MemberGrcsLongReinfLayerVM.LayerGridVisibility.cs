/*
 * Decides which rows of the layer property grid are shown and which can be edited, from the state
 * of MyObject and the editor. VisibilityLayerPG reads each row from layerPGlist by the string
 * ResourceLookup returns for a numeric id. It takes one of three exclusive paths: new properties,
 * a non-pattern definition, or a pattern definition. Each path first hides or shows rows in bulk
 * and then adjusts them by Shape, so a later call on the same row overrides an earlier one.
 */
using SyneLin.WsBase;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssService;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.CrossSection;
using System.Text;
using System.Windows;
using Singletons;

namespace SyneLin.Grcs.Member
{
	public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage
	{		
		#region Control Visibility
		private void VisibilityLayerPG()
		{
			// Shape and DefinitionType are compared with the looked-up resource text, so these
			// checks hold only while the stored value matches that text exactly.
			string Key(int id) => ResourceLookup.GetString(id);

			// Applies one flag to every listed row; an empty list changes nothing.
			void SetVisibility(bool visible, params int[] ids)
			{
				foreach (int id in ids)
					SetPropertyGridControlVisibility(layerPGlist[Key(id)], visible);
			}

			// This path returns at its end, so neither of the later paths runs for new properties.
			if (IsNewProperties(this))
			{
				if (MyObject.Shape == Key(23324))
				{
					SetVisibility(false, 5457, 23227, 22221, 22260, 22289, 21781, 21800);
				}
				else
				{
					SetPropertyGridControlVisibility(layerPGlist[Key(5457)],              true);

					// When Shape matches Key(13286), rows 22260 and 22289 appear and 22221 is
					// editable while 21781 and 21800 are read-only; any other shape reverses the
					// edit rights and hides 22260 and 22289.
					bool isSelectedShape = MyObject.Shape == Key(13286);
					SetPropertyGridControlVisibility(layerPGlist[Key(22221)],             true);
					SetPropertyGridControlVisibility(layerPGlist[Key(22260)],             isSelectedShape);
					SetPropertyGridControlVisibility(layerPGlist[Key(22289)],             isSelectedShape);
					SetPropertyGridControlVisibility(layerPGlist[Key(21781)],             true);
					SetPropertyGridControlVisibility(layerPGlist[Key(21800)],             true);

					SetPropertyGridControlEnabled(layerPGlist[Key(22221)],                isSelectedShape);
					SetPropertyGridControlEnabled(layerPGlist[Key(21781)],                !isSelectedShape);
					SetPropertyGridControlEnabled(layerPGlist[Key(21800)],                !isSelectedShape);
				}

				SetVisibility(true, 21727);
				SetVisibility(false,
					1478, 23113, 22648, 22514, 22555, 23149, 22598, 22129, 22190, 22159, 22627,
					3167, 4834, 6751, 2164, 22387, 22418, 22449, 22480, 22745, 22772, 22799,
					22826, 22853, 22675, 22710, 21857, 21980, 22007, 23268, 23287, 22075, 22102,
					21819, 21838);
				return;
			}

			if (!IsPatternDefinition)
			{
				SetVisibility(true, 21727, 5457);
				SetPropertyGridControlEnabled(layerPGlist[Key(5457)],                     true);
				// Bulk hide before the per-shape and per-definition steps below, which re-show
				// only the rows they need.
				SetVisibility(false,
					1478, 23113, 22648, 22514, 22555, 23149, 22598, 22129, 22190, 22159, 22627,
					3167, 4834, 6751, 2164, 22387, 22418, 22449, 22480, 22745, 22772, 22799,
					22826, 22853, 22675, 22710, 23227, 21781, 21800, 21857, 21980, 22007, 23268,
					21819, 21838, 23287, 22075, 22102);

				// This definition type hides row 5457 again after it was shown above, and shows
				// 23113 read-only.
				if (MyObject.DefinitionType == Key(14061))
				{
					SetVisibility(false, 5457);
					SetVisibility(true, 1478, 23113);
					SetPropertyGridControlEnabled(layerPGlist[Key(23113)],                false);

					if (MyObject.IsAlongEdge)
					{
						bool componentMode = myEditorVM.IsComponentMode;
						SetPropertyGridControlVisibility(layerPGlist[Key(22514)],         true);
						// Row 22555 is shown only when EdgeCount is exactly 2.
						SetPropertyGridControlVisibility(layerPGlist[Key(22555)],         MyObject.EdgeCount == 2);
						// Exactly one of 23149 (read-only) and 22598 is visible, chosen by
						// component mode.
						SetPropertyGridControlVisibility(layerPGlist[Key(23149)],         componentMode);
						SetPropertyGridControlEnabled(layerPGlist[Key(23149)],            false);
						SetPropertyGridControlVisibility(layerPGlist[Key(22598)],         !componentMode);
						SetPropertyGridControlVisibility(layerPGlist[Key(22627)],         true);
					}
				}

				// A null Shape returns before the closing hide of 22221, 22260 and 22289, which
				// the bulk list above does not touch, so those rows keep their earlier state.
				if (MyObject.Shape == null)
					return;

				if (MyObject.Shape == Key(13243))
				{
					SetVisibility(true, 23227, 21857);
					// When the begin point origin matches Key(13425), rows 21980 and 22007 show
					// and 21857 is editable while 21781 and 21800 are read-only; otherwise the
					// reverse.
					bool isOrigin = MyObject.BeginPointOrigin == Key(13425);
					SetVisibility(isOrigin, 21980, 22007);
					SetPropertyGridControlEnabled(layerPGlist[Key(21857)],                isOrigin);
					SetVisibility(true, 21781, 21800);
					SetPropertyGridControlEnabled(layerPGlist[Key(21781)],                !isOrigin);
					SetPropertyGridControlEnabled(layerPGlist[Key(21800)],                !isOrigin);

					SetVisibility(true, 23268, 23287);
					// The same variable is reused for the end point, which drives the second group
					// of rows the same way.
					isOrigin = MyObject.EndPointOrigin == Key(13425);
					SetVisibility(isOrigin, 22075, 22102);
					SetPropertyGridControlEnabled(layerPGlist[Key(23287)],                isOrigin);
					SetVisibility(true, 21819, 21838);
					SetPropertyGridControlEnabled(layerPGlist[Key(21819)],                !isOrigin);
					SetPropertyGridControlEnabled(layerPGlist[Key(21838)],                !isOrigin);
				}
				else if (MyObject.Shape == Key(23387))
				{
					// Fixed layout: both point groups shown, 21857 and 23287 read-only, and the
					// origin-dependent rows hidden.
					SetVisibility(true, 23227, 21857);
					SetPropertyGridControlEnabled(layerPGlist[Key(21857)],                false);
					SetVisibility(false, 21980, 22007);
					SetVisibility(true, 21781, 21800, 23268, 23287);
					SetPropertyGridControlEnabled(layerPGlist[Key(23287)],                false);
					SetVisibility(false, 22075, 22102);
					SetVisibility(true, 21819, 21838);
				}
				else if (MyObject.Shape == Key(23446))
				{
					// Row 5457, already shown above, is only made read-only here.
					SetPropertyGridControlEnabled(layerPGlist[Key(5457)],                 false);
				}
				else if (MyObject.Shape == Key(13664))
				{
					SetVisibility(true, 22129);
					SetPropertyGridControlEnabled(layerPGlist[Key(22129)],                !myEditorVM.IsComponentMode);
					SetVisibility(true, 22159);
				}
				else if (MyObject.Shape == Key(13837))
				{
					SetVisibility(true, 22129);
					SetPropertyGridControlEnabled(layerPGlist[Key(22129)],                !myEditorVM.IsComponentMode);
					SetVisibility(true, 22159, 3167, 4834, 6751);
				}
				else if (MyObject.Shape == Key(23014))
				{
					SetVisibility(true, 22387);
				}
				else if (MyObject.Shape == Key(23509))
				{
					SetVisibility(true, 22418, 22449);
					// Row 22449 is editable only when the selected bar distribution has Id 1.
					SetPropertyGridControlEnabled(layerPGlist[Key(22449)],                SelectedBarDistribution.Id == 1);
				}
				else if (MyObject.Shape == Key(13713))
				{
					SetVisibility(true, 22480, 22159);
					// Row 3167 is shown only for a closed layer.
					SetPropertyGridControlVisibility(layerPGlist[Key(3167)],              MyObject.IsClosed);
					SetVisibility(true, 22129);
				}
				else if (MyObject.Shape == Key(13589))
				{
					SetVisibility(true, 22190, 3167, 4834, 6751);
				}
				else if (MyObject.Shape == Key(13768))
				{
					SetPropertyGridControlEnabled(layerPGlist[Key(5457)],                 false);
					SetVisibility(true, 22648, 2164);
				}

				// Reached for every non-null Shape, including values that match none of the cases
				// above.
				SetVisibility(false, 22221, 22260, 22289);
				return;
			}

			// Pattern definitions hide every row used by the other paths and show only the pattern
			// rows below.
			SetVisibility(false,
				21727, 5457, 1478, 23113, 22648, 22514, 22555, 23149, 22598, 22129, 22190,
				22159, 22627, 3167, 4834, 6751, 2164, 22387, 22418, 22449, 22480, 23227, 21781,
				21800, 21857, 21980, 22007, 23268, 21819, 21838, 23287, 22075, 22102, 22221,
				22260, 22289);

			SetVisibility(true, 22745);
			int rowCount = PatternRowCount;
			// Row visibility is cumulative with the row count: a count of 2 shows 22772 and 22799
			// and hides 22826 and 22853, while 0 or less hides all four.
			SetPropertyGridControlVisibility(layerPGlist[Key(22772)],                     rowCount >= 1);
			SetPropertyGridControlVisibility(layerPGlist[Key(22799)],                     rowCount >= 2);
			SetPropertyGridControlVisibility(layerPGlist[Key(22826)],                     rowCount >= 3);
			SetPropertyGridControlVisibility(layerPGlist[Key(22853)],                     rowCount >= 4);
			SetVisibility(true, 22675);
			// Row 22710 is shown only when the selected pattern type has Id 1.
			SetPropertyGridControlVisibility(layerPGlist[Key(22710)],                     SelectedPatternType.Id == 1);
		}
		#endregion

	}
}
