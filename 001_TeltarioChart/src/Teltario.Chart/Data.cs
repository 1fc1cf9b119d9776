/*
 * Holds the data payloads for each chart kind, all derived from the empty Data base so one type
 * can carry any of them. Most are plain property bags. The scatter payloads check that coordinate
 * counts agree: BasicScatterData does so as points are added, and BasicScatter3DData only when
 * Validate is called.
 */
namespace Teltario.Chart;
using System;
using System.Collections.Generic;
using System.Linq;

public class Data
{
    public Data()
    {
    }
}

public class DateLineData : Data
{
    public string[] TimeLine { get; set; }
    public string[] LegendArray { get; set; }
    public Series[] SeriesArray { get; set; }
    public DateLineData()
    {
    }
}

public class Series
{
    public string Name { get; set; }
    public double[] Values { get; set; }
    public Series()
    {
    }
}

public class TheramlImageData : Data
{
    [Obsolete]
    public int Height { get; set; }
    [Obsolete]
    public int Width { get; set; }
    public float[]? FrameValue { get; set; }
    public ushort[]? ADArray { get; set; }
    public uint[]? Palette { get; set; }
    public float[]? TempArray { get; set; }
    public float[]? TemperatureArray { get; set; }
}

//局放数据
public class PartialDischargeData : Data
{
    public PartialDischargeData()
    {
    }
    /// <summary>
    /// 局放周期数
    /// </summary>
    public int Cycle { get; set; }
    /// <summary>
    /// 当前周期
    /// </summary>
    public int CurrentCycle { get; set; }
    /// <summary>
    /// 相位精度 由前端传入 检测单元参数获取
    /// </summary>
    public int PhasePrecision { get; set; }

    /// <summary>
    /// 局放数
    /// </summary>
    public float[] Amplitudes { get; set; }
}
public class BasicBarData : Data
{
    public string[] Categories { get; set; }
    public double[] Values { get; set; }

    public BasicBarData() { }
    public BasicBarData(string[] categories, double[] values)
    {
        Categories = categories;
        Values = values;
    }
}
public class BasicPieData : Data
{
    public string[] Labels { get; set; }
    public double[] Values { get; set; }

    public BasicPieData() { }
    public BasicPieData(string[] labels, double[] values)
    {
        Labels = labels;
        Values = values;
    }
}
public class BasicScatterData : Data
{
    /// <summary>
    /// Each point is a two-element array, with x at index 0 and y at index 1; the list is created
    /// once and only its contents change.
    /// </summary>
    public List<double[]> Points { get; } = new();

    [Obsolete("请使⽤Points集合代替分离的X/Y数组")]
    public BasicScatterData(double[] xValues, double[] yValues)
    {
        // 兼容旧构造函数
        if (xValues.Length != yValues.Length)
            throw new ArgumentException("X/Y数组⻓度必须⼀致");

        // Pairs values by index, so xValues[i] and yValues[i] become one point; the length check
        // above keeps every index valid.
        for (int i = 0; i < xValues.Length; i++)
        {
            Points.Add(new[] { xValues[i], yValues[i] });
        }
    }

    public BasicScatterData() { }

    /// <summary>
    /// Returns this for chaining, e.g. new BasicScatterData().AddPoint(1, 2).AddPoint(3, 4) holds
    /// two points.
    /// </summary>
    public BasicScatterData AddPoint(double x, double y)
    {
        Points.Add(new[] { x, y });
        return this;
    }

    public BasicScatterData AddPoints(IEnumerable<double> xValues, IEnumerable<double> yValues)
    {
        var xEnum = xValues.GetEnumerator();
        var yEnum = yValues.GetEnumerator();

        while (xEnum.MoveNext() && yEnum.MoveNext())
        {
            AddPoint(xEnum.Current, yEnum.Current);
        }

        // Points added by the loop stay in the list even when this throws.
        if (xEnum.MoveNext() || yEnum.MoveNext())
            throw new ArgumentException("X/Y迭代器⻓度不⼀致");

        return this;
    }

    [Obsolete("请使⽤Points集合代替")]
    public double[] XValues => Points.Select(p => p[0]).ToArray();
    [Obsolete("请使⽤Points集合代替")]
    public double[] YValues => Points.Select(p => p[1]).ToArray();
}
public class BasicScatter3DData : Data
{
    public double[] X { get; set; }
    public double[] Y { get; set; }
    public double[] Z { get; set; }
    public void Validate()
    {
        // X sets the reference length that Y and Z must match; a null array fails when its Length
        // is read.
        int baseLength = X.Length;
        ValidateArrayLength(nameof(Y), Y.Length, baseLength);
        ValidateArrayLength(nameof(Z), Z.Length, baseLength);
    }
    private static void ValidateArrayLength(string field, int length, int baseLength)
    {
        if (length != baseLength)
        {
            // For instance, Y with 4 items against X with 5 gives a message ending in (4 vs 5).
            throw new ArgumentException($"{field}数组长度不匹配 ({length} vs {baseLength})");
        }
    }

}
