namespace SyneLin.Controls
{
    /// <summary>
    /// The buttons of a message dialog.
    /// </summary>
    public enum MessageButtons
    {
        /// <summary>OK.</summary>
        OK,

        /// <summary>Cancel.</summary>
        Cancel,

        /// <summary>OK and Cancel.</summary>
        OK_Cancel,

        /// <summary>Yes and No.</summary>
        Yes_No,

        /// <summary>Yes, No and Cancel.</summary>
        Yes_No_Cancel,

        /// <summary>No button: the dialog is closed by the program.</summary>
        Nothing,
    }
}
