/*
 * Describes the JSON exchanged with the chart front end: ChartParam wraps two free-form objects
 * under htmlStyle and chartOption, and ChartOption is a typed option tree whose keys come from
 * JsonProperty. Every nested section is built on construction, so a new ChartOption serializes
 * with title, legend, tooltip and toolbox hidden and three default 3D axes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Teltario.Chart;

public class ChartParam
{
    [JsonProperty("htmlStyle")]
    public JObject HtmlStyle { get; set; } = new();

    [JsonProperty("chartOption")]
    public JObject ChartOption { get; set; } = new();
}

public class ChartOption
{
    [JsonProperty("title")]
    public Title Title { get; set; } = new();

    [JsonProperty("legend")]
    public Legend Legend { get; set; } = new();

    [JsonProperty("tooltip")]
    public ToolTip ToolTip { get; set; } = new();

    [JsonProperty("toolbox")]
    public Toolbox Toolbox { get; set; } = new();

    [JsonProperty("xAxis3D")]
    public Axis XAxis3D { get; set; } = new();
    [JsonProperty("yAxis3D")]
    public Axis YAxis3D { get; set; } = new();
    [JsonProperty("zAxis3D")]
    public Axis ZAxis3D { get; set; } = new();

}

public class ToolTip
{
    [JsonProperty("show")]
    public bool Show { get; set; }= false;
}

public class Title
{
    [JsonProperty("show")]
    public bool Show { get; set; } = false;
    [JsonProperty("text")]
    public string? Text { get; set; }
}

public class Legend
{
    [JsonProperty("show")]
    public bool Show { get; set; } = false;
}


public class Toolbox
{
    [JsonProperty("show")]
    public bool Show { get; set; }

    /// <summary>
    /// Untyped, so any toolbox feature keys can be set without a matching class; it starts empty,
    /// not null.
    /// </summary>
    [JsonProperty("feature")]
    public JObject Feature { get; set; } = new();
}
