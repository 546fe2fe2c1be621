using System;
using System.Windows.Forms;

namespace PelriRia.TablesMaster.Design {
	/// <summary>
	/// Rescales a caller-supplied position in min..max to percent steps on the bar, whose range is
	/// set to 0..100.
	/// </summary>
	internal class ProgressBar {
		private System.Windows.Forms.ProgressBar progress;
		private Form form;

		public delegate void SetProgressBarPosCallback(int pos);

		private DateTime start_time;

		private int min;
		private int max;
		private int pos;
		private int curr_pos;
		private int step;

		public ProgressBar(Form form, System.Windows.Forms.ProgressBar progress, int min, int max) {
			this.form = form;
			this.progress = progress;
			this.min = min;
			this.max = max;
			progress.Minimum = 0;
			progress.Maximum = 100;
		}

		public ProgressBar(Form form, System.Windows.Forms.ProgressBar progress)
			: this(form, progress, 0, 100) {}

		public void set_pos(int pos) {
			this.pos = pos;
			refresh();
		}

		public TimeSpan elapsed_time() {
			DateTime t = DateTime.Now;
			return t - start_time;
		}

		public void set_finish() {
			set_pos(max);
		}

		private void setpos(int pos) {
			progress.Value = pos;
			Application.DoEvents();
		}

		/// <summary>
		/// Position 0 (or the first position given) restarts timing, empties the bar and recomputes
		/// the step; a range under 100 gives step 1, so pos - min is used unscaled.
		/// </summary>
		private void refresh() {
			if(pos == 0 || step == 0) {
				start_time = DateTime.Now;
				step = (max - min) / 100;
				if(step == 0)
					step++;
				curr_pos = 0;
				setpos(0);
			}
			int new_pos = (pos - min) / step;
			// Only forward moves repaint, capped at 100; e.g. min 0, max 5000 gives step 50, pos
			// 2500 shows 50.
			if(new_pos > curr_pos) {
				curr_pos = new_pos;
				if(curr_pos > 100)
					curr_pos = 100;
				setpos(curr_pos);
			}
		}
	}
}
