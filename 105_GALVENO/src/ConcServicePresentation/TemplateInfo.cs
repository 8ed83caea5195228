/*
 * Keeps From and To strings, a message, two optional dates and a Valid flag for one template. The
 * public ShowFile sets the dates and the flag through static helper calls that receive this
 * instance. Each text it parses goes through the private ShowFile overload. That overload tries
 * two formats taken from delegates cached on the nested DateFormats class, and it returns null
 * when the parse fails.
 */
namespace GALVENO.ConcServicePresentation
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web;
    
    
    internal partial class TemplateInfo
    {
        
        private string from;
        
        private string to;
        
        private string message;
        
        private System.Nullable<System.DateTime> fromDate;
        
        private System.Nullable<System.DateTime> toDate;
        
        private bool valid;
        
        public TemplateInfo()
        {
        }
        
        internal string From
        {
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            get => this.from;
            [DebuggerNonUserCode()]
            [DebuggerStepThrough()]
            set => this.from = value;
        }
        
        internal string To
        {
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            get => this.to;
            [DebuggerNonUserCode()]
            [DebuggerStepThrough()]
            set => this.to = value;
        }
        
        internal string Msg
        {
            [DebuggerNonUserCode()]
            [DebuggerStepThrough()]
            get => this.message;
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            set => this.message = value;
        }
        
        internal System.Nullable<System.DateTime> FromDate
        {
            [DebuggerNonUserCode()]
            [DebuggerStepThrough()]
            get => this.fromDate;
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            set => this.fromDate = value;
        }
        
        internal System.Nullable<System.DateTime> ToDate
        {
            [DebuggerNonUserCode()]
            [DebuggerStepThrough()]
            get => this.toDate;
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            set => this.toDate = value;
        }
        
        internal bool Valid
        {
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            get => this.valid;
            [DebuggerStepThrough()]
            [DebuggerNonUserCode()]
            set => this.valid = value;
        }
        
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal void ShowFile()
        {
            // The time value is read once here and reused in both later comparisons, so the two
            // checks always see the same moment.
            System.DateTime now = ControlCollection.DisconnectReference();
            // Each of these two lines gets a string through a helper that takes this instance and
            // passes it to the private ShowFile. The nullable result, which may be null, is then
            // handed to another helper along with this instance.
            FunctionOptions.DisconnectReference(this, this.ShowFile(ReferenceLoader.DisconnectReference(this)));
            FunctionHelper.DisconnectReference(this, this.ShowFile(ConnectionFactory.DisconnectReference(this)));
            System.Nullable<System.DateTime> date = MethodLayout.DisconnectReference(this);
            // The adjustment block runs only when this helper returns true for the value just
            // read, and the value is read again before it is used.
            if (EmulatorSet.DisconnectReference(ref date))
            {
                TemplateInfo info = this;
                date = MethodLayout.DisconnectReference(this);
                System.DateTime endDay = ClientService.DisconnectReference(ref date);
                // The derived value goes through a call with 1 and then a call with -1. The result
                // is wrapped as a non-null nullable and passed to the same helper that took the
                // second parsed result.
                endDay = VectorResolver.DisconnectReference(ref endDay, 1);
                System.DateTime endOfDay = EditorQueue.DisconnectReference(ref endDay, -1);
                FunctionHelper.DisconnectReference(info, new System.Nullable<System.DateTime>(endOfDay));
            }
            // The call with false runs on every path. The only other call, with true, comes after
            // it and happens only when both checks below pass.
            DomainLoader.DisconnectReference(this, false);
            date = MethodProvider.DisconnectReference(this);
            // started is true when the helper returns false for the value. Otherwise it takes the
            // result of comparing the derived value with the time read at the start.
            System.Boolean started = !EmulatorSet.DisconnectReference(ref date)
                || DomainHelper.DisconnectReference(ClientService.DisconnectReference(ref date), now);
            if (!started)
            {
                return;
            }
            // notEnded follows the same pattern as started, but uses a different comparison helper
            // against the same saved time.
            date = MethodLayout.DisconnectReference(this);
            System.Boolean notEnded = !EmulatorSet.DisconnectReference(ref date)
                || ContextConverter.DisconnectReference(ClientService.DisconnectReference(ref date), now);
            if (notEnded)
            {
                DomainLoader.DisconnectReference(this, true);
            }
        }
        
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        private System.Nullable<System.DateTime> ShowFile(string text)
        {
            // The culture and the provider are fetched anew on each call and are not cached.
            System.Globalization.CultureInfo culture = ImageSite.DisconnectReference();
            System.IFormatProvider provider = PcitureQueue.DisconnectReference(culture);
            System.Nullable<System.DateTime> result;
            result = default(System.Nullable<System.DateTime>);
            FileConverter decoder = new FileConverter();
            // ??= assigns each delegate only while its field is null, so later calls reuse
            // whatever value the field already holds.
            TemplateInfo.DateFormats.FirstFormatSource ??= new System.Func<byte[]>(TemplateInfo.DateFormats.Instance.ShowFile);
            System.Func<byte[]> firstSource = TemplateInfo.DateFormats.FirstFormatSource;
            // A new decoder is built on every call and asked for each format with the same two
            // extra arguments. Its two results are the only formats tried.
            System.String firstFormat = decoder.ShowFile(firstSource, ((System.Byte)(6)), '\0');
            TemplateInfo.DateFormats.SecondFormatSource ??= new System.Func<byte[]>(TemplateInfo.DateFormats.Instance.DisconnectReference);
            System.Func<byte[]> secondSource = TemplateInfo.DateFormats.SecondFormatSource;
            System.String secondFormat = decoder.ShowFile(secondSource, ((System.Byte)(6)), '\0');
            System.String[] formats = new System.String[2] {
                    firstFormat, secondFormat};
            System.DateTime parsed = default;
            // result is set only when this call returns true; otherwise it keeps its default null.
            System.Boolean isParsed = PathInvoker.DisconnectReference(text, formats, provider, DateTimeStyles.AdjustToUniversal, out parsed);
            if (isParsed)
            {
                PageResolver.DisconnectReference(out result, parsed);
            }
            return result;
        }
        
        [Serializable()]
        internal sealed partial class DateFormats
        {
            
            /// <summary>
            /// These fields are public and static, so both cached delegates are shared by every
            /// TemplateInfo.
            /// </summary>
            public static System.Func<byte[]> FirstFormatSource;
            
            public static System.Func<byte[]> SecondFormatSource;
            
            /// <summary>
            /// This instance is created once by a static helper, and its two methods serve as the
            /// two format sources.
            /// </summary>
            public static readonly DateFormats Instance = ReferenceToken.DisconnectReference();
            
            public DateFormats()
            {
            }
        }
    }
}
