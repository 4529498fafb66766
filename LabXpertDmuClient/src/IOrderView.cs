/*
 * Button click handlers an order view must provide for add, batch add, delete, save and clear all.
 */
using System;

namespace LabXpertDmuClient
{
    public interface IOrderView
    {
        void OnBtnAddClick(object sender, EventArgs e);
        void OnBtnBatchAddClick(object sender, EventArgs e);
        void OnBtnDeleteClick(object sender, EventArgs e);
        void OnBtnSaveClick(object sender, EventArgs e);
        void OnBtnClearAllClick(object sender, EventArgs e);
    }
}
