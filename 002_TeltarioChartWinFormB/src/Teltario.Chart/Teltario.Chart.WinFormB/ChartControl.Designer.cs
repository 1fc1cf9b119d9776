using System.Drawing;
using System.Windows.Forms;

namespace Teltario.Chart.WinForm
{
    partial class ChartControl
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			webView2 = new Microsoft.Web.WebView2.WinForms.WebView2();
			((System.ComponentModel.ISupportInitialize)webView2).BeginInit();
			SuspendLayout();
			// 
			// webView2
			// 
			webView2.AllowExternalDrop = true;
			webView2.CreationProperties = null;
			webView2.DefaultBackgroundColor = Color.White;
			webView2.Dock = DockStyle.Fill;
			webView2.Location = new Point(0, 0);
			webView2.Name = "webView2";
			webView2.Size = new Size(800, 450);
			webView2.TabIndex = 0;
			webView2.ZoomFactor = 1D;
			// 
			// ChartControl
			// 
			AutoScaleDimensions = new SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(webView2);
			Name = "ChartControl";
			Size = new Size(800, 450);
			((System.ComponentModel.ISupportInitialize)webView2).EndInit();
			ResumeLayout(false);
		}

		#endregion
		private Microsoft.Web.WebView2.WinForms.WebView2 webView2;
	}
}
