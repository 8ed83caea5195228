// Stand-in for Prism's DelegateCommand<T> (Prism is not served here): runs its action with the
// command parameter and asks its CanExecute delegate (true when none is given).
using System;

namespace Prism.Commands
{
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, o => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter)
        {
            executeMethod(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return canExecuteMethod(parameter);
        }

        protected override void Execute(object parameter)
        {
            Execute(Convert(parameter));
        }

        protected override bool CanExecute(object parameter)
        {
            return CanExecute(Convert(parameter));
        }

        // A null parameter (no CommandParameter bound) becomes T's default value.
        private static T Convert(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
