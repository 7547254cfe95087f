using System;
using System.Runtime.Serialization;

namespace VELVATIX.APP
{
    [Serializable]
    internal sealed class NewLicenseEmptyKeyException : Exception
    {
        public NewLicenseEmptyKeyException() { }

        public NewLicenseEmptyKeyException(string d) : base(d) { }

        public NewLicenseEmptyKeyException(string d, Exception e) : base(d, e) { }

        /// <summary>
        /// Deserialization calls this constructor by reflection; private suffices because the class
        /// is sealed.
        /// </summary>
        private NewLicenseEmptyKeyException(SerializationInfo d, StreamingContext e) : base(d, e) { }
    }
}
