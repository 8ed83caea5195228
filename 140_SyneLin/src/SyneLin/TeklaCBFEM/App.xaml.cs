using System.Windows;
using System.Windows.Threading;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
