/*
 * Static entry points shared by the toolbar, the ribbon and the wizard pages. The wizard, About
 * and Register dialogs are shown modally. Help and licence open topics by number through
 * Helper.ShowTopic under the product name. The home page and language switch depend on the
 * thread's current UI culture. Wizard, About and Register set the UI culture before building their
 * forms so each dialog loads resources in the chosen language.
 */
using System;
using System.Windows.Forms;
using PelriRia.TablesMaster.Engine;
using PelriRia.TablesMaster.Design;
using PelriRia.Synthesis;
using PelriRia.HTMLHelp;
using Excel_Utilities;
using System.Globalization;
using System.ComponentModel;

namespace PelriRia.TablesMaster
{
    /// <summary> Общий класс предназначенный для вызова таких окон как: <see cref="frmWizard" />,
    /// <see cref="About" /> и <see cref="Register" />.
    /// </summary>
	public static class CommonToolbar
	{
        /// <summary> Идентификаторы документации, открываемой из справочной системы.
        /// </summary>
		public enum eHtmls
		{
			/// <summary> Ввендение.
			/// </summary>
			IDH_INTRO = 101,

			/// <summary> Лицензионное соглашение.
			/// </summary>
			IDH_LICENSE = 102,

			/// <summary> Техническая поддержка.
			/// </summary>
			IDH_SUPPORT = 103,

			/// <summary> Домашняя страница продукта.
			/// </summary>
			IDH_WEBSITE = 104,

			/// <summary> Что нового.
			/// </summary>
			IDH_WHATSNEW = 105,

			/// <summary> Окно регистрации.
			/// </summary>
			IDH_REGISTRATION = 106,

            /// <summary>
            /// These topic numbers are passed as int to Helper.ShowTopic through the Help overload
            /// that takes an eHtmls value.
            /// </summary>
            IDH_UNION = 201,
            IDH_DIV_STRINGS = 202,
            IDH_DIV_UNIQUE = 203,
            IDH_DIVISION = 204,
            IDH_SV_TABLE = 205,
            IDH_WORK = 206,
            IDH_UNION_METHODS = 207,
		}

		/// <summary>
		/// The product name is sent with every topic request, by both Help overloads and by
		/// License.
		/// </summary>
		static readonly string product = "TablesMaster";

        /// <summary> Открывает окно мастера.
        /// </summary>
        /// <returns>Возвращает <see cref="frmWizard" />.</returns>
		public static Form Wizard()
		{
			UserSettings settings = Connect.get_settings();
			// The culture is applied before frmWizard is constructed, because a form reads its
			// localized resources when it is built.
			System.Threading.Thread.CurrentThread.CurrentUICulture = settings.Culture;
			frmWizard wizard = new frmWizard();

			// ShowDialog blocks until the wizard closes, so the returned form is always one that
			// has already been closed.
			wizard.ShowDialog();

			return wizard;
		}

        /// <summary> Открывает домащнюю страницу продукта.
        /// </summary>
		public static void Homepage()
		{
            // The two-letter language name is lowercased before comparison, so only a culture
            // whose language is "ru" selects the localized page.
            string hp = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru" ? "http://www.vendor.example/ru/excel/tables_transformer/?dstr" : "http://www.vendor.example/excel/tables_transformer/?dstr";
			System.Diagnostics.Process.Start(hp);
		}

        /// <summary> Открывает окно с информацией о продукте.
        /// </summary>
		public static void About()
		{
			Connect.set_thread_culture();
			About a = new About();
			a.ShowDialog();
			a.Dispose();
		}

        /// <summary> Открывает окно регистрации.
        /// </summary>
		public static void Register()
		{
			Connect.set_thread_culture();
			Register r = new Register();
			r.ShowDialog();
			r.Dispose();
			// Invalidate runs only after the modal registration dialog has closed.
			Connect.Invalidate();
		}

        /// <summary> Открывает справочную систему.
        /// </summary>
        /// <param name="o">Отправитель команды.</param>
		public static void Help(object o)
		{
			Helper.ShowTopic(o, product, (int)eHtmls.IDH_INTRO);
		}

        /// <summary> Открывает справочную систему.
        /// </summary>
        /// <param name="o">Отправитель команды.</param>
        /// <param name="idx">Идентификатор документации.</param>
        public static void Help(object o, eHtmls idx)
		{
			Helper.ShowTopic(o, product, (int)idx);
		}

        /// <summary> Открывает лицензионное соглашение.
        /// </summary>
        /// <param name="o">Отправитель команды.</param>
		public static void License(object o)
		{
			Helper.ShowTopic(o, product, (int)eHtmls.IDH_LICENSE);
		}

        /// <summary> Изменяет язык интерфейса программы
        /// </summary>
        /// <param name="lang_tag">Тег языка; если он длиннее двух символов, код языка берется с пятого символа.</param>
        public static void ChangeLang(string lang_tag)
        {
            // Tags longer than two characters are cut from index 4, so a six-character tag yields
            // its last two characters. A tag must then be at least four characters long for
            // Substring to succeed.
            string tag = lang_tag.Length > 2 ? lang_tag.Substring(4) : lang_tag;

            // The comparison ignores case, so a tag matching the current UI language changes
            // nothing and shows no message.
            if (String.Compare(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, tag, true) != 0)
            {
                UserSettings settings = Connect.get_settings();
                CultureInfo current_culture = settings.Culture;

                // The new culture is written to storage by save. The in-memory settings are then
                // restored, so the running session keeps its old language until the add-in is
                // reloaded, as the message asks.
                settings.Culture = CultureInfo.CreateSpecificCulture(tag);
                settings.save();
                settings.Culture = current_culture;
                Connect.Invalidate();

                MessageBox.Show(Properties.Resources.LangChange, Properties.Resources.ProductShortName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
	}
}
