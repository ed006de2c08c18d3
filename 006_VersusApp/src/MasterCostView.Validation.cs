/*
 * Carries a single flag telling whether validation errors exist; the constructor sets it and the
 * property exposes it.
 */
using System;
using Versus.Infrastructure;
using System.Windows.Controls;

namespace VersusApp
{
    public class HasValidationErrorChangedEvent : EventArgs
    {
        public bool HasValidationError { get; set; }

        public HasValidationErrorChangedEvent(bool hasValidationError)
        {
            HasValidationError = hasValidationError;
        }
    }
}
