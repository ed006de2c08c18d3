/*
 * Carries one value of any type as an event's Data.
 */
using System;

namespace VersusApp
{
    public class VersusEventArgs<T> : EventArgs
    {
        public T Data { get; private set; }
        public VersusEventArgs(T data)
        {
            Data = data;
        }
    }
}
