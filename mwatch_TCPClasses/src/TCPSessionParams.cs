/*
 * Identifies a TCP session by its ID plus source and destination IP and port, and compares two
 * such values field by field.
 */
using System;

namespace mwatch_TCPClasses
{
    /// <summary>
    /// стуктура с параметрами сессии
    /// </summary>
    [Serializable]
    public struct TCPSessionParams
    {
        public int sessionID;//TCPSession 
        public String srcIP;
        public int srcPort;
        public String destIP;
        public int destPort;

        public TCPSessionParams(int in_SessionID, String in_srcIP, int in_srcPort, String in_destIP, int in_dest_port)
        {
            sessionID = in_SessionID;
            srcIP = in_srcIP; srcPort = in_srcPort; destIP = in_destIP; destPort = in_dest_port;
        }
        public static bool operator==(TCPSessionParams one, TCPSessionParams two)
        {
            // Equal only when all five fields match. The IP strings compare by content, so
            // separate string instances with the same text match, and two null IPs also match.
            if (one.destIP == two.destIP && one.destPort == two.destPort && one.sessionID == two.sessionID
                && one.srcIP == two.srcIP && one.srcPort == two.srcPort) return true;
            else return false;
        }
        public static bool operator !=(TCPSessionParams one, TCPSessionParams two)
        {
            return !(one == two);
        }
    }
}
