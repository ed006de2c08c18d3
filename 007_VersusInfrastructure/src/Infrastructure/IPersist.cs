/*
 * Keeps a list of recent files; each call takes a maximum count.
 */
using System.Collections.Generic;

namespace Infrastructure
{
    public interface IPersist
    {
        List<RecentFile> RecentFiles(int max);

        void InsertFile(string filepath, int max);

        void RemoveFile(string filepath, int max);
    }
}
