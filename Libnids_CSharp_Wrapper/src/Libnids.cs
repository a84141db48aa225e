using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Libnids_CSharp_Wrapper
{
    public class Libnids
    {
        #region Function decls

        /// <summary>
        /// Init, GetParams, SetParams, AdresToStr and int_ntoa use the default calling convention.
        /// The others use Cdecl.
        /// </summary>
        [DllImport("LibnidsCPP.dll", EntryPoint = "N_init")]
        static extern Int32 N_init();   //for nids_init() 

        [DllImport("LibnidsCPP.dll", EntryPoint = "N_Run", CallingConvention = CallingConvention.Cdecl)]
        static extern void N_Run();     //for nids_run() 

        [DllImport("LibnidsCPP.dll", EntryPoint = "N_GetParams")]
        static extern void N_GetParams(ref NIDS_PRM out_params);

        [DllImport("LibnidsCPP.dll", EntryPoint = "N_SetParams")]
        static extern void N_SetParams(NIDS_PRM in_params);

        [DllImport("LibnidsCPP.dll", EntryPoint = "N_register_tcp", CallingConvention = CallingConvention.Cdecl)]
        static extern void N_register_tcp(TCPPacketHandler handler);

        [DllImport("LibnidsCPP.dll", EntryPoint = "N_discard", CallingConvention = CallingConvention.Cdecl)]
        public static extern void N_discard(ref TCP_STREAM stream, int num);

        /// <summary>
        /// A string return is marshalled from a native char pointer by the runtime.
        /// </summary>
        [DllImport("LibnidsCPP.dll", EntryPoint = "AdresToStr")]
        public static extern string AdresToStr(TUPLE4 addr);

        // hálózati bájt sorrendbéli uint formájú ip címnek megfelelő string alakú ip cím átalakításáért felelős
        [DllImport("LibnidsCPP.dll", EntryPoint = "int_ntoa")]
        public static extern string int_ntoa(uint x);
        #endregion

        #region EventHandling
        private TCPPacketHandler _RegisterTCP_EventHandler;
        /// <summary>
        /// The add and remove accessors are synchronized, so subscribing and unsubscribing from
        /// several threads do not lose handlers.
        /// </summary>
        public event TCPPacketHandler TCPPacketArrived
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _RegisterTCP_EventHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _RegisterTCP_EventHandler -= value;
            }
        }
        /// <summary>
        /// This is the single delegate passed to native code. Subscribers can change without
        /// registering again, and nothing is raised while there are none.
        /// </summary>
        private void _RegisterTCP_default_EventHandler(ref TCP_STREAM stream, IntPtr Params)
        {
            TCPPacketHandler subscribers = _RegisterTCP_EventHandler;
            if (subscribers != null)
                subscribers(ref stream,  Params);
        }
        #endregion EventHandling
        #region Public interface

        public NIDS_PRM Parameters
        {
            get
            {
                NIDS_PRM ret_val = new NIDS_PRM();
                N_GetParams(ref ret_val);
                return ret_val;
            }
            set
            {
                N_SetParams(value);
            }
        }

        /// <summary>
        /// The delegate is kept in a field so the garbage collector does not collect it while
        /// native code still holds the callback.
        /// </summary>
        private TCPPacketHandler handler;
        public Int32 Init()
        {
            return N_init();
        }
        
        /// <summary>
        /// Registration must come before N_Run, because N_Run only returns when capture ends.
        /// </summary>
        public void Run()
        {
            handler = new TCPPacketHandler(_RegisterTCP_default_EventHandler);
            N_register_tcp(handler);
            N_Run();
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Bytes are read until the first zero, doubling the buffer when full. The result excludes
        /// the zero, so an empty string gives a zero-length array.
        /// </summary>
        private static byte[] PtrToByteArray(IntPtr ptr)
        {
            // when we have no length
            byte[] bytes = new byte[1000];
            int i = 0;
            while (true)
            {
                bytes[i] = Marshal.ReadByte(ptr, i);
                if (bytes[i] == 0x00)
                    break;
                i++;
                if (i >= bytes.Length)
                    Array.Resize<byte>(ref bytes, bytes.Length * 2);
            }
            Array.Resize<byte>(ref bytes, i);

            return bytes;
        }

        /// <summary>
        /// Reads exactly count bytes. A count of zero gives an empty array.
        /// </summary>
        public static byte[] PtrToByteArray(IntPtr ptr, Int32 count)
        {

            // when we have the length of the array
            byte[] bytes = new byte[count];
            int i = 0;
            while (i < count)
            {
                bytes[i] = Marshal.ReadByte(ptr, i);
                i++;
            }

            return bytes;
        }
        #endregion

    }
}
