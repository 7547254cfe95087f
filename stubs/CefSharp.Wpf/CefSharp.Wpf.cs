// Stand-in for the CefSharp.Wpf browser control (Chromium), which no package serves for this
// build. It is not a browser: ChromiumWebBrowser is a plain WPF control that keeps its Address and
// handlers and renders nothing; Cef.Initialize starts nothing. Only the members that part
// 008's main window and its handler classes use are here.
using System;
using System.Windows.Controls;

namespace CefSharp
{
	public enum LogSeverity { Verbose }

	public enum CefReturnValue { Continue }

	public enum CefMenuCommand { }

	[Flags]
	public enum CefEventFlags { }

	public interface IWebBrowser { }

	public interface IBrowser { }

	public interface IFrame { }

	public interface IContextMenuParams { }

	public interface IMenuModel
	{
		bool Clear();
	}

	public interface IRunContextMenuCallback { }

	public interface IBeforeDownloadCallback
	{
		void Continue(string downloadPath, bool showDialog);
	}

	public interface IDownloadItemCallback { }

	public interface IRequestCallback { }

	public interface IRequest : IDisposable
	{
		string Url { get; }
	}

	public interface IContextMenuHandler
	{
		void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

		bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

		void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);

		bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
	}

	public interface IRequestHandler { }

	public sealed class DownloadItem
	{
		public string SuggestedFileName { get; set; }
	}

	public sealed class ConsoleMessageEventArgs : EventArgs
	{
		public string Message { get; }
	}

	public static class Cef
	{
		public static bool Initialize(Wpf.CefSettings settings)
		{
			return true;
		}
	}
}

namespace CefSharp.Handler
{
	public class DownloadHandler { }

	public class LifeSpanHandler { }

	public class RequestHandler : IRequestHandler
	{
		protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
		{
			return false;
		}
	}

	public class ResourceRequestHandler
	{
		protected virtual CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
		{
			return CefReturnValue.Continue;
		}
	}
}

namespace CefSharp.Wpf
{
	public sealed class CefSettings
	{
		public LogSeverity LogSeverity { get; set; }
	}

	public class ChromiumWebBrowser : Control, IWebBrowser
	{
		public string Address { get; set; }

		public IContextMenuHandler MenuHandler { get; set; }

		public IRequestHandler RequestHandler { get; set; }

		public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
	}
}
