using System;

namespace mwatch_TCPClasses
{
    /// <summary>
    /// Сниффится именно эти объекты
    /// </summary>
    public interface ISnifferObject
    {
        /// <summary>
        /// send command to ISnifferObject, 
        /// mwatch_Command.Data maybe sessionID or null
        /// </summary>
        /// <param name="command">команда для всех или для одного</param>
        Object SendCommand(mwatch_Command command);

        /// <summary>
        /// on or off this object
        /// </summary>
        Boolean Enabled { get; set; }

        /// <summary>
        /// check every packet to dieabling -1 == infinity
        /// </summary>
        Int32 TimeToLifeWithoutCheck { get; set; }

        /// <summary>
        /// return true for infinity and active
        /// return false if object is dead
        /// </summary>
        /// <returns></returns>
        Boolean Check();
    }
}
