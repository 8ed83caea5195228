namespace SyneLin.Controls.PropertyGrid
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Makes the Edit and Add buttons beside a list row from a command; the button hands its own
    /// action to the command as the parameter.
    /// </summary>
    public static class ComboButtonExtensions
    {
        public static PGComboButtons.ComboButton ToEditButton(this ICommand command, Action action)
        {
            return new PGComboButtons.ComboButton("Edit", command, action);
        }

        public static PGComboButtons.ComboButton ToAddButton(this ICommand command, Action action)
        {
            return new PGComboButtons.ComboButton("Add", command, action);
        }
    }
}
