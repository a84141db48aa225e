using NUnit.Framework;

namespace mwatch_TCPClasses
{
    [TestFixture]
    public class TCPSessionParamsTests
    {
        [Test]
        public void Test_Equal_only_when_all_fields_match()
        {
            TCPSessionParams one = new TCPSessionParams(7, "10.0.0.1", 1024, "10.0.0.2", 23);
            TCPSessionParams same = new TCPSessionParams(7, "10.0.0.1", 1024, "10.0.0.2", 23);
            TCPSessionParams other = new TCPSessionParams(7, "10.0.0.1", 1025, "10.0.0.2", 23);

            Assert.IsTrue(one == same);
            Assert.IsFalse(one != same);
            Assert.IsFalse(one == other);
            Assert.IsTrue(one != other);
        }
    }
}
