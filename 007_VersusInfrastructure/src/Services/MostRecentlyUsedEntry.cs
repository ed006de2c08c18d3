/*
 * A file path paired with its last-use time. Two entries are equal when their FileName strings
 * match exactly, regardless of LastUsed, and GetHashCode uses the same key so entries behave
 * consistently in hashed collections.
 */
using System;
using System.IO;

namespace Versus.Infrastructure.Services
{
    public class MostRecentlyUsedEntry
    {
        public string FileName { get; private set; }

        public DateTime LastUsed { get; set; }

        /// <summary>
        /// Strips directory and extension, so a path such as docs/plan.xml displays as plan.
        /// </summary>
        public string DisplayFileName
        {
            get { return  Path.GetFileNameWithoutExtension(this.FileName); }
        }

        public MostRecentlyUsedEntry(string fileName, DateTime lastUsed)
        {
            this.FileName = fileName;
            this.LastUsed = lastUsed;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            MostRecentlyUsedEntry otherMRUEntry = obj as MostRecentlyUsedEntry;

            if (otherMRUEntry == null)
                return false;

            return (this.FileName == otherMRUEntry.FileName);
        }

        public override int GetHashCode()
        {
 	        return this.FileName.GetHashCode();
        }

    }
}
