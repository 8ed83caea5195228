/*
 * Extends a DXF selector view model with a list of CSS records, a current CSS, and ribbon actions
 * that add column or beam plates, reset the selection or remove selected items. The base class
 * obtains its service through CreateService, and the same instance serves every call here. The two
 * property getters load their values on demand: they send an async request whose callback stores
 * the value and raises change notification, so bindings read again. mySelectCount is raised by
 * accepted adds and cleared by reset, and CanAction uses it to enable the reset and remove
 * buttons.
 */
using CI.SceneDrw2D;
using SyneLin.Common.Application;
using SyneLin.Controls;
using SyneLin.DxfSelector;
using SyneLin.MprlManager.Ribbon;
using SyneLin.MprlManager.Ribbon.PlugIn;
using SyneLin.Prism;
using SyneLin.WsControls;
using SyneLin.WsLibBlock2DService.DxfSelector;
using PrideZa.Diagnostics;
using PrideZa.Translation;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;
using SyneLin.WsCommon;
using System.Windows.Markup;

namespace SyneLin.WsLibBlock2DClient.DxfSelector
{
	public class Block2D_DxfSelectorVM : DxfSelectorVM
	{
		/// <summary>
		/// Set only in CreateService; before that, every ?. call on it does nothing.
		/// </summary>
		Block2D_DxfSelectorDAL myService;
		List<CssRecData> myCssList;
		int myActualCss;
		/// <summary>
		/// Removing selected items leaves this count unchanged; only a reset brings it back to
		/// zero.
		/// </summary>
		int mySelectCount;

		public Block2D_DxfSelectorVM(IUnityContainer container, SyneLin.Common.PlugIn.IPlugIn owner)
			: base(container, owner)
		{
			ShowPlusButton = Visibility.Collapsed;
			mySelectCount = 0;
		}

		public List<CssRecData> CssList
		{
			get
			{
				if (myCssList == null)
				{
					// The first read returns null. The callback goes through the setter, so the
					// binding reads again and gets the list. Each read made while the list is
					// still null sends another request.
					myService?.GetCssList(l => CssList = l);
				}
				return myCssList;
			}
			set
			{
				myCssList = value;
				SendPropertyChanged(BlockResources.CssList);
			}
		}

		public int ActualCss
		{
			get
			{
				// Zero means not yet known. The request waits until the list is loaded, because
				// the callback matches the service's id against that list, and an id that is not
				// in the list gives 0.
				if (myActualCss == 0)
				{
					if (myCssList != null)
					{
						myService?.GetCurrCss(id =>
						{
							myActualCss = myCssList.FirstOrDefault(o => o.Id == id)?.Id ?? 0;
							// A zero would make the re-read request the section again, without end.
							if (myActualCss != 0)
								SendPropertyChanged(BlockResources.ActualCss);
						});
					}
				}
				return myActualCss;
			}
			set
			{
				// Equal values return early, so setting the same id again does not call ChangeCss
				// again.
				if (myActualCss == value)
				{
					return;
				}
				myActualCss = value;
				// The new id goes to the service without a callback, and the notification is
				// raised right away.
				myService?.ChangeCss(myActualCss, null);
				SendPropertyChanged(BlockResources.ActualCss);
			}
		}


		protected override IDxfSelectorDAL CreateService(IUnityContainer container)
		{
			// Keeping the resolved instance lets the CSS and selection calls use the same service
			// as the base class.
			myService = container.Resolve<Block2D_DxfSelectorDAL>();
			return myService;
		}

		protected override void AddingRibbonControls(List<Control> listRibbon)
		{
			listRibbon.Add(new BlockRibbonGroup { DataContext = this });
		}

		protected override void OnAction(string arg)
		{
			if (arg == BlockResources.ID_ColumnButton)
			{
				myService?.AddPlate(SelectionType.Column, s =>
				{
					// When IsErrorMessage returns true, the count rises and the ribbon re-checks
					// CanAction. Otherwise the string goes to DisplayErrorMessage.
					if (Utils.IsErrorMessage(s))
					{
						mySelectCount++;
						PlatformPlugIn.SetRibbonCommandsIsEnabled(this);
					}
					else
					{
						DisplayErrorMessage(s);
					}
				});
			}
			else if (arg == BlockResources.ID_BeamButton)
			{
				myService?.AddPlate(SelectionType.Beam,  s =>
				{
					if (Utils.IsErrorMessage(s))
					{
						mySelectCount++;
						PlatformPlugIn.SetRibbonCommandsIsEnabled(this);
					}
					else
					{
						DisplayErrorMessage(s);
					}
				});
			}
            else if (arg == BlockResources.ID_ResetSelectionButton)
            { 
                myService?.ResetSelection(() =>
				{
					mySelectCount = 0;
					PlatformPlugIn.SetRibbonCommandsIsEnabled(this);
				});
			}
			else if (arg == BlockResources.ID_RemoveSelectedButton)
			{
				myService?.RemoveSelection(() =>
				{
					PlatformPlugIn.SetRibbonCommandsIsEnabled(this);
				});
			}
			else
			{
				base.OnAction(arg);
			}
		}


		protected override bool CanAction(string arg)
		{
			if ((arg == BlockResources.ID_ColumnButton) ||
				(arg == BlockResources.ID_BeamButton))
			{
				// Column and beam adds stay disabled until at least one member type is chosen.
				return ActualMemberType.Count > 0;
			}
			else if ((arg == BlockResources.ID_RemoveSelectedButton) ||
				(arg == BlockResources.ID_ResetSelectionButton))
			{
                return mySelectCount != 0;
            }
			else
			{
				return base.CanAction(arg);
            }
		}

		protected override void DetailSceneProvider(Action<Scene2D> callback)
		{    //  Build Scene2D and return it with callback
			    // If no service has been created, callback is never invoked.
			    myService?.GetScene(sc => callback(sc));
        }

        void DisplayErrorMessage(string s)
        {
            // Only strings for which IsErrorMessage returns false reach Message.
            if (!Utils.IsErrorMessage(s))
            {
                Message(s, null);
            }
        }
    }

	public partial class BlockRibbonGroup : RadRibbonGroup
	{
		public BlockRibbonGroup()
		{
			InitializeComponent();
		}
	}

	public partial class TransRibbonGroup : RadRibbonGroup
	{
		public TransRibbonGroup()
		{
			InitializeComponent();
		}
	}

}
