/*
 * Holds the toolbar's placement, visibility, preprocess flag and UI culture, stored under a
 * per-user registry key. The constructor loads at once. When the key is missing, load fills in
 * defaults and returns false, and the key is only created when save runs. Save writes each field
 * as a DWORD and, on request, the culture as a lowercase two-letter language name, which load
 * turns back into a CultureInfo.
 */
using System;
using Microsoft.Win32;
using System.Globalization;
using Office = Microsoft.Office.Core;

namespace PelriRia.TablesMaster {
	public class UserSettings {

		private const string m_regpath = @"Software\Office Assistance\Tables Transformer";

		private int m_window_left;
		private int m_window_top;
		private Office.MsoBarPosition m_window_position;
		private int m_window_row_idx;
		private bool m_window_visible;
		private bool m_need_preprocess_window;
		private CultureInfo m_culture;

		public UserSettings() {
			load();
		}

		public bool load() {
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(m_regpath);
			if(rk != null) {
				// These casts rely on the values being stored as DWORDs, as save writes them; a
				// value of another registry kind would make the unboxing cast throw.
				m_window_left = (int)rk.GetValue("bar_left", 0);
				m_window_top = (int)rk.GetValue("bar_top", 0);
				m_window_position = (Office.MsoBarPosition)rk.GetValue("bar_pos", Office.MsoBarPosition.msoBarTop);
				m_window_row_idx = (int)rk.GetValue("bar_row", 0);
				// Booleans are saved as DWORD 1 or 0, so they come back as int and are converted
				// here.
				m_window_visible = Convert.ToBoolean(rk.GetValue("bar_visible", true));
				m_need_preprocess_window = Convert.ToBoolean(rk.GetValue("preprocess_window", true));
				string culture = rk.GetValue("culture", "en").ToString();
				m_culture = new CultureInfo(culture);
				rk.Close();
				return true;
			} else {
				Connect.get_application();
				m_culture = new CultureInfo("en");
				m_window_left = 0;
				m_window_top = 0;
				// The first-run row index is 1.
				m_window_row_idx = 1;
				m_window_position = Office.MsoBarPosition.msoBarTop;
				m_window_visible = true;
				m_need_preprocess_window = true;
				return false;
			}
		}

		public bool save(bool culture) {
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(m_regpath);
			if(rk != null) {
				rk.SetValue("bar_left", m_window_left, RegistryValueKind.DWord);
				rk.SetValue("bar_top", m_window_top, RegistryValueKind.DWord);
				rk.SetValue("bar_pos", m_window_position, RegistryValueKind.DWord);
				rk.SetValue("bar_row", m_window_row_idx, RegistryValueKind.DWord);
				rk.SetValue("bar_visible", m_window_visible, RegistryValueKind.DWord);
				rk.SetValue("preprocess_window", m_need_preprocess_window, RegistryValueKind.DWord);
				if(culture) {
					// An en-US culture is saved as "en", so the region is dropped and the next
					// load restores a neutral culture.
					rk.SetValue("culture", m_culture.TwoLetterISOLanguageName.ToLower(), RegistryValueKind.String);
				}
				rk.Close();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Saves everything, including the culture.
		/// </summary>
		public bool save() {
			return save(true);
		}

		public int Left {
			get { return m_window_left; }
			set { m_window_left = value; }
		}

		public int Top {
			get { return m_window_top; }
			set { m_window_top = value; }
		}

		public Office.MsoBarPosition Position {
			get { return m_window_position; }
			set { m_window_position = value; }
		}

		public int Row {
			get { return m_window_row_idx; }
			set { m_window_row_idx = value; }
		}

		public bool Visible {
			get { return m_window_visible; }
			set { m_window_visible = value; }
		}

		public bool NeedPreprocessPage {
			get {
				return true;
			}
		}

		public CultureInfo Culture {
			get { return m_culture; }
			set { m_culture = value; }
		}
	}
}
