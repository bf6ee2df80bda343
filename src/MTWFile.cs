/*
 * Holds a file name given at construction; the static dictionary keyed by long is one instance
 * shared by every MTWFile.
 */
using System.Collections.Generic;

namespace common.lanvitia.net
{
    public class MTWFile
    {

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public MTWFile(string fileName)
        {
            _fileName = fileName;
        }

        private static Dictionary<long, long> lockDic = new Dictionary<long, long>();
    }
}
