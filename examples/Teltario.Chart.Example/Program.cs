/*
 * Opens a window filled by one ChartControl and, once it raises WebViewLoaded, sends it the
 * parameters and sample data that Create builds for the chart type named by the first argument.
 * Any name that Create does not recognise falls through to the bar chart. Saved images are
 * reported on the console.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Teltario.Chart.WinForm;

namespace Teltario.Chart.Example
{
	/// <summary>
	/// 示例：窗体上放一个 ChartControl，加载完成后按第一个参数（line、bar、pie、surfacewave、scatter、line3d、scatter3d，默认 bar）显示图表
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			var chartType = args.Length > 0 ? args[0] : "bar";
			var form = new Form { Text = "Teltario.Chart " + chartType, Width = 800, Height = 450 };
			var chart = new ChartControl(new Container()) { Dock = DockStyle.Fill };
			form.Controls.Add(chart);
			chart.WebViewLoaded += (sender, e) =>
			{
				var (param, data) = Create(chartType);
				param.Title = chartType;
				param.ShowTitle = true;
				param.SaveAsImage = "保存图片";
				chart.SetParam(param);
				chart.RefreshData(data);
			};
			// The args count as a success only when they are AddingNewEventArgs, whose NewObject
			// is printed. Any other args type is printed as a failure.
			chart.SaveAsImageEvent += (sender, e) => Console.WriteLine(e is AddingNewEventArgs saved ? "已保存 " + saved.NewObject : "保存失败");
			Application.Run(form);
		}

#pragma warning disable CS0612 // TheramlImageData 的 Width/Height 仍是数据唯一的尺寸
		private static (BaseParam, Data) Create(string chartType)
		{
			switch (chartType)
			{
				case "line":
					return (new LineChartParam(), new DateLineData
					{
						TimeLine = new[] { "08:00", "09:00", "10:00", "11:00" },
						LegendArray = new[] { "A相", "B相" },
						SeriesArray = new[]
						{
							new Series { Name = "A相", Values = new double[] { 21, 23, 26, 24 } },
							new Series { Name = "B相", Values = new double[] { 20, 22, 25, 27 } },
						},
					});
				case "pie":
					return (new PieChartParam(), new BasicPieData(new[] { "正常", "告警", "故障" }, new double[] { 70, 20, 10 }));
				case "surfacewave":
					return (new SurfacewaveParam { TemperatureUnit = "°C" }, new TheramlImageData
					{
						Width = 16,
						Height = 12,
						TemperatureArray = Enumerable.Range(0, 16 * 12).Select(i => (float)(25 + 10 * Math.Sin(i % 16 / 3.0) * Math.Cos(i / 16 / 3.0))).ToArray(),
					});
				case "scatter":
					return (new ScatterChartParam(), new BasicScatterData().AddPoints(new double[] { 1, 2, 3, 4 }, new double[] { 3, 1, 4, 2 }));
				case "line3d":
					return (new PartialDischargeParam(), new PartialDischargeData
					{
						Cycle = 4,
						PhasePrecision = 36,
						Amplitudes = Enumerable.Range(0, 4 * 36).Select(i => (float)Math.Abs(Math.Sin(i % 36 * Math.PI / 18))).ToArray(),
					});
				case "scatter3d":
					return (new Scatter3DChartParam(), new BasicScatter3DData { X = new double[] { 1, 2, 3 }, Y = new double[] { 3, 1, 2 }, Z = new double[] { 2, 3, 1 } });
				default:
					return (new BarChartParam(), new BasicBarData(new[] { "一月", "二月", "三月" }, new double[] { 120, 200, 150 }));
			}
		}
#pragma warning restore CS0612
	}
}
