/*
 * Defines the typed chart settings. BaseParam holds the shared look (title, colours, tooltip and
 * legend) and records which EChartType a subclass stands for, while each axis-bearing subclass
 * presets its axes in its constructor. Two-dimensional charts serialize them as xAxis and yAxis,
 * and the 3D kinds as xAxis3D, yAxis3D and zAxis3D. Axis and the enums carry Newtonsoft
 * attributes, so enum values become camel-case strings and unset Min and Max are left out of the
 * JSON.
 */
using Teltario.Chart;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System.Drawing;

namespace Teltario.Chart;

/// <summary>
/// 图表配置基类
/// </summary>
public abstract class BaseParam
{
    #region 基础样式配置
    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// Three-argument FromArgb sets alpha to 255, so the default background is an opaque dark
    /// colour, RGB 23, 29, 43.
    /// </summary>
    public Color BackgroundColor { get; set; } = Color.FromArgb(23, 29, 43);

    /// <summary>
    /// The default text colour, RGB 223, 229, 236, is a light tone that stands out on the dark
    /// background.
    /// </summary>
    public Color ForeColor { get; set; } = Color.FromArgb(223, 229, 236);

    public bool ToolTip { get; set; } = true;

    public bool Legend { get; set; } = true;

    public string SaveAsImage { get; set; } = string.Empty;
    #endregion
    /// <summary>
    /// Leaves ChartType at its default, Line, because Line is the first EChartType member and so
    /// has value 0.
    /// </summary>
    public BaseParam() { }
    /// <summary>
    /// Each subclass passes its chart kind here; the private setter keeps code outside BaseParam
    /// from changing it later.
    /// </summary>
    public BaseParam(EChartType chartType)
    {
        ChartType = chartType;
    }


    public EChartType ChartType { get; private set; }
    public string TemperatureUnit { get; set; }
    public bool ShowTitle { get; set; }

}

public class BarChartParam : BaseParam
{
    public BarChartParam() : base(EChartType.Bar)
    {
        // Axis members not set here keep the Axis defaults: the axis is shown, the name is centred
        // with a 30-pixel gap, and Min and Max are null, so both are omitted from the JSON.
        XAxis = new Axis
        {
            Name = "X轴",
            Type = AxisType.Category,
            Position = AxisPositionType.Bottom
        };

        YAxis = new Axis
        {
            Name = "Y轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Left
        };
    }

    /// <summary>
    /// X轴配置
    /// </summary>
    [JsonProperty("xAxis")]
    public Axis XAxis { get; set; }

    /// <summary>
    /// Y轴配置
    /// </summary>
    [JsonProperty("yAxis")]
    public Axis YAxis { get; set; }


}

/// <summary>
/// 饼图专属配置
/// </summary>
public class PieChartParam : BaseParam
{
    public PieChartParam() : base(EChartType.Pie)
    {
        // ToolTip and Legend are already true from BaseParam; Animation must be set here because a
        // bool property otherwise starts false.
        ToolTip = true;
        Legend = true;
        Animation = true;
    }

    /// <summary>
    /// 是否启用动画效果
    /// </summary>
    [JsonProperty("animation")]
    public bool Animation { get; set; }

}

public class SurfacewaveParam : BaseParam
{
    public SurfacewaveParam() : base(EChartType.Surfacewave)
    {
        XAxis = new Axis
        {
            Name = "X轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Bottom
        };

        YAxis = new Axis
        {
            Name = "Y轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Left
        };

        // Z is also a value axis, placed on the right, so all three surface dimensions are
        // numeric.
        ZAxis = new Axis
        {
            Name = "Z轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Right
        };
    }

    /// <summary>
    /// X轴配置
    /// </summary>
    [JsonProperty("xAxis3D")]
    public Axis XAxis { get; set; }

    /// <summary>
    /// Y轴配置
    /// </summary>
    [JsonProperty("yAxis3D")]
    public Axis YAxis { get; set; }

    /// <summary>
    /// Z轴配置
    /// </summary>
    [JsonProperty("zAxis3D")]
    public Axis ZAxis { get; set; }
}

public class ScatterChartParam : BaseParam
{
    public ScatterChartParam() : base(EChartType.Scatter)
    {
        // Scatter uses value axes on both X and Y, unlike the bar and line charts, whose X axis is
        // a category axis.
        XAxis = new Axis
        {
            Name = "X轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Bottom
        };

        YAxis = new Axis
        {
            Name = "Y轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Left
        };
    }


    /// <summary>
    /// X轴配置
    /// </summary>
    [JsonProperty("xAxis")]
    public Axis XAxis { get; set; }

    /// <summary>
    /// Y轴配置
    /// </summary>
    [JsonProperty("yAxis")]
    public Axis YAxis { get; set; }
}

public class Scatter3DChartParam : BaseParam
{
    public Scatter3DChartParam() : base(EChartType.Scatter3D)
    {
        // Shares the 3D JSON names with SurfacewaveParam, so both produce the same axis keys.
        XAxis = new Axis
        {
            Name = "X轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Bottom
        };

        YAxis = new Axis
        {
            Name = "Y轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Left
        };

        ZAxis = new Axis
        {
            Name = "Z轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Right
        };
    }

    /// <summary>
    /// X轴配置
    /// </summary>
    [JsonProperty("xAxis3D")]
    public Axis XAxis { get; set; }

    /// <summary>
    /// Y轴配置
    /// </summary>
    [JsonProperty("yAxis3D")]
    public Axis YAxis { get; set; }

