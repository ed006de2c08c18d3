/*
 * Generic event arguments carrying one payload value, set only by the constructor and read-only
 * outside the class.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class CostBreakdownStructureEventArgs<T> : EventArgs
    {
        public T Data { get; private set; }

        public CostBreakdownStructureEventArgs(T data)
        {
            this.Data = data;
        }
    }
}
