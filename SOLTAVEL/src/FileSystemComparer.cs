/*
 * Orders FileSystemInfo objects by creation time, newest first, through the non-generic IComparer
 * interface that Array.Sort and ArrayList.Sort accept.
 */
using System;
using System.IO;
using System.Collections;
namespace SOLTAVEL
{
    public class FileSystemComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            // A null on either side returns -1 at once, before any cast.
            if (x == null || y == null)
                return -1;
            else
            {
                DateTime dx = ((FileSystemInfo)x).CreationTime;
                DateTime dy = ((FileSystemInfo)y).CreationTime;
                if (dx == dy)
                    return 0;
                else if (dx > dy)
                    return -1;
                else if (dx < dy)
                    return 1;
                return -1;
            }
        }
    }
}
