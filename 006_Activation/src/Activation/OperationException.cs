using System;
using System.Runtime.Serialization;

namespace Activation {
    sealed class OperationException : Exception {
        public OperationException () : base () {}
        public OperationException (string d) : base (d) {}
        public OperationException (string d, Exception e) : base (d, e) {}
        /// <summary>
        /// Deserialization reaches this private constructor through reflection; sealed types need
        /// no protected one.
        /// </summary>
        OperationException (SerializationInfo d, StreamingContext e) :
            base (d, e) {}
    }
}
