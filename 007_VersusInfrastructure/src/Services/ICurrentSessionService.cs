/*
 * Holds the file name of the current session, readable and settable.
 */
namespace Versus.Infrastructure.Services
{
    public interface ICurrentSessionService
    {
        string CurrentFileName { get; set; }
    }
}
