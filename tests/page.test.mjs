// ECHARTS/index.html 在 Debian 的 Chromium（无头，WebGL 经 SwiftShader）中，由 playwright-core 驱动
import { test, before, after } from 'node:test';
import assert from 'node:assert/strict';
import { createRequire } from 'node:module';

const { chromium } = createRequire(new URL('../002_TeltarioChartWinFormB/package.json', import.meta.url))('playwright-core');
const page_url = new URL('../002_TeltarioChartWinFormB/src/Teltario.Chart/Teltario.Chart.WinFormB/bin/Debug/net48/ECHARTS/index.html', import.meta.url).href;
let browser, page;

// 与 ChartControl.SetParam 发送的形状相同
const axis = (type, name) => ({ type, startValue: null, show: true, name, nameLocation: 'middle', position: 'bottom', nameGap: 30 });
const param = (extra) => ({
    htmlStyle: { body: { 'background-color': '#171D2B' } },
    chartOption: {
        legend: { show: true }, tooltip: { show: true }, title: { show: true, text: '标题' },
        toolbox: { show: true, feature: { saveAsImage: { type: 'png', show: false, title: '保存', iconStyle: { borderColor: '#DFE5EC' } } } },
        temperatureUnit: '°C', ...extra,
    },
});
const axes3D = { xAxis3D: axis('value', '相位'), yAxis3D: axis('value', '周期'), zAxis3D: axis('value', '幅值') };

async function show(method, p, data) {
    return page.evaluate(([m, p, d]) => { window[m](p, d); return chart.getOption(); }, [method, JSON.stringify(p), JSON.stringify(data)]);
}

before(async () => {
    browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--enable-unsafe-swiftshader'] });
    page = await browser.newPage({ viewport: { width: 800, height: 450 } });
    await page.goto(page_url);
});
after(() => browser?.close());

test('showLine draws one named line per series with the param settings', async () => {
    const option = await show('showLine', param({ xAxis: axis('category', '时间'), yAxis: axis('value', '电压'), smooth: false, stackGroup: 'total', yAxisFormat: '{value} kV' }), {
        TimeLine: ['08:00', '09:00'], LegendArray: ['A', 'B'],
        SeriesArray: [{ Name: 'A', Values: [1, 2] }, { Name: 'B', Values: [3, 4] }],
    });
    assert.deepEqual(option.series.map(s => [s.type, s.name, s.stack, s.smooth, s.data]), [['line', 'A', 'total', false, [1, 2]], ['line', 'B', 'total', false, [3, 4]]]);
    assert.deepEqual(option.xAxis[0].data, ['08:00', '09:00']);
    assert.equal(option.xAxis[0].name, '时间');
    assert.equal(option.yAxis[0].axisLabel.formatter, '{value} kV');
    assert.equal(option.title[0].text, '标题');
    assert.equal(await page.evaluate(() => getComputedStyle(document.body).backgroundColor), 'rgb(23, 29, 43)');
});

test('showBar, showPie and showScatter draw their data', async () => {
    let option = await show('showBar', param({ xAxis: axis('category', 'X'), yAxis: axis('value', 'Y') }), { Categories: ['一月', '二月'], Values: [3, 5] });
    assert.deepEqual([option.series.length, option.series[0].type, option.series[0].data, option.xAxis[0].data], [1, 'bar', [3, 5], ['一月', '二月']]);
    option = await show('showPie', param({ animation: false }), { Labels: ['正常', '告警'], Values: [7, 3] });
    assert.deepEqual([option.series.length, option.series[0].type, option.series[0].data], [1, 'pie', [{ name: '正常', value: 7 }, { name: '告警', value: 3 }]]);
    option = await show('showScatter', param({ xAxis: axis('value', 'X'), yAxis: axis('value', 'Y') }), { Points: [[1, 2], [3, 4]] });
    assert.deepEqual([option.series.length, option.series[0].type, option.series[0].data], [1, 'scatter', [[1, 2], [3, 4]]]);
});

test('3D charts: showScatter3D, showLine3D and showSurfacewave', async () => {
    let option = await show('showScatter3D', param(axes3D), { X: [1, 2], Y: [3, 4], Z: [5, 6] });
    assert.deepEqual([option.series.length, option.series[0].type, option.series[0].data], [1, 'scatter3D', [[1, 3, 5], [2, 4, 6]]]);
    assert.equal(option.xAxis3D[0].name, '相位');
    option = await show('showLine3D', param(axes3D), { Cycle: 2, CurrentCycle: 0, PhasePrecision: 4, Amplitudes: [1, 2, 3, 4, 5, 6, 7, 8] });
    assert.deepEqual(option.series.map(s => [s.type, s.data]), [['line3D', [[0, 0, 1], [90, 0, 2], [180, 0, 3], [270, 0, 4]]], ['line3D', [[0, 1, 5], [90, 1, 6], [180, 1, 7], [270, 1, 8]]]]);
    option = await show('showSurfacewave', param(axes3D), { Width: 2, Height: 2, TemperatureArray: [], TempArray: [20, 21, 22, 23], FrameValue: null });
    assert.deepEqual([option.series.length, option.series[0].type, option.series[0].data], [1, 'surface', [[0, 0, 20], [1, 0, 21], [0, 1, 22], [1, 1, 23]]]);
    assert.equal(option.zAxis3D[0].axisLabel.formatter, '{value} °C');
});

test('clearChart leaves no series', async () => {
    await show('showBar', param({ xAxis: axis('category', 'X'), yAxis: axis('value', 'Y') }), { Categories: ['a'], Values: [1] });
    assert.equal(await page.evaluate(() => { clearChart(); return (chart.getOption().series || []).length; }), 0);
});

test('the save tool posts a PNG to the host', async () => {
    await page.evaluate(() => { window.chrome = { webview: { postMessage: (m) => { window.posted = m; } } }; });
    await show('showBar', param({ xAxis: axis('category', 'X'), yAxis: axis('value', 'Y') }), { Categories: ['a'], Values: [1] });
    await page.mouse.click(775, 24);
    assert.match(await page.evaluate(() => window.posted), /^data:image\/png;base64,/);
});
