/*
 * Keeps one shared set of theme resources for the controls: a color table, an image table, a
 * caption bar image table and three fonts. All of these start with classic defaults and Microsoft
 * YaHei fonts. Access goes through the lazily created Instance, so every caller reads and changes
 * the same values. Setting the color table, the image table or one of the fonts raises a matching
 * event so subscribers can react, while the caption bar image table is swapped without any
 * notification. Setters ignore null and also ignore values judged equal to the current one, so
 * repeating an assignment raises no event.
 */
using System;
using System.Drawing;
namespace Quavito.Hematology.PublicControls
{
    //ThemeMenager用来做应用程序的公用数据,如颜色表,图片表还有字体等
    /// <summary>
    /// Theme相关对象的集中管理类,如颜色表，图片表
    /// </summary>
    public class ThemeManager : IDisposable
    {
        /// <summary>
        /// 实例化
        /// </summary>
        private static ThemeManager instance;
        /// <summary>
        /// 颜色表更改事件
        /// </summary>
        public event EventHandler<EventArgs> ColorTableChanged;
        /// <summary>
        /// 图片表更改事件
        /// </summary>
        public event EventHandler<EventArgs> ImageTableChanged;
        /// <summary>
        /// 菜单文字字体修改事件
        /// </summary>
        public event EventHandler<EventArgs> MenuFontChanged;

        /// <summary>
        /// 窗体标题栏文字字体修改事件
        /// </summary>
        public event EventHandler<EventArgs> FormCaptionFontChanged;

        /// <summary>
        /// 内容区文字字体修改事件
        /// </summary>
        public event EventHandler<EventArgs> ContentFontChanged;

        /// <summary>
        /// 颜色表
        /// </summary>
        private IColorTable colorTable = ClassicColorTable.Instance;  

        /// <summary>
        /// 图片表
        /// </summary>
        private IImageTable imageTable = ClassicImageTable.Instance;

        /// <summary>
        /// 顶部菜单条图片表
        /// </summary>
        private ICaptionBarImageTable captionBarImgTable = ClassicCaptionBarImageTable.Instance;

        /// <summary>
        /// CaptionBar、菜单等文字字体
        /// </summary>
        private Font menuFont = new Font("Microsoft YaHei",10,FontStyle.Bold);

        /// <summary>
        /// Caption标题文字字体
        /// </summary>
        private Font formCaptionFont = new Font("Microsoft YaHei", 10, FontStyle.Bold);

        /// <summary>
        /// 内容区详细设定值
        /// </summary>
        private Font contentFont = new Font("Microsoft YaHei", 12, FontStyle.Regular);

        /// <summary>
        /// private constructor
        /// </summary>
        private ThemeManager()
        { 
        }

