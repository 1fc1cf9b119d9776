/*
 * Checks that the scatter data types reject X, Y and Z arrays of differing length, whether the
 * arrays go to the obsolete constructor, to AddPoints, or through Validate on the 3D type.
 */
using System;
using Xunit;

namespace Teltario.Chart.Tests;

public class ChartDataTests
{
    [Fact]
    public void LengthMismatchesThrow()
    {
#pragma warning disable CS0618 // 旧的 X/Y 构造函数仍须检查长度
        Assert.Equal(2, new BasicScatterData(new double[] { 1, 2 }, new double[] { 3, 4 }).Points.Count);
        Assert.Throws<ArgumentException>(() => new BasicScatterData(new double[] { 1, 2 }, new double[] { 3 }));
#pragma warning restore CS0618
        Assert.Throws<ArgumentException>(() => new BasicScatterData().AddPoints(new double[] { 1 }, new double[] { 3, 4 }));
        Assert.Throws<ArgumentException>(() => new BasicScatter3DData { X = new double[] { 1, 2 }, Y = new double[] { 3, 4 }, Z = new double[] { 5 } }.Validate());
    }
}
