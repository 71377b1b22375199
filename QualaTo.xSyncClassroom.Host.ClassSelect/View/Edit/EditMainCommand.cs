/*
 * Wraps an execute delegate and a can-execute delegate as an ICommand for binding view controls to
 * view-model actions. The one-argument constructor makes the command always executable.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit
{
    /// <summary>
    /// view(V)とviewModel(VM)の通信に用いるICommand
    /// </summary>
    public class EditMainCommand : ICommand
    {
        private Func<object, bool> canExecute;
        private Action<object> execute;

        /// <param name="execute">Commandの実行時の処理を示すAction</param>
        public EditMainCommand(Action<object> execute)
            : this(execute, _ => { return true; })
        {
        }
        /// <param name="execute">Commandの実行時の処理を示すAction</param>
        /// <param name="canExecute">Commandが実行されるかを判断するFunc</param>
        public EditMainCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #region ICommand メンバ
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// The event is raised only when this method is called. It is not tied to CommandManager,
        /// so bound controls re-query CanExecute only after the view model calls it.
        /// </summary>
        public void OnCanExecuteChanged() { if (CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty); }

        /// <summary>
        /// CanExecute and Execute are virtual, so a subclass can replace the delegate behaviour.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public virtual void Execute(object parameter)
        {
            execute(parameter);
        }
        #endregion
    }
}
