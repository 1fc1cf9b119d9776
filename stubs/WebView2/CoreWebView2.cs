// 替身（stand-in）：不是真正的 WebView2 内核。
// 它不运行页面：ExecuteScriptAsync 把每段脚本记入 ExecutedScripts 并写到标准输出；
// PostWebMessage 代替页面的 window.chrome.webview.postMessage 引发 WebMessageReceived。
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
	public class CoreWebView2Environment
	{
		public static async Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder, string userDataFolder)
		{
			await Task.Yield();
			return new CoreWebView2Environment();
		}
	}

	public class CoreWebView2Settings
	{
		public bool AreDefaultContextMenusEnabled { get; set; } = true;

		public bool AreDevToolsEnabled { get; set; } = true;

		public bool IsZoomControlEnabled { get; set; } = true;

		public bool IsStatusBarEnabled { get; set; } = true;
	}

	public class CoreWebView2
	{
		private readonly Action _navigationCompleted;

		internal CoreWebView2(Action navigationCompleted)
		{
			_navigationCompleted = navigationCompleted;
		}

		public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();

		public string Source { get; private set; } = "about:blank";

		/// <summary>
		/// 替身自有成员：ExecuteScriptAsync 收到的全部脚本
		/// </summary>
		public List<string> ExecutedScripts { get; } = new List<string>();

		public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

		public async Task<string> CallDevToolsProtocolMethodAsync(string methodName, string parametersAsJson)
		{
			await Task.Yield();
			// This always returns an empty JSON object, whatever the method, while the real
			// WebView2 returns the DevTools method's result.
			return "{}";
		}

		public void Navigate(string uri)
		{
			Source = uri;
			// Here the completion callback runs synchronously inside Navigate, while the real
			// WebView2 loads the page asynchronously and raises NavigationCompleted later.
			_navigationCompleted();
		}

		public void Reload()
		{
			Navigate(Source);
		}

		public async Task<string> ExecuteScriptAsync(string javaScript)
		{
			ExecutedScripts.Add(javaScript);
			Console.WriteLine(javaScript);
			await Task.Yield();
			return "null";
		}

		/// <summary>
		/// 替身自有成员：如同页面调用 window.chrome.webview.postMessage(message)
		/// </summary>
		public void PostWebMessage(string message)
		{
			WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs(message));
		}
	}

	public class CoreWebView2InitializationCompletedEventArgs : EventArgs
	{
	}

	public class CoreWebView2NavigationCompletedEventArgs : EventArgs
	{
	}

	public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
	{
		private readonly string _message;

		internal CoreWebView2WebMessageReceivedEventArgs(string message)
		{
			_message = message;
		}

		public string TryGetWebMessageAsString()
		{
			return _message;
		}
	}
}
