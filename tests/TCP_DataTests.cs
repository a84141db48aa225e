using System;
using NUnit.Framework;

namespace Libnids_CSharp_Wrapper
{
    [TestFixture]
    public class TCP_DataTests
    {
        [Test]
        public void Test_TCP_Data_from_stream()
        {
            TCP_STREAM stream = new TCP_STREAM();
            stream.hash_index = 42;
            stream.addr.saddr = BitConverter.ToUInt32(new byte[] { 10, 0, 0, 1 }, 0);
            stream.addr.source = 1024;
            stream.addr.daddr = BitConverter.ToUInt32(new byte[] { 10, 0, 0, 2 }, 0);
            stream.addr.dest = 23;

            TCP_Data data = new TCP_Data(ref stream);

            Assert.AreEqual(42, data.sessionID);
            Assert.AreEqual("10.0.0.1", data.srcIP);
            Assert.AreEqual(1024, data.srcPort);
            Assert.AreEqual("10.0.0.2", data.destIP);
            Assert.AreEqual(23, data.destPort);
        }
    }
}
