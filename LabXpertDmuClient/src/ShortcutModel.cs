/*
 * Keeps one process-wide copy of the shortcut configuration from the server config service, in two
 * forms: the raw ShortcutFieldItemCollection array used to list contents, and one DataTable per
 * field type with Content, Code and SpellCode columns. Neither form holds data until Init or
 * UpdateShortcutDataTables runs. UpdateShortcutDataTables fetches again and then raises
 * ShortcutConfigChanged so listeners can rebind. The dictionary object itself is reused across
 * fetches, so a reference taken from ShortcutCfg sees the new tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class ShortcutModel
    {
        private ShortcutModel() { }

        /// <summary>
        /// Keyed by field type and rebuilt by FillShortcutCfgs; a later collection with the same
        /// type overwrites an earlier one.
        /// </summary>
        private Dictionary<ShortcutField, DataTable> shortcutTables = new Dictionary<ShortcutField, DataTable>();

        private static ShortcutModel instance = new ShortcutModel();
        public static ShortcutModel Instance
        {
            get
            {
                return instance;
            }
        }
        public event EventHandler ShortcutConfigChanged;

        public Dictionary<ShortcutField, DataTable> ShortcutCfg
        {
            get
            {
                return shortcutTables;
            }
        }

        private string shortcutDataTableDisplayCol = "Content";
        public string ShortcutDataTableDisplayCol
        {
            get
            {
                return shortcutDataTableDisplayCol;
            }
        }

        /// <summary>
        /// Order matters: FillShortcutCfgs writes Code into index 0 and SpellCode into index 1.
        /// </summary>
        private List<string> shortcutDataTableCols = new List<string> { "Code", "SpellCode" };
        public string[] ShortcutDataTableCols
        {
            get
            {
                // Returns a new array on each call, so callers cannot alter the column list.
                return shortcutDataTableCols.ToArray();
            }
        }

        private ShortcutFieldItemCollection[] shortcutCfgs = new ShortcutFieldItemCollection[] { };
        public void Init()
        {
            FillShortcutCfgs();
        }

        public void UpdateShortcutDataTables()
        {
            FillShortcutCfgs();
            DelegateHelper.RaiseEvent(ShortcutConfigChanged, this);
        }

        /// <summary>
        /// 获取缩写快捷的所有内容
        /// </summary>
        /// <param name="field"></param>
        /// <param name="insertEmptyItemInHead">是否在列表头端插入空项</param>
        /// <returns></returns>
        public List<string> GetShortcutFieldContents(ShortcutField field, bool insertEmptyItemInHead)
        {
            List<string> result = new List<string>();
            if (insertEmptyItemInHead)
            {
                result.Add(string.Empty);
            }
            // The parameter is cast to the Applications enum to match the collections' Type; if
            // several collections share a type, only the first one is read.
            var fieldItem = shortcutCfgs.FirstOrDefault(p => p.Type == (Quavito.Hematology.Applications.ShortcutField)field);
            if (fieldItem != null && fieldItem.Items != null)
            {
                List<string> contents = new List<string>();
                // For the None type the stored Content is resolved through ResManager.GetStrOrId
                // before deduplication, so duplicates are judged on the resolved text.
                if (fieldItem.Type == Quavito.Hematology.Applications.ShortcutField.None || fieldItem.Type == Quavito.Hematology.Applications.ShortcutField.None)
                {
                    contents = fieldItem.Items.Select(p => ResManager.GetStrOrId(p.Content)).Distinct().ToList();
                }
                else
                {
                    contents = fieldItem.Items.Select(p => p.Content).Distinct().ToList();
                }
                // Example: contents A, B, A with insertEmptyItemInHead true give an empty string,
                // A, B. An unknown field or null Items yields only the optional empty entry.
                result.AddRange(contents);
            }
            return result;
        }

        private void FillShortcutCfgs()
        {
            try
            {
                // Cleared before the fetch, so a null result leaves the dictionary empty while
                // shortcutCfgs keeps its previous array; an exception can leave the dictionary
                // partly filled.
                shortcutTables.Clear();
                ShortcutFieldItemCollection[] shortcutFieldItems = ClientServiceOP.Instance.ServerConfigService.GetsShortcutsConfig();
                if (shortcutFieldItems != null)
                {
                    shortcutCfgs = shortcutFieldItems;
                    foreach (var fieldItems in shortcutFieldItems)
                    {
                        var fieldType = fieldItems.Type;
                        DataTable dt = new DataTable();
                        // Display column first, then Code and SpellCode, all typed as string.
                        dt.Columns.Add(shortcutDataTableDisplayCol, typeof(string));
                        shortcutDataTableCols.ForEach(p => dt.Columns.Add(p, typeof(string)));
                        if (fieldItems.Items != null)
                        {
                            foreach (var item in fieldItems.Items)
                            {
                                DataRow newRow = dt.NewRow();
                                string colContent = item.Content;
                                if (fieldType == Quavito.Hematology.Applications.ShortcutField.None || fieldType == Quavito.Hematology.Applications.ShortcutField.None)
                                {
                                    colContent = ResManager.GetStrOrId(colContent);
                                }
                                newRow[shortcutDataTableDisplayCol] = colContent;
                                newRow[shortcutDataTableCols[0]] = item.Code;
                                newRow[shortcutDataTableCols[1]] = item.SpellCode;
                                dt.Rows.Add(newRow);
                            }
                        }

                        shortcutTables[(ShortcutField)fieldType] = dt;
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("ShortcutModel.FillShortcutCfgs: shortcutCfg is null");
                }
            }
            catch (Exception ex)
            {
                // Exceptions that are not critical are logged and swallowed, so
                // UpdateShortcutDataTables still goes on to raise the change event.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
    }
}
