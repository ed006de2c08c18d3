using System;

namespace Versus.Infrastructure
{
    /// <summary>
    /// Dims the main window while a dialog is open; disposing it lifts the dimming.
    /// </summary>
    public interface ILightBox : IDisposable
    {
    }
}
