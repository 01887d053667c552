using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace prisavio.ui { 
	/// <summary>
	/// Summary description for PixelProgressBar.
	/// </summary>
	public class PixelProgressBar : System.Windows.Forms.UserControl{
		#region FIELDS
		private System.Drawing.Bitmap image;
		private int max;
		private int step;
		private int curr_pos;
		#endregion
		
		/// Required designer variable.
		private System.ComponentModel.IContainer components;

		public PixelProgressBar(){
			// Required designer support
			InitializeComponent();
			
			// Double buffering avoids flicker when Step repaints often.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			
			this.Width = 40;
			this.Height = 367;
			
			step=1;
			curr_pos = 0;
			max=400;
		}
		

		
		#region EVENTS
		
		
		private void PixelProgressBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			Graphics gr = e.Graphics;
			
			if(image != null) {
				// The control resizes itself to the picture on every paint.
				this.Width = image.Width;
				this.Height = image.Height;
			
				int loc_x=0;
				// The visible strip starts curr_pos pixels above the bottom edge, so the picture
				// fills from the bottom up.
				int loc_y=(image.Height-curr_pos);
				int width=image.Width;
				// Adds 10 pixels past the bottom edge; the copy is clipped by the image bounds
				// when drawn.
				int length=image.Height-loc_y+10;
				Bitmap progress = CopyBitmap(image,new Rectangle(loc_x,loc_y,width,length));
				gr.DrawImage(progress,0,loc_y);
				progress.Dispose();
			}
		}
		#endregion
		
		#region METHODS
		private Bitmap CopyBitmap(Bitmap source, Rectangle part){
			Bitmap bmpTmp = new Bitmap(part.Width,part.Height);
			Graphics g = Graphics.FromImage(bmpTmp);
			g.DrawImage(source,0, 0, part,GraphicsUnit.Pixel);
			g.Dispose();
			return bmpTmp;
		}
		/// <summary>
		/// Repaints, then advances; returns false once the position reaches max.
		/// </summary>
		public bool Step() {
			Invalidate();
			curr_pos+=step;
			if (curr_pos>=max)
				return false;
			else
				return true;
		}
		public void Reset() {
			curr_pos=0;
			Invalidate();
		}
		#endregion
		
		#region PROPERTIES
		public Bitmap ProgressImage {
			set{ image = value;}
			get{ return image;}
		}
		
		/// <summary>
		/// Write-only. The value is a step count, not a height: max becomes the image height and
		/// step its integer share, at least one pixel, e.g. a 360-pixel image with Max = 40 gives
		/// step 9. Ignored while no image is set.
		/// </summary>
		public int Max {
			set {
				if(image != null) {
					max=image.Height;
					step = Math.Max(1, image.Height/value);
				}
			}
		}
			

		#endregion
		private void PixelProgressBar_Load(object sender, System.EventArgs e)
		{
			// A picture the caller set before loading stays.
			if (image != null)
				return;
			Assembly asm = Assembly.GetExecutingAssembly();
			// The resource name must match the embedded bitmap's namespace and file name exactly.
			Stream img_stream = asm.GetManifestResourceStream("prisavio.ui.pixel_tower2.bmp");
			image = (Bitmap)Bitmap.FromStream(img_stream);
		}
		/// Clean up any resources being used.
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// PixelProgressBar
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Name = "PixelProgressBar";
			this.Size = new System.Drawing.Size(38, 365);
			this.Load += new System.EventHandler(this.PixelProgressBar_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PixelProgressBar_Paint);
			this.ResumeLayout(false);
		}
		#endregion
	}
	
}
