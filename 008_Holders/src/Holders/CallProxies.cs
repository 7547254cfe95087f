using System.ServiceProcess;

namespace Holders
{
	// Each proxy below wraps the one call that its caller makes, worked out from the caller and the
	// proxy's shape. Where the caller does not show which call a proxy hides, the proxy says so: such
	// a proxy does nothing, and one that gives a text gives its own name as text, as the hidden
	// tables give their keys.

	// HostService: three flags of the service (the caller does not show which three; these leave
	// ServiceBase's CanStop as it is).

	internal static class FirstOptionFlag
	{
		public static void Invoke(ServiceBase service, bool value)
		{
			service.AutoLog = value;
		}
	}

	internal static class SecondOptionFlag
	{
		public static void Invoke(ServiceBase service, bool value)
		{
			service.CanPauseAndContinue = value;
		}
	}

	internal static class ThirdOptionFlag
	{
		public static void Invoke(ServiceBase service, bool value)
		{
			service.CanShutdown = value;
		}
	}

	/// <summary>Nothing shows which call this hides (HostService.OnStop's last call gets its object here).</summary>
	internal static class InstanceHolder130
	{
		public static object Invoke()
		{
			return null;
		}
	}

	/// <summary>Nothing shows which call this hides (HostService.OnStop's last call, with a number).</summary>
	internal static class InstanceHolder071
	{
		public static void Call(object instance, int value)
		{
		}
	}

	// Nothing shows which calls the next seven hide: the main window's first calls, with a text each.

	internal static class SessionVault
	{
		public static void Invoke(string value)
		{
		}
	}

	internal static class IndexBuilder
	{
		public static void Invoke(string value)
		{
		}
	}

	internal static class InstanceHolder1092
	{
		public static void Invoke(string value)
		{
		}
	}

	internal static class RouteTable
	{
		public static void Invoke(string value)
		{
		}
	}

	internal static class PathRegistry
	{
		public static void Invoke(string value)
		{
		}
	}

	internal static class AssetRegistry
	{
		public static void Invoke(string value)
		{
		}
	}

	internal static class InstanceHolder0922
	{
		public static void Invoke(string value)
		{
		}
	}

	/// <summary>Nothing shows which call this hides (a request of the browser's resource filter and a text).</summary>
	internal static class TransformStack
	{
		public static void Invoke(CefSharp.IRequest request, string value)
		{
		}
	}

	// Nothing shows which calls the next five hide: the folder names that the main window adds to its
	// program and cache folders, and a value it writes into a service's settings text.

	internal static class CacheFolderSource
	{
		public static string Invoke()
		{
			return "CacheFolderSource";
		}
	}

	internal static class CategoryFolderSource
	{
		public static string Invoke()
		{
			return "CategoryFolderSource";
		}
	}

	internal static class TokenBroker
	{
		public static string Invoke()
		{
			return "TokenBroker";
		}
	}

	internal static class HeaderParser
	{
		public static string Invoke()
		{
			return "HeaderParser";
		}
	}

	internal static class SelfHolder19
	{
		public static string Invoke()
		{
			return "SelfHolder19";
		}
	}
}
