/*
 * Defines a sealed exception whose constructors all pass their arguments straight to Exception,
 * adding no fields or behavior of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Activation {
    sealed class OperationException : Exception {
        public OperationException () : base () {}
        public OperationException (string message) : base (message) {}
        public OperationException (string message, Exception inner) : base (message, inner) {}
        /// <summary>
        /// Private, so only deserialization reaches it; the base constructor restores the message
        /// and inner exception from the serialized data.
        /// </summary>
        OperationException (SerializationInfo info, StreamingContext context) :
            base (info, context) {}
    }
}
