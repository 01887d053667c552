using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace prisavio.ui {
	/// <summary>
	/// Example host: a pie chart beside a bar that fills from the bottom up again and again.
	/// </summary>
	public class Program : System.Windows.Forms.Form {
		private PieGraph pie = new PieGraph();
		private PixelProgressBar bar = new PixelProgressBar();
		private Timer timer = new Timer();
		/// Where the pie is saved as a PNG once the form is shown; null saves nothing.
		private string path;

		public Program(string path) {
			this.path = path;
			this.Text = "prisavio.ui example";
			// Mono scales the control to its font unevenly; a square pie keeps the labels inside the rim.
			pie.Size = new Size(300, 300);
			this.Controls.Add(pie);
			this.Controls.Add(bar);
			bar.Left = pie.Right + 10;
			this.ClientSize = new Size(bar.Right + 10, Math.Max(pie.Bottom, bar.Bottom));
			pie.SetValues(new double[] { 40, 30, 20, 10 }, new string[] { "North", "South", "East", "West" });
			timer.Interval = 50;
			timer.Tick += new System.EventHandler(this.Timer_Tick);
			this.Shown += new System.EventHandler(this.Program_Shown);
		}
		private void Program_Shown(object sender, System.EventArgs e) {
			// The bar has loaded its picture by now, so Max takes effect.
			bar.Max = 40;
			timer.Start();
			if (path != null)
				pie.GetBitmap().Save(path, ImageFormat.Png);
		}
		private void Timer_Tick(object sender, System.EventArgs e) {
			if (!bar.Step())
				bar.Reset();
		}

		[STAThread]
		static void Main(string[] args) {
			Application.Run(new Program(args.Length > 0 ? args[0] : null));
		}
	}
}
