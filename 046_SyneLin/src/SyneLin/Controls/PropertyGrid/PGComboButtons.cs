namespace SyneLin.Controls.PropertyGrid
{
    using System.Collections;
    using System.Windows.Input;

    /// <summary>
    /// A list row with buttons beside the list (to edit the picked item or add a new one).
    /// </summary>
    public class PGComboButtons : PGCombo
    {
        public PGComboButtons(string propertyName, object parent, IEnumerable items, ComboButton[] buttons = null)
            : base(propertyName, parent, items)
        {
            this.Buttons = buttons ?? new ComboButton[0];
        }

        /// <summary>
        /// The buttons beside the list; none when the row was made without them.
        /// </summary>
        public ComboButton[] Buttons { get; }

        /// <summary>
        /// A button beside the list: its caption and the command that it runs with its parameter.
        /// </summary>
        public class ComboButton
        {
            public ComboButton(string caption, ICommand command, object commandParameter = null)
            {
                this.Caption = caption;
                this.Command = command;
                this.CommandParameter = commandParameter;
            }

            public string Caption { get; }

            public ICommand Command { get; }

            public object CommandParameter { get; }
        }
    }
}
