/*
 * Draws a pie chart as a user control. SetValues turns percentages into sweep angles and asks for
 * a repaint. DrawPie then renders the slices and white labels into a new bitmap, which both the
 * Paint handler and GetBitmap use. Nothing is drawn until SetValues has been called, because vals
 * stays null until then.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace prisavio.ui {
	/// <summary>
	/// Summary description for PieGraph.
	/// </summary>
	public class PieGraph : System.Windows.Forms.UserControl{
		/// <summary>
		/// Slice i is filled with brushes[i], so only up to ten values can be drawn.
		/// </summary>
		SolidBrush[] brushes = new SolidBrush[10];
		double []vals;
		string []labels;
		private System.ComponentModel.Container components = null;

		public PieGraph() {
			InitializeComponent();
			brushes[0] = new SolidBrush(Color.DodgerBlue);
			brushes[1] = new SolidBrush(Color.OliveDrab);
			brushes[2] = new SolidBrush(Color.Crimson);
			brushes[3] = new SolidBrush(Color.Coral);
			brushes[4] = new SolidBrush(Color.MediumAquamarine);
			brushes[5] = new SolidBrush(Color.Goldenrod);
			brushes[6] = new SolidBrush(Color.DarkSeaGreen);
			brushes[7] = new SolidBrush(Color.SpringGreen);
			brushes[8] = new SolidBrush(Color.SeaGreen);
			brushes[9] = new SolidBrush(Color.CornflowerBlue);
		}
		public void SetValues(double []values, string []text) {
			vals = new double[values.Length];
			// DrawPie reads labels[i] for each value, so text needs at least as many entries as
			// values.
			labels = text;
			for (int i = 0; i < values.Length; i++) {
				// Converts a percentage to degrees, e.g. 25 gives 90. Values are not scaled, so a
				// full circle needs them to total 100.
				vals[i] = (values[i] / 100) * 360;
			}
			Invalidate();
		}
		public Bitmap GetBitmap() {
			if (vals == null)
				return new Bitmap(this.Width, this.Height);
			return DrawPie();
		}
		private void PieGraph_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if (vals == null)
				return;
			// The bitmap is temporary and is disposed once it has been copied to the screen.
			using (Bitmap map = DrawPie())
				e.Graphics.DrawImage(map, 0, 0);
		}
		private Bitmap DrawPie() {
			Bitmap map = new Bitmap(this.Width, this.Height);
			Graphics g = Graphics.FromImage(map);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			float angle = 0;
			for (int i = 0; i < vals.Length; i++) {
				g.FillPie(brushes[i], 0, 0, this.Width, this.Height, angle, (float)vals[i]);
				// The start angle accumulates, so each slice begins where the previous one ended.
				angle += (float)vals[i];
			}

			Font font = new Font("Helvetica", 14);
			g.TranslateTransform(Width / 2, Height / 2);
			float labelX = 0;
			for (int i = 0; i < vals.Length; i++) {
				string text = labels[i];
				// Rotations accumulate, so label i lies along the closing edge of slice i. For
				// example, values 90 and 90 give 90° and then 180°.
				g.RotateTransform((float)vals[i]);
				StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Far;
				SizeF size=g.MeasureString(text,font,150,sf);
				// Right-aligns the text against the rim, Width/2 from the centre. Far line
				// alignment keeps the text just above the rotated axis.
				labelX = Width/2-size.Width;
				g.DrawString(text, font, Brushes.White, labelX, 0, sf);
				sf.Dispose();
			}
			font.Dispose();
			g.Dispose();
			// The caller owns the returned bitmap.
			return map;
		}

		#region Disposal
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// PieGraph
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Name = "PieGraph";
			this.Size = new System.Drawing.Size(300, 300);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PieGraph_Paint);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
