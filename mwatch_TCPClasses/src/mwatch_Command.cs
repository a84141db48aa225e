/*
 * Defines the command kinds for monitoring components, and a serializable command that pairs a
 * kind with an untyped payload.
 */
using System;

namespace mwatch_TCPClasses
{
    /// <summary>
    /// образ команды компонентам мониторинга
    /// </summary>
    [Serializable]
    public enum mwatch_CommandType
    {
        //отключить session_id
        SESSION_STOP_MONITOR,
        //пауза, все session_id
        PAUSE,
        //остановить все и закрыться
        EXIT,
    }

     [Serializable]
    public class mwatch_Command
    {
        public mwatch_CommandType Type;
        /// <summary>
        /// The payload depends on Type; the exit and pause presets leave it null.
        /// </summary>
        public object Data;
        public mwatch_Command(mwatch_CommandType in_Type, object in_Data)
        {
            Type = in_Type;
            Data = in_Data;
        }

        /// <summary>
        /// Each read builds a new instance, so changing one copy's Data never affects another.
        /// </summary>
        public static mwatch_Command ExitCommand { get { return new mwatch_Command(mwatch_CommandType.EXIT, null); } }
        public static mwatch_Command PauseCommand { get { return new mwatch_Command(mwatch_CommandType.PAUSE, null); } }

    }
}
