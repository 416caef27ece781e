/*
 * A serializable Exception subclass that adds no members; each constructor passes its arguments
 * straight to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Soft.Net
{
    [Serializable]
    public class RemoteException : Exception
    {
        public RemoteException()
            : base()
        {
        }

        public RemoteException(
            String message)
            : base(message)
        {
        }

        public RemoteException(
            String message,
            Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds an instance during deserialization, as a type marked Serializable needs.
        /// </summary>
        protected RemoteException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

    }
}
