using System;
using System.Collections.Generic;

namespace SyneLin.WsBase
{
    internal partial class ServerConverter
    {
        List<WindowSerializer> lineList;

        internal ServerConverter(string lineList)
        {
            lineList = lineList ?? string.Empty;
            var ci = RegistryInfo.ClearConfig(SelectionStack.ClearConfig());
            SelectionList.ClearConfig(this, new List<WindowSerializer>());

            ProjectProvider ob = new ProjectProvider();

            foreach (var line in ClientAttribute.ClearConfig(lineList, new string[] { NetworkContext.ClearConfig(115) }, StringSplitOptions.RemoveEmptyEntries))
            {
                var array = ClientAttribute.ClearConfig(line, new string[] { NetworkContext.ClearConfig(118) }, StringSplitOptions.RemoveEmptyEntries);
                if (array.Length == 2)
                {
                    var logMap = array[0];
                    var objName = NetworkContext.ClearConfig(109);
                    if (ViewStream.ClearConfig(logMap, NetworkContext.ClearConfig(121)))
                    {
                        logMap = MenuManager.ClearConfig(logMap, 2);
                        objName = NetworkContext.ClearConfig(112);
                    }
                    DateTime date = default(DateTime);
                    var formats = new string[]
                    {
                        ob.ReduceStub(DateFormatSource.FirstFormat ?? (DateFormatSource.FirstFormat = new Func<byte[]>(DateFormatSource.Instance.ReduceStub)), (byte)6, '\0'),
                        ob.ReduceStub(DateFormatSource.SecondFormat ?? (DateFormatSource.SecondFormat = new Func<byte[]>(DateFormatSource.Instance.ClearConfig)), (byte)6, '\0')
                    };
                    if (ControlService.ClearConfig(array[1], formats, ci, System.Globalization.DateTimeStyles.AdjustToUniversal, ref date))
                    {
                        var list = BitmapConverter.ClearConfig(this);

                        WindowSerializer item = new WindowSerializer();
                        DateTime nextDay = ComponentHelper.ClearConfig(ref date, 1d);
                        AssistantDictionary.ClearConfig(item, ImageHelper.ClearConfig(ref nextDay, -1d));
                        WindowManager.ClearConfig(item, logMap);
                        DockingPaneLayout.ClearConfig(item, objName);
                        ActivatorConverter.ClearConfig(list, item);
                    }
                }
            }
        }

        internal DateTime? ReduceStub(string lineList)
        {
            return this.ReduceStub(lineList, NetworkContext.ClearConfig(109));
        }
        internal DateTime? ClearConfig(string lineList)
        {
            return this.ReduceStub(lineList, NetworkContext.ClearConfig(112));
        }
        private DateTime? ReduceStub(string lineList, string sessionInstance)
        {
            DomainEventArgs domainEventArgs = new DomainEventArgs
            {
                name = lineList,
                type = sessionInstance
            };
            DateTime? result = default(DateTime?);
            WindowSerializer firstLine = TreeNodeDictionary.ClearConfig(BitmapConverter.ClearConfig(this), new Predicate<WindowSerializer>(domainEventArgs.ReduceStub));
            if (firstLine != null)
            {
                ContextList.ClearConfig(ref result, DriveInvoker.ClearConfig(firstLine));
            }
            return result;
        }
        internal List<WindowSerializer> List
        {
            get
            {
                return this.lineList;
            }
            set
            {
                this.lineList = value;
            }
        }

        [Serializable]
        internal sealed partial class DateFormatSource
        {
            public static Func<byte[]> FirstFormat;
            public static Func<byte[]> SecondFormat;
            public static readonly ServerConverter.DateFormatSource Instance = AddinType.ClearConfig();

            public DateFormatSource()
            {
            }
        }

        private sealed class DomainEventArgs
        {
            public string name;
            public string type;

            public DomainEventArgs()
            {
            }

            internal bool ReduceStub(WindowSerializer lineList)
            {
                return IconManager.ClearConfig(PageTree.ClearConfig(lineList), this.name) && IconManager.ClearConfig(NodeHelper.ClearConfig(lineList), this.type);
            }
        }
    }
}
