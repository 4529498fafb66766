using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 最近打开的文件：点击菜单项时的文件名
    /// </summary>
    public class MruFileOpenEventArgs : EventArgs
    {
        private string fileName;

        public MruFileOpenEventArgs(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return fileName; }
        }
    }

    /// <summary>
    /// 最近打开的文件列表，保存在注册表当前用户registryPath\MRU下，最新的在前
    /// </summary>
    public class MruManager
    {
        private const int MaxCount = 10;
        private const string MruKeyName = "MRU";
        private List<string> files = new List<string>();
        private ToolStripMenuItem mruItem;
        private string registryPath;

        public event EventHandler<MruFileOpenEventArgs> MruOpenEvent;

        /// <summary>
        /// mruItem下列出文件，在fileMenu打开时刷新
        /// </summary>
        public void Initialize(Form owner, ToolStripMenuItem mruItem, ToolStripMenuItem fileMenu, string registryPath)
        {
            this.mruItem = mruItem;
            this.registryPath = registryPath + "\\" + MruKeyName;
            Load();
            fileMenu.DropDownOpening += delegate { RefreshMenu(); };
            owner.FormClosed += delegate { Save(); };
        }

        public void Add(string file)
        {
            Remove(file);
            files.Insert(0, file);
            if (files.Count > MaxCount)
            {
                files.RemoveAt(MaxCount);
            }
            Save();
        }

        public void Remove(string file)
        {
            files.RemoveAll(f => string.Equals(f, file, StringComparison.OrdinalIgnoreCase));
            Save();
        }

        private void RefreshMenu()
        {
            mruItem.DropDownItems.Clear();
            for (int i = 0; i < files.Count; i++)
            {
                string file = files[i];
                ToolStripMenuItem item = new ToolStripMenuItem((i + 1) + " " + file);
                item.Click += delegate
                {
                    if (MruOpenEvent != null)
                    {
                        MruOpenEvent(this, new MruFileOpenEventArgs(file));
                    }
                };
                mruItem.DropDownItems.Add(item);
            }
            mruItem.Enabled = files.Count > 0;
        }

        private void Load()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
            {
                if (key == null)
                {
                    return;
                }
                for (int i = 0; i < MaxCount; i++)
                {
                    string file = key.GetValue("File" + i) as string;
                    if (!string.IsNullOrEmpty(file))
                    {
                        files.Add(file);
                    }
                }
            }
        }

        private void Save()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
            {
                for (int i = 0; i < MaxCount; i++)
                {
                    if (i < files.Count)
                    {
                        key.SetValue("File" + i, files[i]);
                    }
                    else
                    {
                        key.DeleteValue("File" + i, false);
                    }
                }
            }
        }
    }
}
