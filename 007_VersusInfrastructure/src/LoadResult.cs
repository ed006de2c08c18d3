/*
 * Carries the outcome of a load: a message and whether it succeeded.
 */
namespace Versus.Infrastructure
{
    public class LoadResult
    {
        public string Message { get; set; }
        public bool IsSuccessful { get; set; }

        public LoadResult(string message, bool isSuccessful)
        {
            this.Message = message;
            this.IsSuccessful = isSuccessful;
        }
        /// <summary>
        /// Chains to the two-argument constructor, so a bare result reports success with a fixed
        /// message.
        /// </summary>
        public LoadResult()
            :this("Loaded successful.",true)
        {

        }
    }
}
