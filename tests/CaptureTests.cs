using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NUnit.Framework;

namespace Libnids_Example
{
    /// <summary>
    /// The example runs as a process of its own, since libnids keeps its state in globals. The tests
    /// run in the namespace nids-a of stubs/netns.sh, whose echo peer is on port 7.
    /// </summary>
    [TestFixture]
    public class CaptureTests
    {
        private const string Device = "nids-a0";
        private const string Peer = "198.51.100.2";

        private static Process StartExample(string device)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll") + " " + device);
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        private static string ReadLine(Process example)
        {
            Task<string> line = example.StandardOutput.ReadLineAsync();
            Assert.IsTrue(line.Wait(10000), "the example printed no line");
            return line.Result;
        }

        [Test]
        public void Test_Capture_connection_lines_and_end()
        {
            using Process example = StartExample(Device);
            try
            {
                Assert.AreEqual("capturing on " + Device, ReadLine(example));
                IPEndPoint local;
                using (TcpClient client = new TcpClient(Peer, 7))
                {
                    local = (IPEndPoint)client.Client.LocalEndPoint;
                    NetworkStream net = client.GetStream();
                    net.Write(Encoding.ASCII.GetBytes("hel"));
                    Thread.Sleep(300);
                    net.Write(Encoding.ASCII.GetBytes("lo\n"));
                    Assert.AreEqual("hello", new StreamReader(net).ReadLine());
                }
                IPAddress address = local.Address.MapToIPv4();
                string connection = address + "," + local.Port + "," + Peer + ",7";
                string session = address + ":" + local.Port + " " + Peer + ":7";

                Assert.AreEqual("connected " + connection, ReadLine(example));
                Assert.AreEqual("request " + session + " hello", ReadLine(example));
                Assert.AreEqual("response " + session + " hello", ReadLine(example));
                Assert.AreEqual("ended NIDS_CLOSE " + connection, ReadLine(example));
            }
            finally
            {
                example.Kill();
            }
        }

        [Test]
        public void Test_Capture_on_missing_device_exits_with_1()
        {
            using Process example = StartExample("nids-none");
            Assert.AreEqual("capture could not start on nids-none", ReadLine(example));
            Assert.IsTrue(example.WaitForExit(10000));
            Assert.AreEqual(1, example.ExitCode);
        }
    }
}
