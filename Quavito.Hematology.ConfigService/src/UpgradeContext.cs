/*
 * Holds the state of an upgrade run: the file type items given at construction and a settable
 * current upgrade action, which is replaceable while the list itself stays fixed.
 */
using System.Collections.Generic;
using System;


namespace Quavito.Hematology.ConfigService
{
    class UpgradeContext
    {
        public UpgradeContext(List<FileTypeItem> fileItems)
        {
            // A null list is rejected, so UpgradeItems never returns null.
            if (null == fileItems) throw new ArgumentNullException("fileItems");
            // The caller's list is kept by reference, so later changes to it show through
            // UpgradeItems.
            upgradeItems = fileItems;
        }

        private IUpgradable curAction;

        public IUpgradable CurAction
        {
            get { return curAction; }
            set { curAction = value; }
        }
        private List<FileTypeItem> upgradeItems;

        public List<FileTypeItem> UpgradeItems
        {
            get { return upgradeItems; }
        }
    }
}
