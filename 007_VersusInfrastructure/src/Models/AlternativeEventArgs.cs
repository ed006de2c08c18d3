/*
 * Wraps one value of any type as event data, set once at construction.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class AlternativeEventArgs<T> : EventArgs
    {
        public T Data { get; private set; }

        public AlternativeEventArgs(T data) {
            this.Data = data;
        }
    }
}
