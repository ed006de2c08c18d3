using System;

namespace Infrastructure
{
    /// <summary>
    /// An entry of the recent-file list.
    /// </summary>
    public class RecentFile
    {
        public string FilePath { get; set; }

        public DateTime LastUsed { get; set; }
    }
}