    /// <summary>
    /// Z轴配置
    /// </summary>
    [JsonProperty("zAxis3D")]
    public Axis ZAxis { get; set; }
}

public class LineChartParam : BaseParam
{
    /// <summary>
    /// Smooth is on by default, unlike most bool settings here, which start false.
    /// </summary>
    [JsonProperty("smooth")]
    public bool Smooth { get; set; } = true;

    [JsonProperty("stackGroup")]
    public string StackGroup { get; set; } = "total";

    /// <summary>
    /// Default axis label template: the {value} token is kept literally in the string and is
    /// followed by a Celsius unit.
    /// </summary>
    [JsonProperty("yAxisFormat")]
    public string YAxisFormat { get; set; } = "{value} °C";
    /// <summary>
    /// Line charts, like bar charts, put categories on the bottom X axis and numbers on the left Y
    /// axis.
    /// </summary>
    public LineChartParam() : base(EChartType.Line)
    {
        ToolTip = true;
        Legend = true;
        XAxis = new Axis
        {
            Name = "X轴",
            Type = AxisType.Category,
            Position = AxisPositionType.Bottom
        };

        YAxis = new Axis
        {
            Name = "Y轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Left
        };
    }

    /// <summary>
    /// X轴配置
    /// </summary>
    [JsonProperty("xAxis")]
    public Axis XAxis { get; set; }

    /// <summary>
    /// Y轴配置
    /// </summary>
    [JsonProperty("yAxis")]
    public Axis YAxis { get; set; }
}

public class PartialDischargeParam : BaseParam
{
    /// <summary>
    /// Reports Line3D as its chart kind rather than a kind of its own, and uses the same three
    /// numeric 3D axes as the other 3D params.
    /// </summary>
    public PartialDischargeParam() : base(EChartType.Line3D)
    {
        XAxis = new Axis
        {
            Name = "X轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Bottom
        };

        YAxis = new Axis
        {
            Name = "Y轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Left
        };

        ZAxis = new Axis
        {
            Name = "Z轴",
            Type = AxisType.Value,
            Position = AxisPositionType.Right
        };
    }

    /// <summary>
    /// X轴配置
    /// </summary>
    [JsonProperty("xAxis3D")]
    public Axis XAxis { get; set; }

    /// <summary>
    /// Y轴配置
    /// </summary>
    [JsonProperty("yAxis3D")]
    public Axis YAxis { get; set; }

    /// <summary>
    /// Z轴配置
    /// </summary>
    [JsonProperty("zAxis3D")]
    public Axis ZAxis { get; set; }
}

/// <summary>
/// 图表坐标轴配置
/// </summary>
public class Axis
{
    /// <summary>
    /// 坐标轴类型（数值/类目/时间）
    /// </summary>
    [JsonProperty("type")]
    public AxisType Type { get; set; }
    /// <summary>
    /// 坐标轴起始值（颜色条专用）
    /// </summary>
    [JsonProperty("startValue")]
    public double? StartValue { get; set; }

    /// <summary>
    /// 最小值设置（null为自动计算）
    /// </summary>
    [JsonProperty("min", NullValueHandling = NullValueHandling.Ignore)]
    public double? Min { get; set; }

    /// <summary>
    /// 最大值设置（null为自动计算）
    /// </summary>
    [JsonProperty("max", NullValueHandling = NullValueHandling.Ignore)]
    public double? Max { get; set; }

    /// <summary>
    /// 是否显示坐标轴
    /// </summary>
    [JsonProperty("show")]
    public bool Show { get; set; } = true;

    /// <summary>
    /// 坐标轴标题
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 标题位置（起点/终点/中间）
    /// </summary>
    [JsonProperty("nameLocation")]
    public NameLocationType NameLocation { get; set; } = NameLocationType.Middle;

    /// <summary>
    /// 坐标轴位置（左/右/上/下）
    /// </summary>
    [JsonProperty("position")]
    public AxisPositionType Position { get; set; } = AxisPositionType.Bottom;

    /// <summary>
    /// 标题与轴线的间距（像素）
    /// </summary>
    [JsonProperty("nameGap")]
    public double NameGap { get; set; } = 30;
}

#region 基础枚举定义
/// <summary>
/// 图表类型枚举
/// </summary>
public enum EChartType
{
    Line,       // 折线图
    Bar,        // 柱状图
    Pie,        // 饼图
    Surfacewave,// 曲面波图
    Scatter,     // 散点图
    Line3D,     // 3D曲线图
    Scatter3D, //3D散点图
}

/// <summary>
/// 坐标轴类型枚举
/// </summary>
[JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
public enum AxisType
{
    /// <summary>
    /// StringEnumConverter with CamelCaseNamingStrategy writes these as value, category and time.
    /// </summary>
    Value,      // 数值轴
    Category,   // 类目轴
    Time        // 时间轴
}

/// <summary>
/// 坐标轴标题位置枚举
/// </summary>
[JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
public enum NameLocationType
{
    /// <summary>
    /// Serialized as start, middle and end; Middle is the Axis default.
    /// </summary>
    Start,  // 起始位置
    Middle, // 居中
    End     // 末尾位置
}

/// <summary>
/// 坐标轴位置枚举
/// </summary>
[JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
public enum AxisPositionType
{
    /// <summary>
    /// Serialized as left, top, right and bottom, so reordering members leaves the JSON unchanged.
    /// </summary>
    Left,
    Top,
    Right,
    Bottom
}
#endregion
