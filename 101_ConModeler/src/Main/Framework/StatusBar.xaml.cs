/*
 * Status bar that shows the current length unit text and opens the ribbon's units page when that
 * text is clicked. The text is read once in the constructor and again each time a MainController
 * set as DataContext publishes UnitsSettingsChangedEvent.
 */
using SyneLin.WsBase;
using System;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CI.Common.UnitConverters;
using Unity;

namespace ConModeler.Main.Framework
{
	/// <summary>
	/// Interaction logic for StatusBar.xaml
	/// </summary>
	public partial class StatusBar : UserControl
    {
        /// <summary>
        /// Bound unit text; it starts empty until SetCurrentUnit runs.
        /// </summary>
        public static readonly DependencyProperty CurrentCssLengthUnitProperty =
            DependencyProperty.Register("CurrentCssLengthUnit", typeof(string), typeof(StatusBar), new PropertyMetadata(string.Empty));

		public string CurrentCssLengthUnit
		{
			get { return (string)GetValue(CurrentCssLengthUnitProperty); }
			set { SetValue(CurrentCssLengthUnitProperty, value); }
		}

        IUnityContainer container;
		public StatusBar(IUnityContainer container)
		{
            this.container = container;
			InitializeComponent();
            DataContextChanged += OnDataContextChanged;
			SetCurrentUnit();
		}

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is MainController mc)
            {
                if (mc.EventAgregator != null)
                {
                    // A controller without an event aggregator gets no subscription, so the unit
                    // text then stays as read at construction.
                    mc.EventAgregator.GetEvent<UnitsSettingsChangedEvent>().Subscribe(_ =>
                    {
                        SetCurrentUnit();
                    });
                }
            }
        }

		private void SetCurrentUnit()
		{
			// Converting 0.0 with the "signOnly" parameter is used only to obtain the text shown
			// as the unit.
			object unit = ((StraightConverter)new PLConverter()).Convert(0.0, typeof(string), "signOnly", null);

			string unitTxt = unit.ToString();
			CurrentCssLengthUnit = unitTxt;
		}

		private void UnitTextMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
            // The ribbon is resolved from the injected container on each click; the ?. skips
            // ShowUnits if that yields null.
            RibbonBar ribbonBar = container.Resolve<RibbonBar>();
            ribbonBar?.ShowUnits();
        }
	}
}
