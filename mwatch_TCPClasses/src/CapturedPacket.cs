/*
 * Holds one captured packet as text and bytes, with its session parameters and request flag.
 */
namespace mwatch_TCPClasses
{
    /// <summary>
    /// уже типизированный пакет
    /// </summary>
    public struct CapturedPacket
    {
        public string PacketData;
        public byte[] BinaryData;
        public TCPSessionParams tcpSessionParams;        
        public bool IsRequest;        
    }
}
