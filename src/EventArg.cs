/*
 * Base for serializable event arguments, carrying service, sponsor, caller and TID strings that
 * start empty and can be set only inside the assembly.
 */
using System;

namespace common.lanvitia.net
{
    [Serializable]
    public class EventArg
    {
        private string name = string.Empty;
        public string ServiceName
        {
            get { return name; }
            internal set { name = value; }
        }

        private string spName = string.Empty;
        public string SponsorName
        {
            get { return spName; }
            internal set { spName = value; }
        }

        private string clidentity = string.Empty;
        public string CallerIdentity
        {
            get { return clidentity; }
            internal set { clidentity = value; }
        }

        private string tid = string.Empty;
        public string TID
        {
            get { return tid; }
            internal set { tid = value; }
        }

        private string no = string.Empty;
        /// <summary>
        /// Has no setter, so it stays empty unless set inside this class.
        /// </summary>
        public string SerialNo
        {
            get { return no; }
        }
    }
}
