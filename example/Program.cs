using System;
using System.Runtime.InteropServices;
using System.Text;
using Libnids_CSharp_Wrapper;
using mwatch_TCPClasses;

namespace Libnids_Example
{
    /// <summary>
    /// Captures the TCP streams seen on the device given as the first argument and prints one line
    /// for each event: a connection, a whole line of a request or a response, and the end.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            Libnids libnids = new Libnids();
            NIDS_PRM param = libnids.Parameters;
            param.device = Marshal.StringToHGlobalAnsi(args[0]);
            libnids.Parameters = param;
            if (libnids.Init() == 0)
            {
                Console.WriteLine("capture could not start on " + args[0]);
                return 1;
            }
            Console.WriteLine("capturing on " + args[0]);
            libnids.TCPPacketArrived += OnTCPPacket;
            libnids.Run();
            return 0;
        }

        private static void OnTCPPacket(ref TCP_STREAM stream, IntPtr Params)
        {
            switch ((nids_state)stream.nids_state)
            {
                case nids_state.NIDS_JUST_EST:
                    Console.WriteLine("connected " + Libnids.AdresToStr(stream.addr));
                    stream.client.collect++;
                    stream.server.collect++;
                    break;
                case nids_state.NIDS_DATA:
                    bool isRequest = stream.server.count_new > 0;
                    HALF_STREAM half = isRequest ? stream.server : stream.client;
                    byte[] bytes = Libnids.PtrToByteArray(half.data, half.count - half.offset);
                    if (bytes.Length == 0 || bytes[bytes.Length - 1] != '\n')
                    {
                        Libnids.N_discard(ref stream, 0);
                        break;
                    }
                    TCP_Data data = new TCP_Data(ref stream);
                    CapturedPacket packet = new CapturedPacket();
                    packet.PacketData = Encoding.ASCII.GetString(bytes);
                    packet.BinaryData = bytes;
                    packet.IsRequest = isRequest;
                    packet.tcpSessionParams = new TCPSessionParams(data.sessionID, data.srcIP, data.srcPort, data.destIP, data.destPort);
                    TCPSessionParams session = packet.tcpSessionParams;
                    Console.WriteLine((packet.IsRequest ? "request " : "response ") + session.srcIP + ":" + session.srcPort
                        + " " + session.destIP + ":" + session.destPort + " " + packet.PacketData.TrimEnd('\n'));
                    break;
                default:
                    Console.WriteLine("ended " + (nids_state)stream.nids_state + " " + Libnids.AdresToStr(stream.addr));
                    break;
            }
        }
    }
}
