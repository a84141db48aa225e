using System;
namespace Libnids_CSharp_Wrapper
{
    // Identifies a TCP/IP connection
    [Serializable]
    public struct TUPLE4
    {
        public ushort source;
        public ushort dest;
        public uint saddr;
        public uint daddr;
    };

    // A side of a connection
    [Serializable]
    public struct HALF_STREAM {
        /// <summary>
        /// These are char fields, which hold two bytes in managed code, so their size depends on
        /// how the struct is marshalled.
        /// </summary>
        public char    state;
        public char    collect;
        public char    collect_urg;

        /// <summary>
        /// Points to native memory. Offset and count describe how much of it is filled, and bufsize
        /// is its capacity.
        /// </summary>
        public IntPtr data;
        public int offset;
        public int count;
        public int count_new;
        public int bufsize;
        public int rmem_alloc;

        public int urg_count;
        public uint acked;
        public uint seq;
        public uint ack_seq;
        public uint first_data_seq;
        public char urgdata;
        public char count_new_urg;
        public char urg_seen;
        public uint urg_ptr;
        public ushort window;

        public IntPtr list;
        public IntPtr listtail;
    } ;

    /// <summary>
    /// This is received by ref from the native callback. Adding, removing or reordering fields
    /// changes where later fields such as hash_index are read from.
    /// </summary>
    [Serializable]
    public struct TCP_STREAM
    {
        public TUPLE4 addr;
        public char nids_state;
        public IntPtr listeners;

        public HALF_STREAM client;
        public HALF_STREAM server;

        /// <summary>
        /// These are native list links and are passed on without being followed in managed code.
        /// </summary>
        public IntPtr next_node;
        public IntPtr prev_node;
        public int hash_index;
        public IntPtr next_time;
        public IntPtr prev_time;

        public int read;
        public IntPtr next_free;
    };


    /*
 * This struct contains state identifiers for the nids_callback.
 * User can check identifier and debug the call-back function
 */
    public enum nids_state
    {
        /// <summary>
        /// Numbering starts at 1, and each later value is one more, so NIDS_DATA is 2 and
        /// NIDS_TIMED_OUT is 5.
        /// </summary>
        NIDS_JUST_EST = 1,        // connection just estabilished
        NIDS_DATA,                // data arrived (it is already ip-defragmented and tcp-reassembled)
        NIDS_CLOSE,               // connection closed correctly (we saw the FIN)
        NIDS_RESET,               // connection was reset      (we saw RST)
        NIDS_TIMED_OUT,           // connection timed out
    };


    public delegate void TCPPacketHandler(ref TCP_STREAM stream, IntPtr Params);


    /// <summary>
    /// This describes one queued segment. Len excludes headers, and urg_ptr is at most len.
    /// </summary>
    public struct SKBUFF
    {
        public IntPtr next;         // Kiemelt elemek
        public IntPtr prev;         // Kiemelt elemek

        public IntPtr data;           // A csomagok adatai
        public uint len;             // A csomagok TCP/IP header nélküli hossza
        public uint truesize;

        public uint urg_ptr;        // If URG, mennyi a data küldhető ( <= len)
        public char   fin;            // Ha FIN bit van, egyes = 1
        public char   urg;            // Ha URG bit van, egyes = 1
        public uint seq;             // TCP seq number
        public uint ack;             // TCP ack number
    };



}
