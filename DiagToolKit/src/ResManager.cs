/*
 * Serves localized user-interface text for Chinese, Russian and English from in-memory tables
 * keyed by resource id. Each table is built once by a static field initializer when the class is
 * first used. A private property points at whichever table is active. SetCurrentUICulture picks
 * that table from a culture name, GetString reads from it, and GetCurrentUICulture maps it back to
 * a culture. SetCurrentUICulture has to run before the first GetString call, because until then
 * the active table is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace DiagToolKit
{
    /// <summary>
    /// Holds only static state, so one language choice applies to the whole process. A call to
    /// SetCurrentUICulture from anywhere changes what every later GetString call returns.
    /// </summary>
    public static class ResManager
    {
        /// <summary>
        /// The three tables are initialized in declaration order when the type is first used. No
        /// Init method reads another table, so that order does not matter. Dictionary collection
        /// initializers call Add, so a repeated key in any table would throw during type
        /// initialization and leave the class unusable.
        /// </summary>
        static Dictionary<string, string> resourcesch = InitChResources();
        static Dictionary<string, string> resourcesen = InitEnResources();
        static Dictionary<string, string> resourcesru = InitRuResources();

        /// <summary>
        /// Refers to one of the three tables above, never a copy, which is what lets
        /// GetCurrentUICulture identify the language by reference comparison. It starts out null
        /// and is assigned only in SetCurrentUICulture.
        /// </summary>
        static Dictionary<string, string> CurResources { get; set; }

        /// <summary>
        /// Returns the active language's text for id, or String.Empty when id is not a key of that
        /// table. An unknown or misspelled id therefore shows up as blank text rather than an
        /// exception. A null id also yields String.Empty, since List.Contains accepts null.
        /// </summary>
        public static string GetString(String id)
        {
            // Copies the keys into a new list on every call and searches it linearly, so each
            // lookup costs time in proportion to the table size. CurResources must already be set,
            // or reading Keys throws NullReferenceException.
            List<string> lstKeys = CurResources.Keys.ToList();
            // Matching is ordinal and case-sensitive, the default for both List.Contains and the
            // Dictionary indexer, so "ids_diag_save" does not find "IDS_DIAG_SAVE".
            if (lstKeys.Contains(id))
            { return CurResources[id]; }
            else
            { return String.Empty; }
        }

        /// <summary>
        /// Chooses the table by exact comparison of culture.Name, so only the specific names zh-CN
        /// and ru-RU select Chinese and Russian. A neutral or regional variant such as zh, zh-TW or
        /// ru falls through to English. Only this class's table changes; the thread's culture
        /// settings are left as they are. culture must not be null, since Name is read
        /// unconditionally.
        /// </summary>
        public static void SetCurrentUICulture(CultureInfo culture)
        {
            if (culture.Name == "zh-CN")
            {
                CurResources = resourcesch;
            }
            else if (culture.Name == "ru-RU")
            {
                CurResources = resourcesru;
            }
            else
            {
                // Every other name, such as en-US, en-GB or fr-FR, lands here, which makes English
                // the fallback language.
                CurResources = resourcesen;
            }
        }

        /// <summary>
        /// Reverses SetCurrentUICulture by checking which table CurResources references, and
        /// returns a new CultureInfo on each call. The mapping is lossy: after SetCurrentUICulture
        /// with fr-FR, this returns en-US, not fr-FR.
        /// </summary>
        public static CultureInfo GetCurrentUICulture()
        {
            // Reference comparison is enough here because CurResources is only ever assigned one
            // of the three static tables.
            if (CurResources == resourcesch)
            {
                return new CultureInfo("zh-CN");
            }
            else if (CurResources == resourcesru)
            {
                return new CultureInfo("ru-RU");
            }
            else
            {
                // Reached both for the English table and while CurResources is still null. Before
                // any SetCurrentUICulture call this therefore reports en-US, even though GetString
                // cannot yet return text.
                return new CultureInfo("en-US");

            }
        }


       /// <summary>
       /// Builds the English table, which SetCurrentUICulture also uses for every culture other
       /// than zh-CN and ru-RU. Some values are composite format strings. For example,
       /// IDS_DB_TIME_REMAINING holds {0} and {1}, so String.Format with 5 and the IDS_DB_MINUTE
       /// text gives "The remaining time is about 5 Minute". A call with fewer arguments than
       /// placeholders throws FormatException.
       /// </summary>
       static Dictionary<string, string> InitEnResources()
        {
            // A key present in another table but absent here makes GetString return String.Empty
            // only while English is active, so a new id has to be added to all three Init methods.
            return new Dictionary<string, string>()
			{			{"IDS_DIAG_LANGSWITH",
				"Change Language"},			{"IDS_DIAG_SERVICETOOLKIT",
				"Service Auxiliary Tools"},			{"IDS_DIAG_SAVESUCCESS",
				"Saved successfully!"},			{"IDS_DIAG_PLZSELECTLANG",
				"Language of Screen Display"},			{"IDS_DIAG_SAVE",
				"Save"},			{"IDS_DIAG_USER_LOGIN",
				"Login"},			{"IDS_DIAG_USER_NAME",
				"User ID"},			{"IDS_DIAG_PASSWORD",
				"Password"},			{"IDS_DIAG_SURE",
				"OK"},			{"IDS_DIAG_CANCEL",
				"Cancel"},			{"IDS_DIAG_ACCOUNT_INVALID",
				"Invalid user ID. Please enter another one!"},			{"IDS_DIAG_PSW_INVALID",
				"Invalid password. Please enter another one!"},			{"IDS_DIAG_INVALID_USERS",
				"Invalid username or no authority for use."},			{"IDS_EXIT_SYSTEM",
				"Exit"},			{"IDS_SET_SAVE_CURRENT_SETTRING",
				"Save current settings?"},			{"IDS_INVALID_INPUT",
				"Invalid entry!"},			{"IDS_DB_MAINTAIN",
				"Database Maintenance"},			{"IDS_AUTO_BACKUP_DATABASE",
				"Timed Backup of the Database"},			{"IDS_AUTO_BACKUP_DATABASE_FREQUENCY",
				"Back up Every"},			{"IDS_DAYS",
				"Day(s)"},			{"IDS_AUTO_BACKUP_TIME",
				"Time for Backup"},			{"IDS_SERVER_ABNORMAL",
				"Service application error. Please re-install or contact our service!"},			{"IDS_DIAG_MODESWITCH",
				"Change Mode"},			{"IDS_DIAG_MODE",
				"Mode"},			{"IDS_DIAG_NO_EXHIBITMODE",
				"No Exhibit Mode"},			{"IDS_DIAG_8000_EXHIBITMODE",
				"Exhibit CAL8000 Mode"},			{"IDS_DIAG_6000_EXHIBITMODE",
				"Exhibit 6000 Mode"},			{"IDS_DB_AUTO_OPTIMIZE",
				"Database Auto Optimization"},			{"IDS_SET_TIP_CAPTION_HINT",
				"Prompt"},			{"IDS_DB_DO_REPAIR",
				"This operation will restore the database, continue?"},			{"IDS_DB_DO_FACTORY_REPAIR",
				"This operation will restore the database to the factory-setting. The historical sample data will be lost, continue?"},			{"IDS_DB_REPAIR",
				"Repair Database"},			{"IDS_DB_FACTORY_REPAIR",
				"Restore Database to Factory Setting"},			{"IDS_DB_REPAIR_TIP",
				"Please try to \"Repair Database\"first. If it does not work, and then perform\"Restore Database to Factory Setting\"."},			{"IDS_DB_VACUUM",
				"Vacuuming database, please wait......"},			{"IDS_DB_REPAIRING",
				"Repairing the database, please wait......"},			{"IDS_DO_OK",
				"Successfully performed."},			{"IDS_DO_FAIL",
				"Failed performed."},			{"IDS_DB_MANUAL_BACKUP_INVALID_PATH",
				"Manual backup path is invalid"},			{"IDS_DB_AUTO_BACKUP_RULE_SAVE_SUCCESS",
				"The automated backup policy is saved successfully!"},			{"IDS_DB_BACKUP_DISK_NO_ENOUPH_SPACE",
				"Insufficient disk space. Please choose another backup path!"},			{"IDS_DB_CHOOSE_BACKUP_PATH",
				"Please choose the targeted backup path"},			{"IDS_DB_CHOOSE_BACKUP_FOR_RECOVER",
				"Please choose backup for recovery"},			{"IDS_DB_CHOOSED_INVALID_BACKUP",
				"The current selected folder is not a valid database backup"},			{"IDS_DB_BACKUP_LACK_FILE",
				"The backup file is incomplete."},			{"IDS_DB_RECOVER_CONFIRM",
				"Are you sure you want to recover the database? The data from the recovery time point to the present will be lost during recovery!"},			{"IDS_DB_RECOVER",
				"Database recovery"},			{"IDS_DB_VERSION_INVALID",
				"The database version in the currently selected backup time point is higher than the database version in the server. The recovery operation cannot be performed."},			{"IDS_DB_BACKUP_TEMPORARY",
				"Creating temporary backup for current database"},			{"IDS_DB_BACKUP_TEMPORARY_FAIL",
				"Creating temporary backup failed!"},			{"IDS_DB_CLOSING_SERVICE",
				"Shutting down server program...."},			{"IDS_DB_SECOND",
				"Second"},			{"IDS_DB_MINUTE",
				"Minute"},			{"IDS_DB_TIME_REMAINING",
				"The remaining time is about {0} {1}"},			{"IDS_DB_RECOVER_SUCCESS",
				"Database is recovered from backup {0} successfully"},			{"IDS_DB_RECOVER_SUCCESS_NULL_TIME",
				"you chosen"},			{"IDS_DB_RECOVER_ROLLBACK",
				"Recovery operation failed. Rolling back..."},			{"IDS_DB_RECOVER_TIME_CALCULATION",
				"Calculating recovery time"},			{"IDS_DB_RECOVER_FAILED",
				"Recovery operation failed！"},			{"IDS_DB_AUTO_BACKUP",
				"Automated backup"},			{"IDS_DB_MANUAL_BACKUP",
				"Manual backup"},			{"IDS_BACKUP",
				"Backup"},			{"IDS_RECOVER",
				"Recover"}};
        }

        /// <summary>
        /// Builds the Chinese table selected by zh-CN. Its entries are in a different order from
        /// the English table, which has no effect on lookup. Here IDS_DB_TIME_REMAINING has no
        /// space between {0} and {1}, so a formatted result runs the number and the unit together.
        /// </summary>
        static Dictionary<string, string> InitChResources()
        {
            return new Dictionary<string, string>()
			{			{"IDS_DIAG_LANGSWITH",
				"语言切换"},			{"IDS_DIAG_SERVICETOOLKIT",
				"用服辅助工具"},			{"IDS_DIAG_SAVESUCCESS",
				"保存成功！"},			{"IDS_DIAG_PLZSELECTLANG",
				"界面语言"},			{"IDS_DIAG_SAVE",
				"保存"},			{"IDS_DIAG_ACCOUNT_INVALID",
				"用户名无效，请重新输入!"},			{"IDS_DIAG_PSW_INVALID",
				"密码无效，请重新输入!"},			{"IDS_DIAG_INVALID_USERS",
				"用户名无效或该用户无使用权限"},			{"IDS_DIAG_CANCEL",
				"取消"},			{"IDS_DIAG_SURE",
				"确定"},			{"IDS_DIAG_PASSWORD",
				"密码"},			{"IDS_DIAG_USER_NAME",
				"用户名"},			{"IDS_DIAG_USER_LOGIN",
				"登录"},			{"IDS_EXIT_SYSTEM",
				"退出"},			{"IDS_SET_SAVE_CURRENT_SETTRING",
				"是否保存当前设置？"},			{"IDS_INVALID_INPUT",
				"输入无效！"},			{"IDS_DB_MAINTAIN",
				"数据库维护"},			{"IDS_AUTO_BACKUP_DATABASE",
				"定时备份数据库"},			{"IDS_AUTO_BACKUP_DATABASE_FREQUENCY",
				"备份间隔"},			{"IDS_DAYS",
				"天"},			{"IDS_AUTO_BACKUP_TIME",
				"备份时间点"},			{"IDS_SERVER_ABNORMAL",
				"服务程序异常，请尝试重新安装或联系用服!"},			{"IDS_DIAG_MODESWITCH",
				"模式切换"},			{"IDS_DIAG_MODE",
				"模式"},			{"IDS_DIAG_NO_EXHIBITMODE",
				"非展览模式"},			{"IDS_DIAG_8000_EXHIBITMODE",
				"CAL8000展览模式"},			{"IDS_DIAG_6000_EXHIBITMODE",
				"6000展览模式"},			{"IDS_DB_AUTO_OPTIMIZE",
				"数据库自动优化"},			{"IDS_SET_TIP_CAPTION_HINT",
				"提示"},			{"IDS_DB_DO_REPAIR",
				"即将执行数据库修复，请确认是否继续？"},			{"IDS_DB_DO_FACTORY_REPAIR",
				"即将执行恢复出厂数据库，历史样本数据将会丢失，请确认是否继续？"},			{"IDS_DB_REPAIR",
				"修复数据库"},			{"IDS_DB_FACTORY_REPAIR",
				"恢复出厂数据库"},			{"IDS_DB_REPAIR_TIP",
				"请优先尝试“修复数据库”，若仍不能正常使用，请执行“恢复出厂数据库”。"},			{"IDS_DB_VACUUM",
				"正在进行数据库整理，请稍候……"},			{"IDS_DB_REPAIRING",
				"正在修复数据库，请稍候……"},			{"IDS_DO_OK",
				"执行成功"},			{"IDS_DO_FAIL",
				"执行失败"},			{"IDS_DB_MANUAL_BACKUP_INVALID_PATH",
				"手动备份路径无效"},			{"IDS_DB_AUTO_BACKUP_RULE_SAVE_SUCCESS",
				"自动备份策略保存成功！"},			{"IDS_DB_BACKUP_DISK_NO_ENOUPH_SPACE",
				"所选磁盘空间不足，请选择其他路径备份！"},			{"IDS_DB_CHOOSE_BACKUP_PATH",
				"请选择备份目标路径"},			{"IDS_DB_CHOOSE_BACKUP_FOR_RECOVER",
				"请选择备份用于恢复"},			{"IDS_DB_CHOOSED_INVALID_BACKUP",
				"当前选择的文件夹不是有效的数据库备份"},			{"IDS_DB_BACKUP_LACK_FILE",
				"备份所含文件不全。"},			{"IDS_DB_RECOVER_CONFIRM",
				"是否确定要进行数据库恢复，进行恢复操作将丢失备份时间点至当前的数据！"},			{"IDS_DB_RECOVER",
				"数据库恢复"},			{"IDS_DB_VERSION_INVALID",
				"当前所选备份节点的数据库版本高于当前服务端所用数据库版本，无法进行恢复操作。"},			{"IDS_DB_BACKUP_TEMPORARY",
				"正在为当前数据库创建临时备份"},			{"IDS_DB_BACKUP_TEMPORARY_FAIL",
				"创建临时备份失败！"},			{"IDS_DB_CLOSING_SERVICE",
				"正在关闭服务端程序..."},			{"IDS_DB_SECOND",
				"秒"},			{"IDS_DB_MINUTE",
				"分钟"},			{"IDS_DB_TIME_REMAINING",
				"剩余时间：大约{0}{1}"},			{"IDS_DB_RECOVER_SUCCESS",
				"数据库已成功用{0}的备份完成恢复"},			{"IDS_DB_RECOVER_SUCCESS_NULL_TIME",
				"选择"},			{"IDS_DB_RECOVER_ROLLBACK",
				"恢复操作失败，正在进行回滚..."},			{"IDS_DB_RECOVER_TIME_CALCULATION",
				"正在计算恢复所需时间"},			{"IDS_DB_RECOVER_FAILED",
				"恢复操作失败！"},			{"IDS_DB_AUTO_BACKUP",
				"自动备份"},			{"IDS_DB_MANUAL_BACKUP",
				"手动备份"},			{"IDS_BACKUP",
				"备份"},			{"IDS_RECOVER",
				"恢复"}};
        }

        /// <summary>
        /// Builds the Russian table selected by ru-RU. IDS_DB_TIME_REMAINING keeps {0} and {1} and
        /// IDS_DB_RECOVER_SUCCESS keeps {0}, as in the other two tables. One formatting call with
        /// the same arguments therefore works whichever table is active.
        /// </summary>
        static Dictionary<string, string> InitRuResources()
        {
            return new Dictionary<string, string>()
			{			{"IDS_DIAG_LANGSWITH",
				"Сменить язык"},			{"IDS_DIAG_SERVICETOOLKIT",
				"Дополнительные инструменты для обслуживания"},			{"IDS_DIAG_SAVESUCCESS",
				"Успешно сохранено!"},			{"IDS_DIAG_PLZSELECTLANG",
				"Язык экранного дисплея"},			{"IDS_DIAG_SAVE",
				"Сохр."},			{"IDS_DIAG_ACCOUNT_INVALID",
				"Недопустимый ID пользователя. Введите другой!"},			{"IDS_DIAG_PSW_INVALID",
				"Недопустимый пароль. Введите другой!"},			{"IDS_DIAG_INVALID_USERS",
				"Недопус.имя польз. или нет прав для использ."},			{"IDS_DIAG_CANCEL",
				"Отмена"},			{"IDS_DIAG_SURE",
				"OK"},			{"IDS_DIAG_PASSWORD",
				"Пароль"},			{"IDS_DIAG_USER_NAME",
				"ID пользователя"},			{"IDS_DIAG_USER_LOGIN",
				"Вход"},			{"IDS_EXIT_SYSTEM",
				"Выход"},			{"IDS_SET_SAVE_CURRENT_SETTRING",
				"Сохранить текущие настройки?"},			{"IDS_INVALID_INPUT",
				"Недопуст.запись!"},			{"IDS_DB_MAINTAIN",
				"Техн. обслуживание базы данных"},			{"IDS_AUTO_BACKUP_DATABASE",
				"Запланированное резервное копирование базы данных"},			{"IDS_AUTO_BACKUP_DATABASE_FREQUENCY",
				"Резервное копирование кажд."},			{"IDS_DAYS",
				"дн."},			{"IDS_AUTO_BACKUP_TIME",
				"Время резервного копирования"},			{"IDS_SERVER_ABNORMAL",
				"Ошибка приложения службы. Повторите установку или обратитесь в службу обслуживания клиентов!"},			{"IDS_DIAG_MODESWITCH",
				"Изменить режим"},			{"IDS_DIAG_MODE",
				"Режим"},			{"IDS_DIAG_NO_EXHIBITMODE",
				"Режим демонстрации отсутствует"},			{"IDS_DIAG_8000_EXHIBITMODE",
				"Режим демонстрации CAL8000"},			{"IDS_DIAG_6000_EXHIBITMODE",
				"Режим демонстрации 6000"},			{"IDS_DB_AUTO_OPTIMIZE",
				"Автооптимизация базы данных"},			{"IDS_SET_TIP_CAPTION_HINT",
				"Подсказка"},			{"IDS_DB_DO_REPAIR",
				"Данное действие восстановит базу данных. Продолжить?"},			{"IDS_DB_DO_FACTORY_REPAIR",
				"Данное действие приведет к восстановлению заводских настроек для базы данных. Архивные данные проб будут утеряны. Продолжить?"},			{"IDS_DB_REPAIR",
				"Восстановить базу данных"},			{"IDS_DB_FACTORY_REPAIR",
				"Восстановить заводские настройки для базы данных"},			{"IDS_DB_REPAIR_TIP",
				"Сначала выполните действие «Восстановить базу данных». Если это не поможет, выполните действие «Восстановить заводские настройки для базы данных»."},			{"IDS_DB_VACUUM",
				"Чистка базы данных. Подождите..."},			{"IDS_DB_REPAIRING",
				"Восстановление базы данных. Подождите..."},			{"IDS_DO_OK",
				"Выполнено успешно."},			{"IDS_DO_FAIL",
				"Сбой при выполнении."},			{"IDS_DB_MANUAL_BACKUP_INVALID_PATH",
				"Путь для резервного копирования вручную недействителен"},			{"IDS_DB_AUTO_BACKUP_RULE_SAVE_SUCCESS",
				"Политика автоматического резервного копирования успешно сохранена!"},			{"IDS_DB_BACKUP_DISK_NO_ENOUPH_SPACE",
				"Недостаточно места на диске. Выберите другой путь для резервного копирования!"},			{"IDS_DB_CHOOSE_BACKUP_PATH",
				"Выберите контрольный путь для резервного копирования"},			{"IDS_DB_CHOOSE_BACKUP_FOR_RECOVER",
				"Выберите резервное копирование для восстановления"},			{"IDS_DB_CHOOSED_INVALID_BACKUP",
				"Текущая выбранная папка не является допустимой для резервного копирования базы данных"},			{"IDS_DB_BACKUP_LACK_FILE",
				"Неполный файл для резервного копирования."},			{"IDS_DB_RECOVER_CONFIRM",
				"Действительно восстановить базу данных? Во время восстановления данные начиная с точки восстановления до настоящего времени будут утеряны!"},			{"IDS_DB_RECOVER",
				"Восстановление базы данных"},			{"IDS_DB_VERSION_INVALID",
				"Версия базы данных в текущей выбранной точке резервного копирования является более поздней по сравнению с версией базы данных на сервере. Резервное копирование выполнить невозможно."},			{"IDS_DB_BACKUP_TEMPORARY",
				"Создание временной резервной копии для текущей базы данных"},			{"IDS_DB_BACKUP_TEMPORARY_FAIL",
				"Сбой при создании временной резервной копии!"},			{"IDS_DB_CLOSING_SERVICE",
				"Закрытие программы сервера..."},			{"IDS_DB_SECOND",
				"сек."},			{"IDS_DB_MINUTE",
				"мин."},			{"IDS_DB_TIME_REMAINING",
				"Оставшееся время составляет около {0} {1}"},			{"IDS_DB_RECOVER_SUCCESS",
				"База данных успешно восстановлена\u200Bиз резервной копии {0}"},			{"IDS_DB_RECOVER_SUCCESS_NULL_TIME",
				"выбрать"},			{"IDS_DB_RECOVER_ROLLBACK",
				"Сбой восстановления. Откат..."},			{"IDS_DB_RECOVER_TIME_CALCULATION",
				"Расчет времени восстановления"},			{"IDS_DB_RECOVER_FAILED",
				"Сбой восстановления！"},			{"IDS_DB_AUTO_BACKUP",
				"Автоматическое резервное копирование"},			{"IDS_DB_MANUAL_BACKUP",
				"Резервное копирование вручную"},			{"IDS_BACKUP",
				"Резервное копирование"},			{"IDS_RECOVER",
				"Восстановить"}};
        }
    }
}
