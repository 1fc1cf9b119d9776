/*
 * Hosts a web chart page inside a WinForms control and drives it from C#. The constructor creates
 * the browser control and then starts asynchronous setup, which picks a cache folder, loads the
 * local ECHARTS/index.html page and raises WebViewLoaded. SetParam turns a BaseParam into a
 * ChartParam (chart options plus page style) and picks the name of a JavaScript function to call.
 * RefreshData then calls that function with the options and the data, so SetParam must run before
 * RefreshData does anything. A PNG data URL posted back by the page opens a save dialog, and
 * SaveAsImageEvent reports the result.
 */
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Teltario.Chart.WinForm
{
	public partial class ChartControl : UserControl
	{
		public event EventHandler WebViewLoaded
		{
			add { _webViewLoaded += value; }
			remove { _webViewLoaded -= value; }
		}
		/// <summary>
		/// Backing delegate for WebViewLoaded; it is raised once browser setup in InitWebView2 has
		/// finished.
		/// </summary>
		private EventHandler _webViewLoaded;
		public event EventHandler SaveAsImageEvent
		{
			add { _saveAsImageEvent += value; }
			remove { _saveAsImageEvent -= value; }
		}
		/// <summary>
		/// Raised after a save attempt; the args are AddingNewEventArgs holding the chosen path on
		/// success, or ErrorEventArgs on an exception.
		/// </summary>
		private EventHandler _saveAsImageEvent;

		private ChartParam _chartParam;

		/// <summary>
		/// Name of the page's JavaScript entry point (for example "showLine"), chosen by SetParam;
		/// blank means RefreshData skips the call.
		/// </summary>
		private string _methodName;

		public ChartControl(IContainer container)
		{
			container.Add(this);
			// InitializeComponent must run first because it creates the webView2 field that
			// InitWebView2 uses.
			InitializeComponent();
			// This is async void, so the constructor returns before the browser is ready; until
			// then, ClearChart and RefreshData do nothing because CoreWebView2 is still null.
			InitWebView2();
		}

		private async void InitWebView2()
		{
			this.webView2.PreviewKeyDown += WebView_OnPreviewKeyDown;
			webView2.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
			webView2.NavigationCompleted += WebView_NavigationCompleted;
			// 指定本地缓存文件夹
			var cacheFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebView2Cache");
			// Passing this folder as user data keeps the browser profile and cache next to the
			// application.
			var env = await CoreWebView2Environment.CreateAsync(null, cacheFolder);
			await this.webView2.EnsureCoreWebView2Async(env);
			// This subscribes only after the core is ready, so messages from the page start
			// reaching the control at this point.
			webView2.CoreWebView2.WebMessageReceived += CoreWebView2_WebMessageReceived;

			_webViewLoaded?.Invoke(this, EventArgs.Empty);
		}

		private void CoreWebView2_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
		{
			var message = e.TryGetWebMessageAsString(); 
			// Only messages that are PNG data URLs are handled; every other message is ignored.
			if (message.StartsWith("data:image/png;base64,"))
			{
				ProcessImageData(message);
			} 
		}

		private void ProcessImageData(string base64Data)
		{
			try
			{
				// The text after the first comma is the base64 payload; for
				// "data:image/png;base64,iVBOR..." that is "iVBOR...".
				byte[] imageBytes = Convert.FromBase64String(base64Data.Split(',')[1]);
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Filter = "PNG File(*.png)|*.png";
				// If the user cancels, nothing is written and no event is raised.
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					File.WriteAllBytes(saveFileDialog.FileName, imageBytes);
					_saveAsImageEvent?.Invoke(this, new AddingNewEventArgs(saveFileDialog.FileName));
				}
			}
			catch (Exception ex)
			{
				// Errors from decoding, the dialog or the file write are reported through the
				// event, not thrown.
				_saveAsImageEvent?.Invoke(this, new ErrorEventArgs(ex));
			}
		}

		private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
		{
			
		}

		private void WebView_OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e) 
		{
			if (e.KeyCode == Keys.F5)
			{
				// F5 reloads the page, which clears the chart until RefreshData is called again.
				this.webView2?.CoreWebView2.Reload();
			}
		}

		private void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
		{
			if (this.webView2.CoreWebView2 != null)
			{
				////禁用默认右键菜单
				this.webView2.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
				////启用开发者工具（F12 或右键菜单）
				this.webView2.CoreWebView2.Settings.AreDevToolsEnabled = true;
				////禁用放大/缩小快捷键（可选）
				this.webView2.CoreWebView2.Settings.IsZoomControlEnabled = false;
				////禁用状态栏（可选）
				this.webView2.CoreWebView2.Settings.IsStatusBarEnabled = false;
				////清除 WebView2 的缓存（通过 DevTools 协议）
				this.webView2.CoreWebView2.CallDevToolsProtocolMethodAsync("Network.clearBrowserCache", "{}");
				// The page is loaded from a file path under the application folder, so the ECHARTS
				// folder must be shipped with the executable.
				var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ECHARTS", "index.html");
				this.webView2.CoreWebView2.Navigate(path);
			}
		}

		/// <summary>
		/// 设置图表表头列 Legend 是否可见
		/// </summary>
		/// <remarks>
		///	设置图表工具条 ToolTip 是否可见
		///	设置图表标题 Visible 是否可见
		///	设置图表工具栏图片保存名
		///	设置调整 3D 表面波 坐标轴 XAxis
		///	设置调整 3D 表面波 坐标轴 YAxis
		///	设置调整 3D 表面波 坐标轴 ZAxis
		///	显示图表工具栏 Visible 是否可见
		/// </remarks>
		/// <param name="param">设置图表参数基础类</param>
		public void SetParam(BaseParam param)
		{
			// This resets the state from any earlier call so that a stale function name is not
			// reused.
			this._methodName = "";
			_chartParam = new ChartParam();
			var saveAsImage = new JObject();
			saveAsImage.Add(new JProperty("type", "png"));
			saveAsImage.Add(new JProperty("show", false));
			saveAsImage.Add(new JProperty("title", param.SaveAsImage));
			// Colors become #RRGGBB hex; a ForeColor of R=255, G=128, B=0 gives "#FF8000".
			saveAsImage.Add(new JProperty("iconStyle", new JObject { 	
				new JProperty("borderColor", "#"+ param.ForeColor.R.ToString("X2") + param.ForeColor.G.ToString("X2") + param.ForeColor.B.ToString("X2"))
			}));
			saveAsImage.Add(new JProperty("emphasis", new JObject { 
				new JProperty("iconStyle", new JObject
				{
					new JProperty("borderColor", "#"+ param.ForeColor.R.ToString("X2") + param.ForeColor.G.ToString("X2") + param.ForeColor.B.ToString("X2")),
					new JProperty("textFill", "#"+ param.ForeColor.R.ToString("X2") + param.ForeColor.G.ToString("X2") + param.ForeColor.B.ToString("X2"))
				}),
			}));
			var feature = new JObject {
				new JProperty("saveAsImage", saveAsImage)
			};
			_chartParam.ChartOption = new JObject();
			_chartParam.ChartOption.Add(new JProperty("legend", new JObject { 
				new JProperty("show", param.Legend)
			}));
			_chartParam.ChartOption.Add(new JProperty("tooltip", new JObject { 
				new JProperty("show", param.ToolTip)
			}));
			_chartParam.ChartOption.Add(new JProperty("title", new JObject {
				new JProperty("show", param.ShowTitle),
				new JProperty("text", param.Title)
			}));
			// The toolbox appears only when a save-image title is given; a null or blank
			// SaveAsImage hides it.
			_chartParam.ChartOption.Add(new JProperty("toolbox", new JObject {
				new JProperty("show", !string.IsNullOrWhiteSpace(param.SaveAsImage)),
				new JProperty("feature", feature)
			}));
			_chartParam.ChartOption.Add(new JProperty("temperatureUnit", param.TemperatureUnit));
			_chartParam.HtmlStyle = new JObject();
			_chartParam.HtmlStyle.Add(new JProperty("body", new JObject {
				new JProperty("background-color", "#"+ param.BackgroundColor.R.ToString("X2") + param.BackgroundColor.G.ToString("X2") + param.BackgroundColor.B.ToString("X2"))
			}));
			if (_chartParam != null)
			{
				// Each case casts param to the subclass that matches ChartType, so ChartType must
				// agree with the object actually passed.
				switch (param.ChartType)
				{
					case EChartType.Line:
						var lineParam = param as LineChartParam;
						_chartParam.ChartOption.Add("xAxis", JToken.FromObject(lineParam.XAxis));
						_chartParam.ChartOption.Add("yAxis", JToken.FromObject(lineParam.YAxis));
						_chartParam.ChartOption.Add("smooth", lineParam.Smooth);
						_chartParam.ChartOption.Add("stackGroup", lineParam.StackGroup);
						_chartParam.ChartOption.Add("yAxisFormat", lineParam.YAxisFormat);
						_methodName = "showLine";
						break;

					case EChartType.Bar:
						var barParam = param as BarChartParam;
						_chartParam.ChartOption.Add("xAxis", JToken.FromObject(barParam.XAxis));
						_chartParam.ChartOption.Add("yAxis", JToken.FromObject(barParam.YAxis));
						_methodName = "showBar";
						break;

					case EChartType.Pie:
						// Pie charts get no axes; only the animation flag is added.
						_chartParam.ChartOption.Add("animation", (param as PieChartParam).Animation);
						_methodName = "showPie";
						break;

					case EChartType.Surfacewave:
						var surfacewaveParam = param as SurfacewaveParam;
						_chartParam.ChartOption.Add("xAxis3D", JToken.FromObject(surfacewaveParam.XAxis));
						_chartParam.ChartOption.Add("yAxis3D", JToken.FromObject(surfacewaveParam.YAxis));
						_chartParam.ChartOption.Add("zAxis3D", JToken.FromObject(surfacewaveParam.ZAxis));
						_methodName = "showSurfacewave";
						break;

					case EChartType.Scatter:
						var scatterParam = param as ScatterChartParam;
						_chartParam.ChartOption.Add("xAxis", JToken.FromObject(scatterParam.XAxis));
						_chartParam.ChartOption.Add("yAxis", JToken.FromObject(scatterParam.YAxis));
						_methodName = "showScatter";
						break;

					case EChartType.Line3D:
						var partialDischargeParam = param as PartialDischargeParam;
						_chartParam.ChartOption.Add("xAxis3D", JToken.FromObject(partialDischargeParam.XAxis));
						_chartParam.ChartOption.Add("yAxis3D", JToken.FromObject(partialDischargeParam.YAxis));
						_chartParam.ChartOption.Add("zAxis3D", JToken.FromObject(partialDischargeParam.ZAxis));
						_methodName = "showLine3D";
						break;

					case EChartType.Scatter3D:
						var scatter3DParam = param as Scatter3DChartParam;
						_chartParam.ChartOption.Add("xAxis3D", JToken.FromObject(scatter3DParam.XAxis));
						_chartParam.ChartOption.Add("yAxis3D", JToken.FromObject(scatter3DParam.YAxis));
						_chartParam.ChartOption.Add("zAxis3D", JToken.FromObject(scatter3DParam.ZAxis));
						_methodName = "showScatter3D";
						break;

					default:
						// Any unlisted chart type falls back to the line function, using only the
						// shared options.
						_methodName = "showLine";
						break;
				}
			}
		}

		/// <summary>
		/// 清除
		/// </summary>
		public void ClearChart()
		{
			if (this.webView2 != null && this.webView2.CoreWebView2 != null)
			{
				webView2.CoreWebView2.ExecuteScriptAsync("clearChart()");
			}
		}

		/// <summary>
		/// 刷新图表数据
		/// </summary>
		/// <param name="data"></param>
		public void RefreshData(Data data)
		{
			if (_chartParam == null)
			{
				return;
			}
			if (this.webView2 != null && this.webView2.CoreWebView2 != null && !string.IsNullOrWhiteSpace(_methodName))
			{
				// Each object is serialized twice: the first pass makes JSON text, and the second
				// makes that text a quoted JavaScript string literal. For example, {"a":1} becomes
				// "{\"a\":1}", so the page function receives two JSON strings.
				string jsCode = $"{_methodName}({JsonConvert.SerializeObject(JsonConvert.SerializeObject(_chartParam))},{JsonConvert.SerializeObject(JsonConvert.SerializeObject(data))})";
				webView2.CoreWebView2.ExecuteScriptAsync(jsCode);
			}
		}
	}
}
