using System;

namespace SyneLin.WsBase
{
    internal partial class LineQueue
    {
        string lineList;
        string sessionInstance;
        string logMap;
        DateTime? ky;
        DateTime? kz;
        bool la;

        public LineQueue()
        {
        }

        internal void ReduceStub()
        {
            System.DateTime dateTime = BookmarkResolver.ClearConfig();

            ControlStream.ClearConfig(this, this.ReduceStub(Control.ClearConfig(this)));
            DeviceConverter.ClearConfig(this, this.ReduceStub(TextFileTree.ClearConfig(this)));

            var toDate = PaneAttribute.ClearConfig(this);
            if (BitmapDesigner.ClearConfig(ref toDate))
            {
                toDate = PaneAttribute.ClearConfig(this);
                var endOfDay = PathDictionary.ClearConfig(ref toDate);
                endOfDay = ComponentHelper.ClearConfig(ref endOfDay, 1d);
                DeviceConverter.ClearConfig(this, new DateTime?(ImageHelper.ClearConfig(ref endOfDay, -1d)));
            }

            NodeFactory.ClearConfig(this, false);

            var fromDate = FunctionLayout.ClearConfig(this);
            if (!BitmapDesigner.ClearConfig(ref fromDate) || ConditionType.ClearConfig(PathDictionary.ClearConfig(ref fromDate), dateTime))
            {
                toDate = PaneAttribute.ClearConfig(this);
                if (!BitmapDesigner.ClearConfig(ref toDate) || FileConverter.ClearConfig(PathDictionary.ClearConfig(ref toDate), dateTime))
                {
                    NodeFactory.ClearConfig(this, true);
                }
            }
        }

        private DateTime? ReduceStub(string lineList)
        {
            var cultureInfo = RegistryInfo.ClearConfig(SelectionStack.ClearConfig());
            DateTime? result = default(DateTime?);
            ProjectProvider ob = new ProjectProvider();

            var formats = new string[]
            {
                ob.ReduceStub(DateFormatSource.FirstFormat ?? (DateFormatSource.FirstFormat = new Func<byte[]>(DateFormatSource.Instance.ReduceStub)), (byte)6, '\0'),
                ob.ReduceStub(DateFormatSource.SecondFormat ?? (DateFormatSource.SecondFormat = new Func<byte[]>(DateFormatSource.Instance.ClearConfig)), (byte)6, '\0')
            };
            DateTime date = default(DateTime);
            if (ControlService.ClearConfig(
                lineList,
                formats,
                cultureInfo,
                System.Globalization.DateTimeStyles.AdjustToUniversal,
                ref date))
            {
                ContextList.ClearConfig(ref result, date);
            }
            return result;
        }

        internal string From { get => lineList; set => lineList = value; }
        internal string To { get => sessionInstance; set => sessionInstance = value; }
        internal string Msg { get => logMap; set => logMap = value; }
        internal DateTime? FromDate { get => ky; set => ky = value; }
        internal DateTime? ToDate { get => kz; set => kz = value; }
        internal bool Valid { get => la; set => la = value; }

        [Serializable]
        internal sealed partial class DateFormatSource
        {
            public static Func<byte[]> FirstFormat;
            public static Func<byte[]> SecondFormat;
            public static readonly LineQueue.DateFormatSource Instance = PageService.ClearConfig();

            public DateFormatSource()
            {
            }
        }
    }
}
