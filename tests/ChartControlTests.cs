/*
 * Runs ChartControl inside a shown WinForms form and checks, through the WebView2 it hosts, what
 * the control sends to the page. LoadChart pumps messages until the control reports its page
 * loaded. Each test then calls SetParam, RefreshData or ClearChart and reads the scripts listed in
 * ExecutedScripts, and ParseCall splits a showXxx call into its option and data objects. One test
 * instead posts a web message and watches the event the control raises.
 */
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Teltario.Chart.WinForm;
using Xunit;

namespace Teltario.Chart.Tests
{
	public class ChartControlTests
	{
		/// <summary>
		/// 如同程序那样：窗体上放 ChartControl，运行消息循环直到 WebViewLoaded
		/// </summary>
		private static (ChartControl, WebView2) LoadChart()
		{
			// With the WinForms context installed, await continuations captured on this thread go
			// through the message queue, which the Application.DoEvents loop below drains.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			var form = new Form();
			var chart = new ChartControl(new Container());
			var loaded = false;
			chart.WebViewLoaded += (sender, e) => loaded = true;
			form.Controls.Add(chart);
			form.Show();
			// Waits at most 500 rounds of about 10 ms each, roughly five seconds plus the time
			// DoEvents takes, before Assert.True below fails the test.
			for (var i = 0; i < 500 && !loaded; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(loaded);
			// The cast relies on the WebView2 being the first child control of ChartControl.
			return (chart, (WebView2)chart.Controls[0]);
		}

		/// <summary>
		/// 解析 "showXxx(参数JSON字符串,数据JSON字符串)"
		/// </summary>
		private static (JObject, JObject) ParseCall(string script, string methodName)
		{
			Assert.StartsWith(methodName + "(", script);
			// Drops "name(" at the front and the closing parenthesis at the end. For
			// showBar("a","b") the substring starts at index 8 and is 9 characters shorter than
			// the script, leaving "a","b", which parses as a JSON array once wrapped in brackets.
			var arguments = JArray.Parse("[" + script.Substring(methodName.Length + 1, script.Length - methodName.Length - 2) + "]");
			// Each argument is itself a JSON string, so it is cast to string and parsed a second
			// time; any arguments after the second are ignored.
			return (JObject.Parse((string)arguments[0]), JObject.Parse((string)arguments[1]));
		}

		[Fact]
		public void BarChartReachesPageAndClears()
		{
			var (chart, webView) = LoadChart();
			// The page is loaded from the ECHARTS folder beside the test binaries.
			Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ECHARTS", "index.html"), webView.CoreWebView2.Source);

			chart.SetParam(new BarChartParam { Title = "产量", ShowTitle = true, Legend = false, SaveAsImage = "保存" });
			chart.RefreshData(new BasicBarData(new[] { "一月", "二月" }, new double[] { 3, 5 }));
			chart.ClearChart();

			// Three calls leave two scripts: SetParam sends nothing by itself, RefreshData sends
			// showBar with both parameter and data, and ClearChart sends clearChart().
			Assert.Equal(2, webView.CoreWebView2.ExecutedScripts.Count);
			var (param, data) = ParseCall(webView.CoreWebView2.ExecutedScripts[0], "showBar");
			var option = param["chartOption"];
			Assert.Equal("产量", (string)option["title"]["text"]);
			Assert.True((bool)option["title"]["show"]);
			Assert.False((bool)option["legend"]["show"]);
			// Tooltip, toolbox icon colour and page background are not set on the parameter, so
			// these checks pin the values the control fills in.
			Assert.True((bool)option["tooltip"]["show"]);
			Assert.True((bool)option["toolbox"]["show"]);
			Assert.Equal("保存", (string)option["toolbox"]["feature"]["saveAsImage"]["title"]);
			Assert.Equal("#DFE5EC", (string)option["toolbox"]["feature"]["saveAsImage"]["iconStyle"]["borderColor"]);
			Assert.Equal("#171D2B", (string)param["htmlStyle"]["body"]["background-color"]);
			Assert.Equal(new[] { "一月", "二月" }, data["Categories"].ToObject<string[]>());
			Assert.Equal(new double[] { 3, 5 }, data["Values"].ToObject<double[]>());
			Assert.Equal("clearChart()", webView.CoreWebView2.ExecutedScripts[1]);
		}

		[Fact]
		public void BadImageDataRaisesError()
		{
			var (chart, webView) = LoadChart();
			EventArgs raised = null;
			chart.SaveAsImageEvent += (sender, e) => raised = e;

			// The text after "base64," is not valid Base64, so decoding the image must fail and
			// the control is expected to report it through SaveAsImageEvent.
			webView.CoreWebView2.PostWebMessage("data:image/png;base64,not base64!");

			// If the event never fires, raised stays null and IsType fails.
			Assert.IsType<ErrorEventArgs>(raised);
		}

		[Fact]
		public void EachChartHandsOnItsSettings()
		{
			var (chart, webView) = LoadChart();
			var line = new LineChartParam { Smooth = false, YAxisFormat = "{value} kV" };
			line.XAxis.Name = "时间";
			// Each case gives the parameter, the page function it should call, the key of its x
			// axis and that axis's expected type; pie has no axes, so null skips the axis checks.
			var cases = new (BaseParam, string, string, string)[]
			{
				(line, "showLine", "xAxis", "category"),
				(new BarChartParam(), "showBar", "xAxis", "category"),
				(new PieChartParam { Animation = false }, "showPie", null, null),
				(new SurfacewaveParam(), "showSurfacewave", "xAxis3D", "value"),
				(new ScatterChartParam(), "showScatter", "xAxis", "value"),
				(new PartialDischargeParam(), "showLine3D", "xAxis3D", "value"),
				(new Scatter3DChartParam(), "showScatter3D", "xAxis3D", "value"),
			};
			var options = new List<JToken>();
			foreach (var (param, methodName, xAxis, xAxisType) in cases)
			{
				chart.SetParam(param);
				// Empty data is enough, since only the option built from the parameter is
				// inspected; scripts accumulate, so Last picks the call made in this iteration.
				chart.RefreshData(new Data());
				var option = ParseCall(webView.CoreWebView2.ExecutedScripts.Last(), methodName).Item1["chartOption"];
				options.Add(option);
				if (xAxis != null)
				{
					Assert.Equal(xAxisType, (string)option[xAxis]["type"]);
					Assert.Equal("middle", (string)option[xAxis]["nameLocation"]);
					Assert.Equal("bottom", (string)option[xAxis]["position"]);
					// The y axis key is the x key with its first letter swapped, so xAxis gives
					// yAxis and xAxis3D gives yAxis3D.
					Assert.NotNull(option["y" + xAxis.Substring(1)]);
				}
			}
			// Indexes follow the order of cases: 0 is the line chart, 2 the pie chart and 6 the 3D
			// scatter chart.
			var lineOption = options[0];
			Assert.Equal("时间", (string)lineOption["xAxis"]["name"]);
			Assert.False((bool)lineOption["smooth"]);
			// StackGroup is not set in this test, so total is the value the line option carries
			// when it is left unset.
			Assert.Equal("total", (string)lineOption["stackGroup"]);
			Assert.Equal("{value} kV", (string)lineOption["yAxisFormat"]);
			Assert.False((bool)options[2]["animation"]);
			Assert.Equal("right", (string)options[6]["zAxis3D"]["position"]);
		}
	}
}
