/*
 * A DataGridView text column whose cell template is a StatisticTreeGridCell. The column exposes
 * that template's AdvancedProperty as an expandable designer property. Setting the property
 * updates the template and then every existing row's cell in this column with the same object
 * instance. Clone gives the new column its own copy of the settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public sealed class StatisticTreeGridColumn : DataGridViewTextBoxColumn
    {
        public StatisticTreeGridColumn()
            : base()
        {
            // The template must be set before AdvancedProperty, because that setter writes into
            // the template.
            CellTemplate = new StatisticTreeGridCell();
            AdvancedProperty = new MRTextBoxAdvancedProperty();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // A null template is let through; a non-null value is checked by this type test
                // before it is stored.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(StatisticTreeGridCell)))
                {
                    throw new InvalidCastException("Must be a StatisticTreeGridCell");
                }
                base.CellTemplate = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [Category("AdvancedTextBox")]
        [Description("TextBox高级属性.")]
        public MRTextBoxAdvancedProperty AdvancedProperty
        {
            get
            {
                // There is no template to read the settings from, so an exception is thrown rather
                // than returning null.
                if (StatisticTreeGridCellTemplate == null)
                {
                    throw new InvalidOperationException();
                }
                return StatisticTreeGridCellTemplate.AdvancedProperty;
            }
            set
            {
                StatisticTreeGridCellTemplate.AdvancedProperty = value;
                if (DataGridView != null)
                {
                    DataGridViewRowCollection rowCollection = DataGridView.Rows;
                    int rowCount = rowCollection.Count;
                    for (int i = 0; i < rowCount; i++)
                    {
                        // SharedRow reads rows without unsharing them. All rows receive the same
                        // settings instance, not copies.
                        StatisticTreeGridCell cell = rowCollection.SharedRow(i).Cells[Index] as StatisticTreeGridCell;
                        if (cell != null)
                        {
                            cell.AdvancedProperty = value;
                        }
                    }
                }
            }
        }

        private StatisticTreeGridCell StatisticTreeGridCellTemplate
        {
            get
            {
                // A direct cast, so it throws if the template is of another type and returns null
                // when the template is null.
                return (StatisticTreeGridCell)CellTemplate;
            }
        }

        public override object Clone()
        {
            StatisticTreeGridColumn dataGridViewColumn = (StatisticTreeGridColumn)base.Clone();
            // Replaces the shared instance from base.Clone with a copy, so editing one column's
            // settings leaves the other unchanged.
            dataGridViewColumn.AdvancedProperty = AdvancedProperty == null ?
                null : (MRTextBoxAdvancedProperty)AdvancedProperty.Clone();
            return dataGridViewColumn;
        }
    }
}
