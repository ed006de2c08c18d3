/*
 * Gives a model a Guid identity that can only be read.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public interface IGuidIdentifiable
    {
        Guid GuidID { get; }
    }
}
