/*
 * Holds one chart data point as three strings: a name, a value and a group label. Values are
 * stored exactly as given, so a numeric value stays text.
 */
namespace common.lanvitia.net
{
    public class ChartsDataWithGroup
    {
        private string nameValue;
        private string valueValue;
        private string groupValue;

        public string name
        {
            get { return nameValue; }
            set { nameValue = value; }
        }

        public string value
        {
            get { return valueValue; }
            set { valueValue = value; }
        }

        public string group
        {
            get { return groupValue; }
            set { groupValue = value; }
        }

        public ChartsDataWithGroup()
        {
        }

        /// <summary>
        /// Sets all three properties through their setters; the parameterless constructor leaves
        /// them null.
        /// </summary>
        public ChartsDataWithGroup(string name, string value, string group)
        {
            this.name = name;
            this.value = value;
            this.group = group;
        }
    }
}