        /// <summary>
        /// 单一实例
        /// </summary>
        public static ThemeManager Instance
        {
            get
            {
                // The instance is created on the first read and reused after that; nothing here
                // resets it, even after Dispose.
                if (instance == null)
                {
                    instance = new ThemeManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// 获取或设置颜色表对象
        /// </summary>
        public IColorTable ColorTable
        {
            get
            {
                return this.colorTable;
            }

            set
            {
                if (value != null)
                {
                    // Change is judged by runtime type, not by reference: assigning a different
                    // object of the current table's type is ignored and raises no event. Only a
                    // table of another class replaces the current one and fires ColorTableChanged.
                    if(this.colorTable == null || value.GetType() != this.colorTable.GetType())
                    {
                        this.colorTable = value;
                        this.OnColorTableChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置图片表对象
        /// </summary>
        public IImageTable ImageTable
        {
            get
            {
                return this.imageTable;
            }
            set
            {
                if (value != null)
                {
                    // Uses the same type-based rule as ColorTable: only a table of a different
                    // class is stored, and only then does ImageTableChanged fire.
                    if (this.imageTable == null || value.GetType() != this.imageTable.GetType())
                    {
                        this.imageTable = value;
                        this.OnImageTableChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置主控件顶部菜单条图片表
        /// </summary>
        public ICaptionBarImageTable CaptionBarImageTable
        {
            get
            {
                return captionBarImgTable;
            }
            set
            {
                if (value != null)
                {
                    // Uses the same type-based replacement rule as the other tables, but no event
                    // exists for this table. Controls such as the caption bar simply read it again
                    // on their next paint.
                    if (null == this.captionBarImgTable || value.GetType() != this.captionBarImgTable.GetType())
                    {
                        this.captionBarImgTable = value;
                    }
                }
            }
        }
        /// <summary>
        /// 获取或设置菜单文字等字体 
        /// 如:TabItem的文本，DropdowItem的文本
        /// </summary>
        public Font MenuFont
        {
            get
            {
                return menuFont;
            }
            set
            {
                // Font.Equals compares font attributes, so assigning a new Microsoft YaHei 10 bold
                // font in place of the default is ignored and no MenuFontChanged is raised. The
                // previous Font object is not disposed here when a new one replaces it.
                if (value != null && !value.Equals(this.menuFont))
                {
                    this.menuFont = value;
                    this.OnMenuFontChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置Caption标题栏文字的字体
        /// </summary>
        public Font FormCaptionFont
        {
            get
            {
                return this.formCaptionFont;
            }
            set
            {
                if (value != null&&!value.Equals(this.formCaptionFont))
                {
                    this.formCaptionFont = value;
                    this.OnFormCaptionFontChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置内容区文本字体
        /// </summary>
        public Font ContentFont
        {
            get
            {
                return this.contentFont;
            }
            set
            {
                if (value != null && !value.Equals(this.contentFont))
                {
                    this.contentFont = value;
                    this.OnContentFontChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization is valid here because the class has no finalizer of its own
            // to run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放所有由ThemeManager对象所使用的资源
        /// </summary>
        /// <param name="disposing">用户或垃圾回收发起dispose方法则为true，否则为false</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the menu and content fonts are released, and each is set to null. After
            // Dispose, the MenuFont and ContentFont getters return null until a new font is
            // assigned.
            if (disposing)
            {
                if (this.menuFont != null)
                {
                    this.menuFont.Dispose();
                    this.menuFont = null;
                }
                if (this.contentFont != null)
                {
                    this.contentFont.Dispose();
                    this.contentFont = null;
                }
            }
        }

        /// <summary>
        /// 引发ColorTableChanged事件
        /// </summary>
        /// <param name="e">事件对象</param>
        protected void OnColorTableChanged(EventArgs e)
        {
            // Handlers run synchronously on the caller's thread, inside the property setter, after
            // the new value has been stored.
            if (this.ColorTableChanged != null)
            {
                this.ColorTableChanged(this, e);
            }
        }

        /// <summary>
        /// 引发ImageTableChanged事件
        /// </summary>
        /// <param name="e">事件对象</param>
        protected void OnImageTableChanged(EventArgs e)
        {
            if (this.ImageTableChanged != null)
            {
                this.ImageTableChanged(this, e);
            }
        }

        /// <summary>
        /// 引发ContentFontChanged事件
        /// </summary>
        /// <param name="e">事件对象</param>
        protected void OnContentFontChanged(EventArgs e)
        {
            if (this.ContentFontChanged != null)
            {
                this.ContentFontChanged(this, e);
            }
        }

        /// <summary>
        /// 引发MenuFontChanged事件
        /// </summary>
        /// <param name="e">事件对象</param>
        protected void OnMenuFontChanged(EventArgs e)
        {
            if (this.MenuFontChanged != null)
            {
                this.MenuFontChanged(this, e);
            }
        }

        /// <summary>
        /// 引发FormCaptionFontChanged事件
        /// </summary>
        /// <param name="e">事件对象</param>
        protected void OnFormCaptionFontChanged(EventArgs e)
        {
            if (this.FormCaptionFontChanged != null)
            {
                this.FormCaptionFontChanged(this, e);
            }
        }

    }
}
