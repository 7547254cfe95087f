/*
 * Exception with the usual message and inner-exception constructors, plus a private constructor
 * that rebuilds it from serialized data; it adds nothing beyond the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace VELVATIX.APP;

[Serializable]
internal sealed class NewLicenseEmptyKeyException : Exception
{
	public NewLicenseEmptyKeyException()
	{
	}

	public NewLicenseEmptyKeyException(string message)
		: base(message)
	{
	}

	public NewLicenseEmptyKeyException(string message, Exception inner)
		: base(message, inner)
	{
	}

	private NewLicenseEmptyKeyException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
