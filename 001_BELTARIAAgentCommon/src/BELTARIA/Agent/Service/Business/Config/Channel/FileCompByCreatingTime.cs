/*
 * Orders FileInfo objects by creation time, earliest first, so a sort using this comparer lists
 * older files before newer ones; identical times compare as equal.
 */
using System.Collections.Generic;

namespace BELTARIA.Agent.Service.Business.Config.Channel
{
    public class FileCompByCreatingTime : System.Collections.Generic.IComparer<System.IO.FileInfo>
    {
        public int Compare(System.IO.FileInfo x, System.IO.FileInfo y)
        {
            if (x.CreationTime < y.CreationTime)
            {
                return -1;
            }
            else if (x.CreationTime == y.CreationTime)
            {
                return 0;
            }

            return 1;
        }
    }
}
