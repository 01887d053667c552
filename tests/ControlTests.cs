/*
 * Tests for the pie and pixel bar controls: each test renders a control, to a bitmap through a
 * shown form or straight from GetBitmap, and checks ARGB colours at fractional positions. Show
 * must come before Draw and before Max is set, because the bar applies Max only once it has
 * loaded.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

// Mono's Windows Forms is not thread-safe: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace prisavio.ui.tests {
	public class ControlTests {
		// The colour of the placeholder pixel_tower2.bmp.
		static readonly int Picture = Color.FromArgb(70, 130, 180).ToArgb();

		/// <summary>
		/// DoEvents lets the new form process its show messages, so the control is loaded before
		/// the test continues; the caller disposes the form.
		/// </summary>
		static Form Show(Control control) {
			Form form = new Form();
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}
		/// <summary>
		/// Refresh and DoEvents process the pending paint before DrawToBitmap copies the control at
		/// its current size.
		/// </summary>
		static Bitmap Draw(Control control) {
			control.Refresh();
			Application.DoEvents();
			Bitmap map = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(map, new Rectangle(0, 0, control.Width, control.Height));
			return map;
		}
		// The colour at a fraction of the way across and down the picture.
		static int At(Bitmap map, double x, double y) {
			// The fractions are truncated to whole pixels: a 36-wide map at x 0.5 gives column 18.
			return map.GetPixel((int)(map.Width * x), (int)(map.Height * y)).ToArgb();
		}

		[Fact]
		public void PieGraphPaintsSlicesClockwiseOnceValuesAreSet() {
			PieGraph pie = new PieGraph();
			using (Show(pie)) {
				// With no values set, the lower-right area is expected to be plain white.
				Assert.Equal(Color.White.ToArgb(), At(Draw(pie), 0.7, 0.7));
				pie.SetValues(new double[] { 25, 75 }, new string[] { "a", "b" });
				Bitmap map = Draw(pie);
				// 25 of 100 is a quarter, so the first slice should fill the lower-right quadrant,
				// and the second should fill both left quadrants.
				Assert.Equal(Color.DodgerBlue.ToArgb(), At(map, 0.7, 0.7));
				Assert.Equal(Color.OliveDrab.ToArgb(), At(map, 0.3, 0.7));
				Assert.Equal(Color.OliveDrab.ToArgb(), At(map, 0.3, 0.3));
			}
		}

		[Fact]
		public void PieGraphGetBitmapHoldsSlicesAndLabels() {
			PieGraph pie = new PieGraph();
			pie.SetValues(new double[] { 25, 25, 50 }, new string[] { "one", "two", "three" });
			Bitmap map = pie.GetBitmap();
			Assert.Equal(pie.Size, map.Size);
			Assert.Equal(Color.DodgerBlue.ToArgb(), At(map, 0.7, 0.7));
			Assert.Equal(Color.OliveDrab.ToArgb(), At(map, 0.3, 0.7));
			// Slices of 25, 25 and 50 give lower-right, lower-left, then the whole upper half to
			// the third colour.
			Assert.Equal(Color.Crimson.ToArgb(), At(map, 0.5, 0.25));
			// Label "three" stands just above the three o'clock rim, inside the Crimson slice.
			int white = 0;
			// The search covers the right half, from a third of the way down to the middle.
			for (int x = map.Width / 2; x < map.Width * 0.95; x++)
				for (int y = map.Height / 3; y < map.Height / 2; y++)
					if (map.GetPixel(x, y).ToArgb() == Color.White.ToArgb())
						white++;
			Assert.True(white > 0);
		}

		[Fact]
		public void PixelProgressBarFillsItsPictureFromTheBottomUp() {
			PixelProgressBar bar = new PixelProgressBar();
			using (Show(bar)) {
				Assert.Equal(new Size(36, 360), bar.ProgressImage.Size);
				// With 360 rows and Max 4, two steps fill the bottom half, and the fourth step
				// returns false.
				bar.Max = 4;
				Assert.True(bar.Step());
				Assert.True(bar.Step());
				Bitmap map = Draw(bar);
				Assert.Equal(Picture, At(map, 0.5, 0.8));
				Assert.NotEqual(Picture, At(map, 0.5, 0.2));
				Assert.True(bar.Step());
				Assert.False(bar.Step());
				// More steps than pixels: one pixel a step, and the bar still ends.
				bar.Reset();
				// With 1000 steps and only 360 rows, 359 steps succeed and the 360th returns
				// false.
				bar.Max = 1000;
				for (int i = 1; i < 360; i++)
					Assert.True(bar.Step());
				Assert.False(bar.Step());
			}
		}

		[Fact]
		public void PixelProgressBarResetEmptiesTheBarAndStartsOver() {
			PixelProgressBar bar = new PixelProgressBar();
			using (Show(bar)) {
				bar.Max = 4;
				bar.Step();
				bar.Step();
				bar.Reset();
				Assert.NotEqual(Picture, At(Draw(bar), 0.5, 0.8));
				Assert.True(bar.Step());
				Bitmap map = Draw(bar);
				// One step out of 4 fills only the bottom quarter.
				Assert.Equal(Picture, At(map, 0.5, 0.9));
				Assert.NotEqual(Picture, At(map, 0.5, 0.6));
			}
		}

		[Fact]
		public void PixelProgressBarPaintsAndTakesTheSizeOfTheCallersPicture() {
			PixelProgressBar bar = new PixelProgressBar();
			using (Show(bar)) {
				Bitmap mine = new Bitmap(20, 100);
				using (Graphics g = Graphics.FromImage(mine))
					g.Clear(Color.Crimson);
				bar.ProgressImage = mine;
				bar.Max = 2;
				bar.Step();
				Bitmap map = Draw(bar);
				Assert.Equal(mine.Size, bar.Size);
				Assert.Equal(Color.Crimson.ToArgb(), At(map, 0.5, 0.8));
				Assert.NotEqual(Color.Crimson.ToArgb(), At(map, 0.5, 0.2));
				// A picture set before the bar is loaded stays.
				PixelProgressBar early = new PixelProgressBar();
				early.ProgressImage = mine;
				using (Show(early))
					Assert.Same(mine, early.ProgressImage);
			}
		}

		[Fact]
		public void PixelProgressBarIgnoresMaxWhileItHasNoPicture() {
			PixelProgressBar bar = new PixelProgressBar();
			// Max is set before Show, yet the bar still allows 399 steps, so this early Max has no
			// effect.
			bar.Max = 4;
			using (Show(bar)) {
				for (int i = 1; i < 400; i++)
					Assert.True(bar.Step());
				Assert.False(bar.Step());
			}
		}
	}
}
