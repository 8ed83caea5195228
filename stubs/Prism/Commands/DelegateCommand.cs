// Stand-in for Prism's DelegateCommand (Prism is not served here): runs its action and asks its
// CanExecute delegate (true when none is given).
using System;

namespace Prism.Commands
{
    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action executeMethod;
        private readonly Func<bool> canExecuteMethod;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute()
        {
            executeMethod();
        }

        public bool CanExecute()
        {
            return canExecuteMethod();
        }

        protected override void Execute(object parameter)
        {
            Execute();
        }

        protected override bool CanExecute(object parameter)
        {
            return CanExecute();
        }
    }
}
