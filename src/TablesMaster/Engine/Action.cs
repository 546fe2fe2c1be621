/*
 * Base for table actions that run over an Excel range with a progress bar, where subclasses supply
 * run and get_name. It offers a wrapper that turns screen updating off, two helpers that
 * fingerprint a row from chosen columns, and an undo step. Undo clears the output range and,
 * depending on flags a subclass sets together with saved_range, deletes the created sheet or
 * closes the created workbook.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using PelriRia.TablesMaster.Design;
using PelriRia.TablesMaster.Utils;
using System.Collections.Generic;

namespace PelriRia.TablesMaster.Engine {
	abstract class Action {
		public abstract string run(Excel.Range range, ProgressBar progress, placement place, ActionParams param);
		public abstract string get_name();

		/// <summary>
		/// Runs work with screen updating off, and turns it back on even if work throws.
		/// </summary>
		protected static string with_screen_off(Func<string> work) {
			ExcelHelper.update_screen(false);
			try {
				return work();
			} finally {
				ExcelHelper.update_screen(true);
			}
		}

		/// <summary>
		/// Keeps only the low 8 bits of each UTF-16 char; for example, 'A' (65) becomes byte 65.
		/// </summary>
		private byte[] get_bytes(string s) {
			char[] t = s.ToCharArray();
			byte[] mas = new byte[t.Length];
			for(int i = 0; i < t.Length; i++)
				mas[i] = (byte)t[i];
			return mas;
		}
		protected uint hash(Excel.Range rangeTable, int row, int[] columns) {
			// With a single key column, the cell value's own hash code is used; an empty cell has
			// a null Value2, so the call throws and the hash is 0.
			if(columns.Length == 1) {
				try {
					return (uint)((Excel.Range)rangeTable.Cells[row, columns[0]]).Value2.GetHashCode();
				} catch {
					return 0;
				}
			} else {
				// With several columns, CRC32 is chained over each cell's text starting from 0, so
				// column order changes the result; cells that throw are skipped.
				uint g = 0;
				for(int i = 0; i < columns.Length; i++) {
					string t;
					try {
						t = ((Excel.Range)rangeTable.Cells[row, columns[i]]).Value2.ToString();
					} catch {
						continue;
					}
					g = CRC32.CRC32x(g, get_bytes(t));
				}
				return g;
			}
		}
		/// <summary>
		/// Cells that throw are left out, so rows whose readable cells hold the same text produce
		/// the same hash.
		/// </summary>
		protected CustomHash get_hash(Excel.Range rangeTable, int row, int[] columns) {
			List<string> lst = new List<string>();
			for(int i = 0; i < columns.Length; i++) {
				string t;
				try {
					t = ((Excel.Range)rangeTable.Cells[row, columns[i]]).Value2.ToString();
				} catch {
					continue;
				}
				lst.Add(t);
			}
			return HashGenerator.GetHashData(lst.ToArray());
		}

		protected Excel.Range saved_range;
		protected bool delete_worksheet = false;
		protected bool delete_workbook = false;

		protected void undo(Excel.Range range, bool delete_workbook, bool delete_worksheet) {
			Excel.Application app = Connect.get_application();
			range.Clear();
			// Alerts are suppressed so the sheet delete and workbook close run without prompts,
			// then restored to the user's prior setting.
			bool da = app.DisplayAlerts;
			app.DisplayAlerts = false;
			if(delete_worksheet)
				range.Worksheet.Delete();
			if(delete_workbook)
				(range.Worksheet.Parent as Excel.Workbook).Close(false, false, Type.Missing);
			app.DisplayAlerts = da;
		}

		public virtual void undo() {
			undo(saved_range, delete_workbook, delete_worksheet);
		}
	}
}
