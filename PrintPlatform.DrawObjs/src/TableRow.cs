/*
 * Groups the cells of one table row with the table the row belongs to. Disposing the row disposes
 * every cell in it and then drops the list.
 */
using System;
using System.Collections.Generic;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格行类
    /// </summary>
    public class TableRow : IDisposable
    {
        #region 属性

        /// <summary>
        /// 设置\获取Table对象
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public TableBase Table
        {
            get;
            set;
        }

        /// <summary>
        /// 设置\获取Cells对象
        /// </summary>
        public List<TableCell> Cells
        {
            get;
            set;
        }

        #endregion

        #region 函数

        /// <summary>
        /// TableRow构造函数
        /// </summary>
        public TableRow()
        {
            // Cells starts as an empty list; Dispose later sets it to null if it held any cells.
            this.Cells = new List<TableCell>();
        }

        /// <summary>
        /// TableRow构造函数
        /// </summary>
        /// <param name="table">所属表格</param>
        public TableRow(TableBase table)
            : this()
        {
            this.Table = table;
        }

        #region IDisposable 成员

        /// <summary>
        /// IDisposable:用以释放非托管资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 实现了dispose方法
        /// </summary>
        /// <param name="disposing">是否释放了资源</param>
        virtual protected void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // A null or empty list returns early, so an empty row keeps its list, while a row that
            // had cells ends with Cells set to null.
            if (this.Cells == null || this.Cells.Count == 0)
            {
                return;
            }

            this.Cells.ForEach(p =>
            {
                // Each cell disposes its own font.
                p.Dispose();
            });
            this.Cells = null;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~TableRow()
        {
            // With false, Dispose returns at once, so the finalizer does not dispose the cells.
            this.Dispose(false);
        }
        #endregion


        #endregion
    }
}
