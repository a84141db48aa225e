using NUnit.Framework;
using System.Timers;
using Libnids_CSharp_Wrapper;
using System.Runtime.InteropServices;

namespace Libnids_CSharp_Wrapper
{
    /// <summary>
    /// Each test gets a fresh wrapper and a call to Init before it runs, so settings are read from
    /// an initialised native library.
    /// </summary>
    [TestFixture]
    public class Tests
    {
        private Libnids libnids;

        [SetUp]
        public void Begin()
        {
            libnids = new Libnids();
            libnids.Init();
        }
        [Test]
        public void Test_WriteRead_nids_param_struct()
        {
            var param = libnids.Parameters;
            // The string is copied to unmanaged memory and its address stored, so the value
            // survives the write and can be read back as text.
            param.device = Marshal.StringToHGlobalAnsi("ruyuiiuiyoi");
            libnids.Parameters = param;
            
            param = libnids.Parameters;
            var result = Marshal.PtrToStringAnsi(param.device);
            Assert.AreEqual("ruyuiiuiyoi", result);
        }
    }
}
