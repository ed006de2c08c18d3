/*
 * Runs an action on the application's UI dispatcher, or on the current thread's dispatcher when
 * there is no application. It runs at once when the caller already has dispatcher access;
 * otherwise BeginInvoke queues it and returns before it runs.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Utilities;

namespace WPF
{
        public class Execution
        {
        public static void OnUIThread(System.Action action)
        {
            Dispatcher dispatcher = null;
            if(System.Windows.Application.Current != null)
            {
                dispatcher = System.Windows.Application.Current.Dispatcher;
            }
            else
            {
                dispatcher = Dispatcher.CurrentDispatcher;
            }
            if(dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
