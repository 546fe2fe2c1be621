/*
 * Wraps an Excel command bar that holds the add-in's buttons and popup menus. The create_menu and
 * create_button overloads add popups and buttons either to a command bar or to a popup, setting
 * caption, tooltip, grouping, visibility and enabled state. create_button also decides how to
 * attach images from the value returned by Connect.get_version. The click handlers forward to the
 * static CommonToolbar methods for the wizard, help, about, registration, licence, home page and
 * language switch. load_position and save_position copy placement between m_bar and the shared
 * UserSettings from Connect.get_settings, so both need m_bar to refer to an existing bar;
 * destroy_toolbar removes it.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using PelriRia.HTMLHelp;
using PelriRia.Tools;
using Office = Microsoft.Office.Core;
namespace PelriRia.TablesMaster
{
    /// <summary> Класс-обертка, предназначенный для работы с пользовательским интерфейсом приложения в Excel 2000/2003.
    /// Пользовательский интерфейс - панель инструментов, на которой расположены кнопки.
    /// </summary>
	class toolbar
	{
    	#region Переменные класса

    	/// <summary> Кнопка, открывающая мастер.
    	/// </summary>
		private Office.CommandBarButton m_btn_wizard;

    	/// <summary> Меню с описанием плагина и работы с ним.
    	/// </summary>
		private Office.CommandBarPopup m_bar_help;

    	/// <summary> Кнопка, открывающая справку.
    	/// </summary>
		private Office.CommandBarButton m_btn_help;

    	/// <summary> Кнопка, открывающая окно регистрации.
    	/// </summary>
		private Office.CommandBarButton m_btn_register;

    	/// <summary> Кнопка, открывающая окно с информацией о продукте.
    	/// </summary>
		private Office.CommandBarButton m_btn_about;

    	/// <summary> Кнопка, открывающая лицензионное соглашение.
    	/// </summary>
		private Office.CommandBarButton m_btn_license;

        /// <summary> Кнопка перехода на домашнюю страницу программы.
    	/// </summary>
		private Office.CommandBarButton m_btn_homepage;

    	/// <summary> Меню "Языки".
    	/// </summary>
		private Office.CommandBarPopup m_bar_langs;

        /// <summary> Кнопка, задающая английский язык.
    	/// </summary>
		private Office.CommandBarButton m_btn_en;

        /// <summary> Кнопка, задающая русский язык.
    	/// </summary>
        private Office.CommandBarButton m_btn_ru;
		#endregion

    	/// <summary>
    	/// Инициализирует новый экземпляр класса <see cref="T:PelriRia.TablesMaster.toolbar" />.
    	/// </summary>
		public toolbar()
		{
			// m_bar starts as null, and destroy_toolbar relies on that to skip deletion when no
			// bar exists.
			m_bar = null;
		}

    	/// <summary> Уничтожает панель инструментов.
    	/// </summary>
		public void destroy_toolbar()
		{
			// Delete removes the command bar from the host application. Calling it while m_bar is
			// null would throw, hence the check.
			if (m_bar != null)
				m_bar.Delete();
		}

		// сохранение и восстановление пользовательского положения панели инструментов

        /// <summary> Задает положение панели инструментов в соответствии с пользовательскими настройками.
        /// <seealso cref="T:PelriRia.TablesMaster.UserSettings" />
    	/// </summary>
		public void load_position()
		{
			// Settings come from the shared object held by Connect, so values read here are
			// whatever save_position or other code last stored there.
			UserSettings settings = Connect.get_settings();
			m_bar.Left = settings.Left;
			m_bar.Top = settings.Top;
			m_bar.Position = settings.Position;
			m_bar.RowIndex = settings.Row;
			// Visibility is applied last, after the bar has been placed by Left, Top, Position and
			// RowIndex.
			m_bar.Visible = settings.Visible;
		}

        /// <summary> Записывает положение панели инструментов в настройки пользователя.
        /// <seealso cref="T:PelriRia.TablesMaster.UserSettings" />
        /// </summary>
		public void save_position()
		{
			// Mirrors load_position field for field, so a bar saved and reloaded returns to the
			// same dock, row and coordinates.
			UserSettings settings = Connect.get_settings();
			settings.Left = m_bar.Left;
			settings.Top = m_bar.Top;
			settings.Position = m_bar.Position;
			settings.Row = m_bar.RowIndex;
			settings.Visible = m_bar.Visible;
			// Persists the settings immediately, passing false to save, unlike ChangeLang, which
			// calls save without arguments.
			settings.save(false);
		}

    	#region Состояние панели инструментов

    	/// <summary> Активирует или деактивирует элементы панели инструментов.
    	/// </summary>
    	/// <value> True, если панель инструментов активна.</value>
    	public bool Enabled
    	{
    		get { return enabled; }
    		// The assignment expression both stores the value in the enabled field and passes the
    		// same value to enable, so the getter always returns the last value set.
    		set { enable(enabled = value); }
    	}

    	/// <summary> Активирует или деактивирует элементы панели инструментов.
    	/// </summary>
    	/// <param name="enabled">True, если панель инструментов активна.</param>
    	private void enable(bool enabled)
    	{
    		foreach (Office.CommandBarControl c in m_bar.Controls)
    		{
    			c.Enabled = enabled;
    		}
    	}
    	#endregion

    	#region Функции создания панели инструментов
    	/// <summary> Создает панель инструментов: кнопку мастера и меню справки с меню языков.
    	/// </summary>
		public void create_toolbar()
		{
			m_bar = Connect.get_application().CommandBars.Add(Properties.Resources.ProductShortName,
				Office.MsoBarPosition.msoBarTop, false, true);
			m_btn_wizard = create_button(m_bar, Office.MsoButtonStyle.msoButtonIconAndCaption, true, Properties.Resources.ProductShortName,
				Properties.Resources.ScreenTip, picture(Properties.Resources.ProductIcon), null, true, false);
			m_btn_wizard.Click += wizard_click;
			m_bar_help = create_menu(m_bar, Properties.Resources.CmdBarHelp, Properties.Resources.CmdBarHelpDesc, true, true, true);
			m_btn_help = create_button(m_bar_help, Office.MsoButtonStyle.msoButtonIconAndCaption, true, Properties.Resources.CmdBarBtnHelp,
				Properties.Resources.CmdBarBtnHelp, picture(Properties.Resources.HelpIcon), null, true, false);
			m_btn_help.Click += help_click;
			m_btn_register = create_button(m_bar_help, Office.MsoButtonStyle.msoButtonIconAndCaption, !Connect.is_registered(), Properties.Resources.CmdBarRegister,
				Properties.Resources.CmdBarRegister, picture(Properties.Resources.RegisterIcon), null, true, true);
			m_btn_register.Click += register_click;
			m_btn_license = create_button(m_bar_help, Office.MsoButtonStyle.msoButtonIconAndCaption, true, Properties.Resources.CmdBarLicense,
				Properties.Resources.CmdBarLicense, picture(Properties.Resources.LicenseIcon), null, true, false);
			m_btn_license.Click += license_click;
			m_btn_homepage = create_button(m_bar_help, Office.MsoButtonStyle.msoButtonIconAndCaption, true, Properties.Resources.CmdBarHomepage,
				Properties.Resources.CmdBarHomepage, picture(Properties.Resources.InetPageIcon), null, true, false);
			m_btn_homepage.Click += homepage_click;
			m_bar_langs = create_menu(m_bar_help, Properties.Resources.CmdBarLang, Properties.Resources.CmdBarLangDesc, true, true, true);
			m_btn_en = create_button(m_bar_langs, Office.MsoButtonStyle.msoButtonCaption, true, Properties.Resources.CmdBarLangEn,
				Properties.Resources.CmdBarLangEn, null, null, true, false);
			m_btn_en.Tag = "tte_en";
			m_btn_en.Click += lang_en_click;
			m_btn_ru = create_button(m_bar_langs, Office.MsoButtonStyle.msoButtonCaption, true, Properties.Resources.CmdBarLangRu,
				Properties.Resources.CmdBarLangRu, null, null, true, false);
			m_btn_ru.Tag = "tte_ru";
			m_btn_ru.Click += lang_ru_click;
			m_btn_about = create_button(m_bar_help, Office.MsoButtonStyle.msoButtonIconAndCaption, true, Properties.Resources.CmdBarAbout,
				Properties.Resources.CmdBarAbout, picture(Properties.Resources.ProductIcon), null, true, true);
			m_btn_about.Click += about_click;
		}
		private static stdole.IPictureDisp picture(System.Drawing.Icon icon)
		{
			return CustomAxHost.GetIPictureDispFromImage(icon.ToBitmap());
		}
    	/// <summary> Создает меню на панели инструментов.
    	/// </summary>
    	/// <param name="bar">Панель инструментов, на которой создается меню.</param>
    	/// <param name="caption">Заголовок меню.</param>
    	/// <param name="tooltip">Подсказка при наведении.</param>
    	/// <param name="enabled">Указывает, является ли меню доступным и может ли оно принимать события пользовательского интерфейса.</param>
    	/// <param name="visible">Указывает, является ли меню видимым.</param>
    	/// <param name="begingroup">Указывает, следует ли отображать кнопку в начале группы.</param>
    	/// <returns>Объект типа <see cref="Office.CommandBarPopup" />, представляющий созданное меню.</returns>
    	private Office.CommandBarPopup create_menu(Office.CommandBar bar, string caption,
    	                                           string tooltip, bool enabled, bool visible,
    	                                           bool begingroup)
    	{
    		System.Collections.IEnumerator bar_enum = bar.Controls.GetEnumerator();
    		while (bar_enum.MoveNext())
    		{
    			if (bar_enum.Current is Office.CommandBarPopup)
    			{
    				if (((Office.CommandBarPopup) bar_enum.Current).Caption == caption)
    				{
    					return (Office.CommandBarPopup) bar_enum.Current;
    				}
    			}
    		}

    		// Controls.Add takes type, id, parameter, before and temporary. Type.Missing leaves
    		// id, parameter and position at their defaults, so the popup is appended at the end.
    		// Temporary set to false keeps the control after the application closes.
    		Office.CommandBarPopup menu =
    			(Office.CommandBarPopup)
    			bar.Controls.Add(Office.MsoControlType.msoControlPopup,
    			                 System.Type.Missing, System.Type.Missing, System.Type.Missing, false);

    		// The properties are applied after Add returns, so a new popup starts with the
    		// defaults of the host and only then takes the caller's values.
    		menu.Caption = caption;
    		menu.TooltipText = tooltip;
    		menu.BeginGroup = begingroup;
    		menu.Visible = visible;
    		menu.Enabled = enabled;

    		return menu;
    	}

        /// <summary> Создает меню в другом меню.
        /// </summary>
        /// <param name="bar">Внешнее меню.</param>
        /// <param name="caption">Заголовок меню.</param>
        /// <param name="tooltip">Подсказка при наведении.</param>
        /// <param name="enabled">Указывает, является ли меню доступным и может ли оно принимать события пользовательского интерфейса.</param>
        /// <param name="visible">Указывает, является ли меню видимым.</param>
        /// <param name="begingroup">Указывает, следует ли отображать кнопку в начале группы.</param>
        /// <returns>Объект типа <see cref="Office.CommandBarPopup" />, представляющий созданное меню.</returns>
        private Office.CommandBarPopup create_menu(Office.CommandBarPopup bar, string caption,
                                                   string tooltip, bool enabled, bool visible,
                                                   bool begingroup)
        {
            System.Collections.IEnumerator bar_enum = bar.Controls.GetEnumerator();
            while (bar_enum.MoveNext())
            {
                if (bar_enum.Current is Office.CommandBarPopup)
                {
                    if (((Office.CommandBarPopup)bar_enum.Current).Caption == caption)
                    {
                        return (Office.CommandBarPopup)bar_enum.Current;
                    }
                }
            }

            // Same as the command-bar overload, but the popup is added inside another popup, which
            // is how nested menus such as the language list are built.
            Office.CommandBarPopup menu =
            (Office.CommandBarPopup)
            bar.Controls.Add(Office.MsoControlType.msoControlPopup,
                             System.Type.Missing, System.Type.Missing, System.Type.Missing, false);

            menu.Caption = caption;
            menu.TooltipText = tooltip;
            menu.BeginGroup = begingroup;
            menu.Visible = visible;
            menu.Enabled = enabled;

            return menu;
        }

        /// <summary> Создает кнопку на панели инструментов.
        /// </summary>
        /// <param name="bar">Панель инструментов, на которой создается кнопка.</param>
        /// <param name="style">Стиль отображения кнопки <see cref="Office.MsoButtonStyle" />.</param>
        /// <param name="visible">Указывает, является ли кнопка видимой.</param>
        /// <param name="caption">Заголовок кнопки.</param>
        /// <param name="tooltip">Подсказка при наведении.</param>
        /// <param name="image">Изображение на кнопке.</param>
        /// <param name="image_mask">Маска для изображения</param>
        /// <param name="enabled">Указывает, является ли кнопка доступной и может ли она принимать события пользовательского интерфейса.</param>
        /// <param name="begingroup">Указывает, следует ли отображать кнопку в начале группы.</param>
        /// <returns>Объект типа <see cref="Office.CommandBarButton" />, представляющий созданную кнопку.</returns>
        private Office.CommandBarButton create_button(Office.CommandBar bar, Office.MsoButtonStyle style,
            bool visible, string caption, string tooltip, stdole.IPictureDisp image, stdole.IPictureDisp image_mask, bool enabled, bool begingroup)
		{
			System.Collections.IEnumerator bar_enum = bar.Controls.GetEnumerator();
			while (bar_enum.MoveNext())
			{
				if (bar_enum.Current is Office.CommandBarButton)
				{
					if(((Office.CommandBarButton)bar_enum.Current).Caption == caption)
					{
						return (Office.CommandBarButton)bar_enum.Current;
					}
				}
			}

			// Adds a plain button at the end of the bar with temporary set to false, so it
			// persists like the popups.
			Office.CommandBarButton button =
				(Office.CommandBarButton)
				bar.Controls.Add(Office.MsoControlType.msoControlButton,
				System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
			
			button.Visible = visible;
			button.Caption = caption;
			button.TooltipText = tooltip;

			// The style set here can be replaced further down when images cannot be attached for
			// this host version.
			button.Style = style;
			button.BeginGroup = begingroup;
			button.Enabled = enabled;

			// The version is read on every button creation, not cached, so each button follows the
			// current value from Connect.
			int ver = Connect.get_version();

			// For a negative version or the values 10 and 11, images are attached through Picture
			// and Mask. For any other version they are not, and the style is adjusted instead.
			if(ver < 0 || ver == 10 || ver == 11)
			{
				if (image != null)
				{
					// Picture and Mask are set by name through InvokeMemberHelper rather than
					// through typed properties. Each is set only when supplied, so a null image or
					// mask leaves that property untouched.
					InvokeMemberHelper.SetPropertyInternational(button, "Picture", image);
				}

				if (image_mask != null)
				{
					InvokeMemberHelper.SetPropertyInternational(button, "Mask", image_mask);
				}
			}
			else
			{
				// When both images are given but cannot be attached, the button is forced to show
				// its caption only. With only one image given, the caller's style stays.
				if (image != null && image_mask != null) button.Style = Office.MsoButtonStyle.msoButtonCaption;
			}
			return button;
		}

        /// <summary> Создает кнопку в другом меню.
        /// </summary>
        /// <param name="bar">Меню, в котором создается кнопка.</param>
        /// <param name="style">Стиль отображения кнопки <see cref="Office.MsoButtonStyle" />.</param>
        /// <param name="visible">Указывает, является ли кнопка видимой.</param>
        /// <param name="caption">Заголовок кнопки.</param>
        /// <param name="tooltip">Подсказка при наведении.</param>
        /// <param name="image">Изображение на кнопке.</param>
        /// <param name="image_mask">Маска для изображения</param>
        /// <param name="enabled">Указывает, является ли кнопка доступной и может ли она принимать события пользовательского интерфейса.</param>
        /// <param name="begingroup">Указывает, следует ли отображать кнопку в начале группы.</param>
        /// <returns>Объект типа <see cref="Office.CommandBarButton" />, представляющий созданную кнопку.</returns>
        private Office.CommandBarButton create_button(Office.CommandBarPopup bar, Office.MsoButtonStyle style,
            bool visible, string caption, string tooltip, stdole.IPictureDisp image, stdole.IPictureDisp image_mask, bool enabled, bool begingroup)
        {
            System.Collections.IEnumerator bar_enum = bar.Controls.GetEnumerator();
            while (bar_enum.MoveNext())
            {
                if (bar_enum.Current is Office.CommandBarButton)
                {
                    if (((Office.CommandBarButton)bar_enum.Current).Caption == caption)
                    {
                        return (Office.CommandBarButton)bar_enum.Current;
                    }
                }
            }

            // Same creation steps as the command-bar overload, used for buttons inside a popup
            // menu.
            Office.CommandBarButton button =
                (Office.CommandBarButton)
                bar.Controls.Add(Office.MsoControlType.msoControlButton,
                System.Type.Missing, System.Type.Missing, System.Type.Missing, false);

            button.Visible = visible;
            button.Caption = caption;
            button.TooltipText = tooltip;
            button.Style = style;
            button.BeginGroup = begingroup;
            button.Enabled = enabled;

            // The same version rule applies as for buttons placed directly on the bar.
            int ver = Connect.get_version();

            if (ver < 0 || ver == 10 || ver == 11)
            {
                if (image != null)
                {
                    InvokeMemberHelper.SetPropertyInternational(button, "Picture", image);
                }

                if (image_mask != null)
                {
                    InvokeMemberHelper.SetPropertyInternational(button, "Mask", image_mask);
                }
            }
            else
            {
                // As in the other overload, the caption-only style is forced only when both
                // picture and mask were passed.
                if (image != null && image_mask != null) button.Style = Office.MsoButtonStyle.msoButtonCaption;
            }
            return button;
        }
		#endregion

    	#region Обработчики события нажатия кнопок меню

    	/// <summary> Открывает мастер в отдельном окне.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
        private void wizard_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// The thread culture is set before the wizard form is built, so its resources load in
			// the chosen language.
			Connect.set_thread_culture();
			// The button is reset to its raised state before the blocking wizard call.
			m_btn_wizard.State = Office.MsoButtonState.msoButtonUp;
			// CommonToolbar.Wizard shows the form modally, so this line returns only after the
			// user closes the wizard. m_wizard then holds the closed form.
			m_wizard = CommonToolbar.Wizard();
			// Setting the ref parameter to true cancels the control's default action after this
			// handler runs.
			cancel_default = true;
		}

    	/// <summary> Открывает окно справки.
    	/// </summary>
    	/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
    	/// <param name="cancel_default">Отменяет действие кнопки по умолчанию.</param>
    	private void help_click(Office.CommandBarButton button, ref bool cancel_default)
    	{
    		// The toolbar passes itself as the owner of the help topic. CommonToolbar.Help opens
    		// the introduction topic.
    		CommonToolbar.Help(this);
    	}

    	/// <summary> Открывает окно с информацией о продукте.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
		private static void about_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// The About dialog is modal, and CommonToolbar.About sets the thread culture first, so
			// this handler does not.
			CommonToolbar.About();
		}

    	/// <summary> Открывает окно регистрации.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
		private static void register_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// CommonToolbar.Register shows the dialog modally and calls Connect.Invalidate after
			// it closes.
			CommonToolbar.Register();
		}

    	/// <summary> Открывает лицензионное соглашение.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
		private void license_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// Opens the licence topic with the toolbar as owner, the same path as the licence
			// action on the finish page.
			CommonToolbar.License(this);
		}

    	/// <summary> Открывает домашнюю страницу продукта.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
		private static void homepage_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// The page address is chosen from the current UI language inside
			// CommonToolbar.Homepage.
			CommonToolbar.Homepage();
		}

    	/// <summary> Обрабатывает событие выбора английского языка для интерфейса программы.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
		private void lang_en_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// The button's Tag carries the language tag. ChangeLang keeps it as is if it has at
			// most two characters and otherwise takes the code from its fifth character.
			CommonToolbar.ChangeLang(m_btn_en.Tag);
		}

    	/// <summary> Обрабатывает событие выбора русского языка для интерфейса программы.
        /// </summary>
		/// <param name="button">Кнопка интерфейса пользователя, вызвавшая событие.</param>
		private void lang_ru_click(Office.CommandBarButton button, ref bool cancel_default)
		{
			// Uses the same Tag convention as the English button. Nothing is saved when the tag
			// already matches the current UI language.
			CommonToolbar.ChangeLang(m_btn_ru.Tag);
		}
		#endregion

    	#region Переменные класса

        /// <summary>
        /// Панель инструментов, на которой расположены кнопки.
        /// </summary>
    	private Office.CommandBar m_bar;
    	/// <summary>
    	/// Backing field for Enabled. It holds the last value assigned and is false until the
    	/// setter is first called.
    	/// </summary>
    	private bool enabled;

        /// <summary>
        /// Форма, в которой расположен мастер.
        /// </summary>
    	private System.Windows.Forms.Form m_wizard;

    	#endregion
	}
}
