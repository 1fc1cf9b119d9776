// 替身（stand-in）：不是真正的 WebView2 浏览器控件。
// 这台机器没有 Edge WebView2 运行时，真实包在 Mono 下也无法运行；本控件只模拟 ChartControl 所用的行为：
// 异步调用在 UI 消息循环中稍后完成，导航只记录地址并引发 NavigationCompleted，不运行任何页面。
using Microsoft.Web.WebView2.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.WinForms
{
	public class CoreWebView2CreationProperties
	{
	}

	public class WebView2 : Control, ISupportInitialize
	{
		public bool AllowExternalDrop { get; set; }

		public CoreWebView2CreationProperties CreationProperties { get; set; }

		public Color DefaultBackgroundColor { get; set; }

		public double ZoomFactor { get; set; }

		public CoreWebView2 CoreWebView2 { get; private set; }

		public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

		public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// The environment argument is ignored here, unlike the real control, which creates its
		/// core in the environment it is given.
		/// </summary>
		public async Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
		{
			await Task.Yield();
			CoreWebView2 = new CoreWebView2(() => NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs()));
			CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs());
		}
	}
}
