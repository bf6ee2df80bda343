/*
 * Holds one chart point as a name and value pair, both strings, settable through the properties or
 * the two-argument constructor.
 */
namespace common.lanvitia.net
{
	/// <summary>
	/// 图表数据
	/// </summary>
	public class ChartsData
    {
        private string chartName;
        public string name
        {
            get { return chartName; }
            set { chartName = value; }
        }
        private string chartValue;
        public string value
        {
            get { return chartValue; }
            set { chartValue = value; }
        }

        /// <summary>
        /// Leaves both name and value null until they are set.
        /// </summary>
        public ChartsData()
        {
        }

        public ChartsData(string _name, string _value)
        {
            this.name = _name;
            this.value = _value;
        }
    }
}
