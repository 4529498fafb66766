/*
 * Keeps one process-wide table of localized button captions, with one row per culture name and one
 * column per resource ID. InitTable builds it once, when the type is first used. GetString and
 * GetStrOrId find the row for CurCultureInfo.Name by primary key and return the cell for the
 * requested ID column; they differ only in what they return when the ID or the culture is absent.
 * AddLanguageRes appends another culture row, which must give a value for every column in order.
 * Defining TRACE keeps the Trace.TraceError calls in AddLanguageRes compiled in, even in builds
 * that do not define it.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;

namespace Quavito.Hematology.PublicControls
{
    public sealed class ControlResManager
    {
        /// <summary>
        /// The static initializer runs InitTable, so the table and its primary key exist before any
        /// member reads them.
        /// </summary>
        private static DataTable multiLanguageTable = InitTable();//多语言资源表
        /// <summary>
        /// Captured once, from the thread that first touches the type; later changes to that
        /// thread's UI culture are not followed unless CurCultureInfo is set.
        /// </summary>
        private static CultureInfo curCultureInfo = Thread.CurrentThread.CurrentUICulture;//当前显示语言

        /// <summary>
        /// All members are static, and this private constructor stops instances being created
        /// outside the class.
        /// </summary>
        private ControlResManager()
        {
        }

        /// <summary>
        /// 设置当前语言
        /// </summary>
        public static CultureInfo CurCultureInfo
        {
            get
            {
                return curCultureInfo;
            }

            set
            {
                // Nothing else happens on a change; callers must call GetString or GetStrOrId
                // again to get text in the new language.
                if (value != curCultureInfo)
                {
                    curCultureInfo = value;
                }
            }
        }

        /// <summary>
        /// 取得多语言文件中的所有语言表示
        /// </summary>
        public static string[] OptLangNames
        {
            get
            {
                // Column 0 (language_Name) is the key set in InitTable, so each entry is a culture
                // name such as "zh-CN"; rows added by AddLanguageRes come after the fourteen
                // built-in ones.
                DataColumn pk = multiLanguageTable.PrimaryKey[0];
                List<string> languageNames = new List<string>(multiLanguageTable.Rows.Count);
                foreach (DataRow row in multiLanguageTable.Rows)
                {
                    languageNames.Add(row[pk].ToString());
                }

                return languageNames.ToArray();
            }
        }

        /// <summary>
        /// 获取指定编码指定语言的字符串
        /// </summary>
        /// <param name="id">字符串的资源编码值</param>
        /// <returns>正确返回指定资源字符串;否则返回string.Empty</returns>
        public static string GetString(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            // Resource IDs are column names, so an unknown ID is detected by looking up the
            // column, not a row.
            if (!multiLanguageTable.Columns.Contains(id))
            {
                return string.Empty;
            }

            // Rows.Find searches the language_Name key; a culture without a row, e.g. "ja-JP",
            // gives null and so an empty string, with no fallback to another culture.
            DataRow langRow = multiLanguageTable.Rows.Find(curCultureInfo.Name);
            if (langRow == null)
            {
                return string.Empty;
            }

            return langRow[id].ToString();
        }

        /// <summary>
        /// Gets the value represented by the ID of 
        /// the resource or returns the ID upon not found
        /// </summary>
        /// <param name="id">The ID of the resource</param>
        /// <returns>The value represented by the ID or
        /// the ID upon not found</returns>
        public static string GetStrOrId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            if (!multiLanguageTable.Columns.Contains(id))
            {
                // Unlike GetString, an unknown ID comes back unchanged: GetStrOrId("Save") returns
                // "Save" when there is no such column, so plain text can be passed through.
                return id;
            }

            DataRow langRow = multiLanguageTable.Rows.Find(curCultureInfo.Name);
            if (langRow == null)
            {
                // The same pass-through applies when the current culture has no row.
                return id;
            }

            return langRow[id].ToString();
        }

        /// <summary>
        /// 添加一种语言的资源语言值
        /// </summary>
        /// <param name="resLang">资源值;索引0是语言名称,其余依次是各资源字符串
        /// </param>
        /// <returns>正常返回true,否则抛出异常</returns>
        public static bool AddLanguageRes(object[] resLang)
        {
            if (resLang == null)
            {
                throw new ArgumentNullException("resLang");
            }

            // The array needs exactly one value per column, which is eight items today: the
            // culture name first, then the seven captions in column order.
            if (resLang.Length != multiLanguageTable.Columns.Count)
            {
                throw new InvalidCastException("string is not match");
            }

            try
            {
                // Rows.Add maps values to columns by position; a culture name that already has a
                // row breaks the primary key and raises ConstraintException.
                multiLanguageTable.Rows.Add(resLang);
            }
            catch (ArgumentNullException ane)
            {
                // Each handler only logs the message and stack trace and rethrows, so callers get
                // the original exception; true is returned only after the row was added.
                System.Diagnostics.Trace.TraceError("{0},{1}", ane.Message, ane.StackTrace);
                throw;
            }
            catch (InvalidCastException ice)
            {
                System.Diagnostics.Trace.TraceError("{0},{1}", ice.Message, ice.StackTrace);
                throw;
            }
            catch (ConstraintException ce)
            {
                System.Diagnostics.Trace.TraceError("{0},{1}", ce.Message, ce.StackTrace);
                throw;
            }
            catch (NoNullAllowedException nnae)
            {
                System.Diagnostics.Trace.TraceError("{0},{1}", nnae.Message, nnae.StackTrace);
                throw;
            }

            return true;
        }

        private static DataTable InitTable()
        {
            DataTable langTable = new DataTable();

            Type strType = Type.GetType("System.String");
            langTable.Columns.Add("language_Name", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_ABORT", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_RETRY", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_IGNORE", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_YES", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_NO", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_OK", strType);
            langTable.Columns.Add("IDS_DEBUG_CONT_CANNEL", strType);

            // Notifications, index upkeep and constraints are suspended while the rows load;
            // passing true to LoadDataRow accepts each row, so it starts out Unchanged.
            langTable.BeginLoadData();
            langTable.LoadDataRow(new object[] { "zh-CN", "放弃", "重试", "忽略", "是", "否", "确定", "取消" }, true);
            langTable.LoadDataRow(new object[] { "en-US", "Abort", "Retry", "Ignore", "Yes", "No", "OK", "Cancel" }, true);
            langTable.LoadDataRow(new object[] { "fr-FR", "Arrêter", "Réessayer", "Ignorer", "Oui", "Non", "OK", "Annuler" }, true);
            langTable.LoadDataRow(new object[] { "pt-PT", "Parar", "Tentar novamente", "Ignorar", "Sim", "Não", "OK", "Cancelar" }, true);
            langTable.LoadDataRow(new object[] { "ru-RU", "Стоп", "Повтор", "Пропустить", "Да", "Нет", "ОК", "Отмена" }, true);
            langTable.LoadDataRow(new object[] { "tr-TR", "Dur", "Yeniden dene", "İhmal et", "Evet", "Hayır", "Tamam", "İptal" }, true);
            langTable.LoadDataRow(new object[] { "de-DE", "Stopp", "Wdh.", "Ignor.", "Ja", "Nein", "OK", "Abbr." }, true);
            langTable.LoadDataRow(new object[] { "cs-CZ", "Stop", "Zkusit znovu", "Ignorovat", "Ano", "Ne", "OK", "Zrušit" }, true);
            langTable.LoadDataRow(new object[] { "it-IT", "Stop", "Riprova", "Ignora", "Sì", "No", "OK", "Annulla" }, true);
            langTable.LoadDataRow(new object[] { "pl-PL", "Stop", "Ponów", "Pomiń", "Tak", "Ne", "OK", "Anuluj" }, true);
            langTable.LoadDataRow(new object[] { "es-ES", "Dete", "Reint", "Ignor.", "Sí", "No", "OK", "Cancelar" }, true);
            langTable.LoadDataRow(new object[] { "pt-BR", "Parar", "Tentar novamente", "Ignorar", "Sim", "Não", "OK", "Cancelar" }, true);
            langTable.LoadDataRow(new object[] { "sk-SK", "Prerušiť", "Opakovať", "Ignorovať", "Ano", "Nie", "OK", "Zrušenie" }, true);
            langTable.LoadDataRow(new object[] { "hu-HU", "Megszakít", "Újra", "Mellőz", "Igen", "Nem", "OK", "Mégse" }, true);
            langTable.EndLoadData();

            // The key is applied only after loading; it is what lets Rows.Find look up a row by
            // culture name, and it makes a later duplicate name fail.
            DataColumn[] pks = new DataColumn[1];
            pks[0] = langTable.Columns[0];
            langTable.PrimaryKey = pks;

            return langTable;
        }
    }
}
