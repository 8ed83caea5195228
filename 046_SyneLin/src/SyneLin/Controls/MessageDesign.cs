namespace SyneLin.Controls
{
    /// <summary>
    /// The look of a message dialog: its icon and the colour of its border. Some looks go by a second
    /// name that other versions of the callers use.
    /// </summary>
    public enum MessageDesign
    {
        /// <summary>An information.</summary>
        Info,

        /// <summary>An information (<see cref="Info"/>).</summary>
        Information = Info,

        /// <summary>An error.</summary>
        Error,

        /// <summary>An error to confirm (<see cref="Error"/>).</summary>
        ConfirmError = Error,

        /// <summary>A warning.</summary>
        Warning,

        /// <summary>A warning (<see cref="Warning"/>).</summary>
        Caution = Warning,

        /// <summary>A warning (<see cref="Warning"/>).</summary>
        Exclamation = Warning,

        /// <summary>A deletion.</summary>
        Recycle,

        /// <summary>A help or a question.</summary>
        Help,

        /// <summary>A question (<see cref="Help"/>).</summary>
        Question = Help,

        /// <summary>A question answered yes, no or cancel (<see cref="Help"/>).</summary>
        YesNoCancel = Help,

        /// <summary>A confirmation.</summary>
        Confirm,

        /// <summary>A wait for work to end.</summary>
        Wait,

        /// <summary>No icon.</summary>
        NoImage,
    }
}
