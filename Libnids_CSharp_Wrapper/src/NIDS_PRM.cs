using System;
namespace Libnids_CSharp_Wrapper
{
    /// <summary>
    /// The whatto field is a single char, and its own comment gives 0, 1 and 2 as the states a node
    /// can be in.
    /// </summary>
    public struct LURKER_NODE
    {
        public VoidFuncPtr item;
        public IntPtr data;
        public char whatto; // 0 = Normálisan lekér, 1 van adat, NULL az item, 2 = meghal
        public IntPtr next;
    };

    public delegate void VoidFuncPtr();

    /// <summary>
    /// Field order has to match the native parameter structure, since the whole struct is passed by
    /// value and by ref to the native code.
    /// </summary>
    public struct NIDS_PRM
    {
        public int n_tcp_streams;
        public int n_hosts;
        public IntPtr device;
        public int sk_buff_size;
        public int dev_addon;
        public SysLogPtr syslog;
        public int syslog_level;
        public int scan_num_hosts;
        public int scan_delay;
        public int scan_num_ports;
        public NoMemPtr no_mem;
        public IPFilterPtr ip_filter;
        public IntPtr pcap_filter;
        public int promisc;
        public int one_loop_less;
    };

    public delegate IntPtr SysLogPtr();

    public delegate IntPtr NoMemPtr(IntPtr char_ptr);

    public delegate IntPtr IPFilterPtr();

    public delegate void IntFuncPtr(int q);

    public struct TCP_Data
    {
        public int sessionID;
        public String srcIP;
        public int srcPort;
        public String destIP;
        public int destPort;

        /// <summary>
        /// The hash index serves as the session ID, and both addresses go through int_ntoa to
        /// become text.
        /// </summary>
        public TCP_Data(ref TCP_STREAM stream)
        {
            this.sessionID = stream.hash_index;
            this.srcIP = Libnids.int_ntoa(stream.addr.saddr);
            // The ports are ushort, so the conversion always fits in an int.
            this.srcPort = stream.addr.source;
            this.destIP = Libnids.int_ntoa(stream.addr.daddr);
            this.destPort = stream.addr.dest;

        }
    }
}
