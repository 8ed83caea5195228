/*
 * Builds a report chapter for one tendon from a TendonResultViewModelEc2 supplied as its
 * DataContext. Nothing is built in the constructor; the DataContextChanged handler adds a heading,
 * the tendon name and a nested losses chapter that shares the same view model.
 */
using System;
using GALVENO.UI.Common;
using GALVENO.StructModel.Structure;
using CI.DataModel.Model.Fields;
using GALVENO.StructModel.Checks;
using CI.DataModel.FieldFormater;
using GALVENO.ControlLibraryWpf.Common.Doc;
using GALVENO.Geometry2DBasicTypes;
using GALVENO.Graph2DBasicTypes;
using GALVENO.Graph2DBasicTypes.Canvas;
using AG.Geo3D;
using Point = AG.Geo3D.Point;
using GALVENO.Graph2DBasicTypes.Data;
using GALVENO.Graph2D.EventArguments;
using GALVENO.Graph2D.Drawing;
using GALVENO.Graph2D;
using AG.Geo3D.Intersect3D;
using GALVENO.UI.Common.HtmlProtocol;
using CI.ControlLibraryWpf;
using GALVENO.UI.Services.Concrete;
using GALVENO.UI.Services.Concrete.Ec2.Common;
using GALVENO.StructModel.Structure.Point;
using System.Windows;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using static GALVENO.Extension;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.UI.Loads.Roads;

namespace GALVENO.UI.Services.Prestress
    {
    /// <summary>
    /// Chapter for tendon result
    /// </summary>
    public class ChapterTendonResultEc2 : HtmlProtocolChapter
        {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChapterTendonResultEc2"/> class.
        /// </summary>
        public ChapterTendonResultEc2()
            {
            // Content depends on the view model, so it is built only once a DataContext is set
            // rather than at construction.
            this.DataContextChanged += new System.Windows.DependencyPropertyChangedEventHandler(OnDataContextChanged);
            }

        /// <summary>
        /// Static handler that forwards to the chapter instance that raised the event.
        /// </summary>
        private static void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
            {
            (sender as ChapterTendonResultEc2).SetItemsSource();
            }

        private void SetItemsSource()
            {
            TendonResultViewModelEc2 viewModel = this.DataContext as TendonResultViewModelEc2;

            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                    {
                    Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml")
                    });

            // The dictionary must be merged first so that the keyed texts used here resolve.
            this.AddChapterDestription(this.Resources["TendonResult"] as string);
            this.AddText((this.Resources["Tendon"] as string) + ":" + viewModel.Tendon.Name);
           
            // The losses part is a child chapter given the same view model, so both chapters
            // report on the same tendon.
            ChapterTendonResultLossesEc2 chap = new ChapterTendonResultLossesEc2() {DataContext = viewModel};
            this.AddProtocolChapter(chap);
            }
        }
    }
