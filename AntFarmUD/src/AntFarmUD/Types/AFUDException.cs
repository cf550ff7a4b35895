/*
 * Defines the library's exception, which carries a code telling what kind of failure occurred.
 */
namespace AntFarmUD.Types
{
    using System;

    public enum AFUDExceptionCode
    {
        None,
        Failed,
        Transform
    }

    /// <summary>
    /// The library's failures; a wrapped exception keeps its message.
    /// </summary>
    [Serializable()]
    public class AFUDException : Exception
    {
        public AFUDExceptionCode Code { get; private set; }

        public AFUDException(AFUDExceptionCode code, string message) : base(message)
        {
            Code = code;
        }

        /// <summary>
        /// Wrapping always records Failed, keeps the inner exception, and reuses its message.
        /// </summary>
        public AFUDException(Exception ex) : base(ex.Message, ex)
        {
            Code = AFUDExceptionCode.Failed;
        }
    }
}
