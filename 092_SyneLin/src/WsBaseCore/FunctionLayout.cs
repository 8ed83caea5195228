using System;
using System.Diagnostics;

namespace SyneLin.WsBaseCore
{
    internal partial class FunctionLayout
    {
        /// <summary>
        /// Raw window-start and window-end text. ShowAction() parses them into FromDate and ToDate.
        /// </summary>
        private string from;
        private string to;
        private string msg;
        private System.Nullable<System.DateTime> fromDate;
        private System.Nullable<System.DateTime> toDate;
        private bool valid;

        public FunctionLayout()
        {
        }

        /// <summary>
        /// Recomputes both window dates and Valid. Valid ends true only if no check returns early.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        internal void ShowAction()
        {
            // The current moment is read once so that both ends are compared against the same
            // time.
            DateTime d = PcitureConverter.DeployProcess();

            // Text that parses in neither format leaves the matching date null.
            PluginEditor.DeployProcess(this, this.ShowAction(ControlService.DeployProcess(this)));
            DatabaseSerializer.DeployProcess(this, this.ShowAction(ComponentContext.DeployProcess(this)));
            System.Nullable<System.DateTime> tagDate = Assembly.DeployProcess(this);

            // A present end date is moved to the end of its day, the same way license entries are.
            if (ActivityManager.DeployProcess(ref tagDate))
            {
                tagDate = Assembly.DeployProcess(this);
                DateTime endDate = GroupAttribute.DeployProcess(ref tagDate);
                endDate = TextFileSettings.DeployProcess(ref endDate, 1d);
                DatabaseSerializer.DeployProcess(this, new System.Nullable<System.DateTime>(DirectoryConverter.DeployProcess(ref endDate, -1d)));
            }

            // Valid is cleared first, so every early return below leaves it false.
            CommandSet.DeployProcess(this, false);

            tagDate = PcitureType.DeployProcess(this);
            // An end is checked only when it is present, so a missing start or end never blocks.
            if (ActivityManager.DeployProcess(ref tagDate) && !DialogLayout.DeployProcess(GroupAttribute.DeployProcess(ref tagDate), d))
            {
                return;
            }

            tagDate = Assembly.DeployProcess(this);
            if (ActivityManager.DeployProcess(ref tagDate) && !DialogOptions.DeployProcess(GroupAttribute.DeployProcess(ref tagDate), d))
            {
                return;
            }

            CommandSet.DeployProcess(this, true);
        }

        /// <summary>
        /// Uses the same two formats and UTC adjustment as the license list. Returns null when
        /// parsing fails.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private System.Nullable<System.DateTime> ShowAction(string text)
        {
            IFormatProvider formatProvider = ConfigEventArgs.DeployProcess(ControlSite.DeployProcess());
            System.Nullable<System.DateTime> tagDate = default(System.Nullable<System.DateTime>);

            NodeLayout parser = new NodeLayout();
            string[] formats = new[]
            {
                parser.ShowAction(FunctionLayout.n.FirstFormat ?? (FunctionLayout.n.FirstFormat = new Func<byte[]>(FunctionLayout.n.Instance.ShowAction)), 6, '\0'),
                parser.ShowAction(FunctionLayout.n.SecondFormat ?? (FunctionLayout.n.SecondFormat = new Func<byte[]>(FunctionLayout.n.Instance.DeployProcess)), 6, '\0')
            };
            DateTime tagDateTime = default(DateTime);
            if (ImageResolver.DeployProcess(text, formats, formatProvider, System.Globalization.DateTimeStyles.AdjustToUniversal, ref tagDateTime))
            {
                TemplateInfo.DeployProcess(ref tagDate, tagDateTime);
            }

            return tagDate;
        }

        internal string From
        {
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            get
            {
                return this.from;
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            set
            {
                this.from = value;
            }
        }

        internal string To
        {
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            get
            {
                return this.to;
            }

            [DebuggerNonUserCode]
            [DebuggerStepThrough]
            set
            {
                this.to = value;
            }
        }

        internal string Msg
        {
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            get
            {
                return this.msg;
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            set
            {
                this.msg = value;
            }
        }

        internal System.Nullable<System.DateTime> FromDate
        {
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            get
            {
                return this.fromDate;
            }

            [DebuggerNonUserCode]
            [DebuggerStepThrough]
            set
            {
                this.fromDate = value;
            }
        }

        internal System.Nullable<System.DateTime> ToDate
        {
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            get
            {
                return this.toDate;
            }

            [DebuggerNonUserCode]
            [DebuggerStepThrough]
            set
            {
                this.toDate = value;
            }
        }

        internal bool Valid
        {
            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            get
            {
                return this.valid;
            }

            [DebuggerStepThrough]
            [DebuggerNonUserCode]
            set
            {
                this.valid = value;
            }
        }

        [Serializable]
        internal sealed partial class n
        {
            /// <summary>
            /// Format delegates are created on first use and shared by all instances.
            /// </summary>
            public static System.Func<byte[]> FirstFormat;
            public static System.Func<byte[]> SecondFormat;
            public static readonly FunctionLayout.n Instance = ActivatorLayout.DeployProcess();
            public n()
            {
            }
        }
    }
}
