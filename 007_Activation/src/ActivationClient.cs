/*
 * Holds an activation's post URL, activation key and secret key, and wraps a non-null session in
 * an ActivationHandler returned as an IRequestExecutor. The disposed flag comes from FeatureFlags
 * lookups, both at construction and on Dispose.
 */
using System;
using System.Diagnostics;

namespace Activation;

public sealed class ActivationSession
	: IDisposable
{
	/// <summary>
	/// Hidden from debugger variable views, like the two key fields below.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string postUrl;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string activationKey;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string secretKey;

	private bool disposed;

	public ActivationSession()
	{
		disposed = FeatureFlags.GetValue(464) != 0;
	}

	public string PostURL
	{
		get
		{
			return postUrl;
		}
		set
		{
			postUrl = value;
		}
	}

	public string ActivationKey
	{
		get
		{
			return activationKey;
		}
		set
		{
			activationKey = value;
		}
	}

	public string SecretKey
	{
		get
		{
			return secretKey;
		}
		set
		{
			secretKey = value;
		}
	}

	public void Dispose()
	{
		Dispose(FeatureFlags.GetValue(456) != 0);
		GC.SuppressFinalize(this);
	}

	protected void Dispose(bool disposing)
	{
		// Once disposed is true, later calls change nothing; disposing is not read.
		if (!disposed)
		{
			disposed = FeatureFlags.GetValue(460) != 0;
		}
	}
}

public static class ActivationExtensions
{
	public static IRequestExecutor CreateActivation(ActivationSession session)
	{
		if (session == null) throw new ArgumentNullException(MessageLookup.GetString(3104));
		return new ActivationHandler(session);
	}
}
