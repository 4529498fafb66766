/*
 * Reads and writes the stored column width through the config service. The getter falls back to a
 * fixed width when ReadConfig returns no object.
 */
using Quavito.Hematology.ConfigService;

namespace LabXpertDmuClient
{
    public class ConfigHelper
    {
        public static void UpdateRepeatResultColumnWidthConfig(int columnWidth)
        {
            // The update path does not check for null, so it relies on ReadConfig returning an
            // object.
            RepeatResultColumnWidthConfig columnWidthConfig = ConfigProvider.ReadConfig<RepeatResultColumnWidthConfig>();
            columnWidthConfig.ColumnWidth = columnWidth;
            columnWidthConfig.UpdateConfig(false);
        }

        public static int GetRepeatResultColumnWidth()
        {
            RepeatResultColumnWidthConfig columnWidthConfig = ConfigProvider.ReadConfig<RepeatResultColumnWidthConfig>();
            if (columnWidthConfig != null)
            {
                return columnWidthConfig.ColumnWidth;
            }

            // Used only when ReadConfig yields null; a stored width, even zero, is returned as is.
            return 180;
        }
    }
}
