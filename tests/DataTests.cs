/*
 * Three independent checks. SQLiteDBHelper is valid only while the data folder exists.
 * CallChangedEventArg keeps its flags and message through BinaryFormatter. The chart types
 * serialize to lowercase JSON keys in a fixed order.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using Xunit;

namespace common.lanvitia.net.Tests
{
    public class DataTests
    {
        [Fact]
        public void SQLiteIsValidOnlyWithDataFolder()
        {
            string data = Utils.MyMapPath("data");
            // Directory.Delete throws on a missing folder, so it runs only when the folder exists;
            // the recursive flag removes any database files inside it.
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
            Assert.False(new SQLiteDBHelper().IsValid);
            Directory.CreateDirectory(data);
            Assert.True(new SQLiteDBHelper().IsValid);
        }

        [Fact]
        public void CallChangedEventArgSurvivesBinarySerialization()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, new CallChangedEventArg(CallChangedState.Connected | CallChangedState.Success, "up"));
            // The stream must be rewound, or Deserialize would start reading at the end of the
            // data just written.
            stream.Position = 0;
            CallChangedEventArg copy = (CallChangedEventArg)formatter.Deserialize(stream);
            // The integer value of the combined state is compared, so both flags must survive the
            // round trip.
            Assert.Equal(5, (int)copy.State);
            Assert.Equal("up", copy.Message);
        }

        [Fact]
        public void ChartsDataSerializesToLowercaseKeys()
        {
            Assert.Equal("{\"name\":\"a\",\"value\":\"1\"}", JsonConvert.SerializeObject(new ChartsData("a", "1")));
            // The group key follows name and value, and all three keys are lowercase.
            Assert.Equal("{\"name\":\"a\",\"value\":\"1\",\"group\":\"g\"}", JsonConvert.SerializeObject(new ChartsDataWithGroup("a", "1", "g")));
        }
    }
}
