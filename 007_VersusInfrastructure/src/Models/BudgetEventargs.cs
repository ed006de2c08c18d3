/*
 * Carries one typed value as event data; only the constructor can set it.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class BudgetEventArgs<T> : EventArgs
    {
        public T Data { get; private set; }

        public BudgetEventArgs(T data) {
            this.Data = data;
        }
    }
}
