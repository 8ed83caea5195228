namespace SyneLin.Controls
{
    /// <summary>
    /// What a message dialog asks the user to enter beside his answer.
    /// </summary>
    public enum MessageInputType
    {
        /// <summary>Nothing: the message alone.</summary>
        None,

        /// <summary>Nothing: the message as a text block.</summary>
        TextBlock,

        /// <summary>A text.</summary>
        TextBox,

        /// <summary>An item of a list.</summary>
        ComboBox,
    }
}
