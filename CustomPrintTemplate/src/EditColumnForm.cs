using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 编辑表格的列：顺序、删除和每列的属性，在列的副本上修改，确定后为EditecColumns
    /// </summary>
    public class EditColumnForm : Form
    {
        private List<TableColumn> columns = new List<TableColumn>();
        private ListBox listBoxColumns;
        private PropertyGrid propertyGrid;

        public EditColumnForm(TableBase table)
        {
            foreach (TableColumn column in table.CurrentColumns)
            {
                columns.Add(new TableColumn(column));
            }
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);
            listBoxColumns = new ListBox();
            listBoxColumns.SetBounds(8, 8, 200, 320);
            listBoxColumns.SelectedIndexChanged += delegate { propertyGrid.SelectedObject = listBoxColumns.SelectedItem; };
            propertyGrid = new PropertyGrid();
            propertyGrid.SetBounds(216, 8, 336, 350);
            propertyGrid.PropertyValueChanged += delegate { RefreshList(listBoxColumns.SelectedIndex); };
            Controls.Add(listBoxColumns);
            Controls.Add(propertyGrid);
            AddButton("Up", 8, 334).Click += delegate { Move(-1); };
            AddButton("Down", 74, 334).Click += delegate { Move(1); };
            AddButton("Delete", 140, 334).Click += delegate
            {
                int index = listBoxColumns.SelectedIndex;
                if (index >= 0)
                {
                    columns.RemoveAt(index);
                    RefreshList(System.Math.Min(index, columns.Count - 1));
                }
            };
            Button ok = AddButton("OK", 400, 366);
            ok.DialogResult = DialogResult.OK;
            Button cancel = AddButton("Cancel", 480, 366);
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            RefreshList(columns.Count > 0 ? 0 : -1);
        }

        public List<TableColumn> EditecColumns
        {
            get { return columns; }
        }

        private Button AddButton(string text, int x, int y)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(x, y, 64, 24);
            Controls.Add(button);
            return button;
        }

        private void Move(int offset)
        {
            int index = listBoxColumns.SelectedIndex;
            int target = index + offset;
            if (index < 0 || target < 0 || target >= columns.Count)
            {
                return;
            }
            TableColumn column = columns[index];
            columns.RemoveAt(index);
            columns.Insert(target, column);
            RefreshList(target);
        }

        private void RefreshList(int selected)
        {
            listBoxColumns.Items.Clear();
            foreach (TableColumn column in columns)
            {
                listBoxColumns.Items.Add(column);
            }
            listBoxColumns.SelectedIndex = selected;
        }
    }
}
