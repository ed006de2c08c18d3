/*
 * Lets a type compare itself with another T by value.
 */
namespace Versus.Infrastructure.Models
{
    #region IValueEquatable<T>

    public interface IValueEquatable<T> 
    {
        bool EqualsByValue(T other);
    }
    #endregion
}
