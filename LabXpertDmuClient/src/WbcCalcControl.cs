/*
 * Draws a fixed grid of rounded key blocks and turns mouse hover and clicks on them into
 * highlighting and a KeyBlockMouseClick event. There are two fixed key sets: a 17-key numeric-pad
 * layout and a 12-key function layout. KeysType chooses which list, held in curKeys, is painted
 * and hit-tested. Each key carries an Identifier taken from the keyboard key-words provider and a
 * WbcType label. SetData writes labels into both lists by identifier, and NumPadData and FuncData
 * read them back. KeyBlock holds one key's geometry, state and texts and paints itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class WbcCalcControl : MRUserControl
    {
        /// <summary>
        /// Grid cell size in pixels. Columns start at x = 0, 215, 430 and 645, so the right edge is
        /// 645 + 207 = 852. Rows start at y = 0, 133, 266, 399 and 532, so the bottom is 532 + 125
        /// = 657. These match the fixed control size set in InitializeComponent.
        /// </summary>
        private const int BlockWidth = 207;
        private const int BlockHeight = 125;
        /// <summary>
        /// Gap between neighbouring cells. A point inside a gap belongs to no key, so GetKeyBlock
        /// returns null there.
        /// </summary>
        private const int BlockSpace = 8;

        /// <summary>
        /// Both key lists are built once in the constructor and live for the life of the control.
        /// Switching KeysType swaps the curKeys reference and never rebuilds either list.
        /// </summary>
        private List<KeyBlock> numPadKeys;
        private List<KeyBlock> funcKeys;
        /// <summary>
        /// The list that OnPaint, OnMouseMove and GetKeyBlock work on; it always refers to one of
        /// the two lists above.
        /// </summary>
        private List<KeyBlock> curKeys;
        private bool readOnly;
        private CounterKeysType keysType;
        /// <summary>
        /// The key found under the pointer on the last mouse move, or null over a gap. It can be a
        /// disabled key, which stops repeated repaints while the pointer stays on that key.
        /// </summary>
        private KeyBlock lastKeyBlock;
        /// <summary>
        /// Supplies the Identifier strings that SetData matches on and that NumPadData and FuncData
        /// use as dictionary keys.
        /// </summary>
        private KeyboardKeyWordsProvider keyWords = DictionaryServiceOP.KeyboardKeyWords;
       
        public WbcCalcControl()
        {
            // Key lists are created after the designer setup, and the numeric pad is shown first
            // whatever keysType holds.
            InitializeComponent();
            numPadKeys = CreateNumPadKeys();
            funcKeys = CreateFuncKeys();
            curKeys = numPadKeys;
        }

        /// <summary>
        /// Raised with the clicked KeyBlock as sender, not the control, so handlers can read or
        /// change that key's WbcType directly.
        /// </summary>
        public event EventHandler<MouseEventArgs> KeyBlockMouseClick;

        /// <summary>
        /// Only blocks hover highlighting and click events; painting and SetData still work while
        /// it is set.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public CounterKeysType KeysType
        {
            get { return keysType; }
            set
            {
                // Assigning the current value does nothing, so there is no repaint.
                if (value != keysType)
                {
                    keysType = value;
                    // Any value other than NumPadKeys selects the function keys. The hover
                    // reference is dropped because it points into the list being replaced.
                    curKeys = value == CounterKeysType.NumPadKeys ? numPadKeys : funcKeys;
                    lastKeyBlock = null;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Builds a new dictionary from the numeric-pad keys on each read, mapping Identifier to
        /// WbcType. The disabled corner key has an empty identifier and is left out. If two keys
        /// shared an identifier, Dictionary.Add would throw.
        /// </summary>
        public Dictionary<string, string> NumPadData
        {
            get
            {
                var result = new Dictionary<string, string>();
                foreach (var key in numPadKeys)
                {
                    if (!string.IsNullOrEmpty(key.Identifier))
                    {
                        result.Add(key.Identifier, key.WbcType);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Same as NumPadData for the twelve function keys. These are read from funcKeys whichever
        /// set is currently displayed.
        /// </summary>
        public Dictionary<string, string> FuncData
        {
            get
            {
                var result = new Dictionary<string, string>();
                foreach (var key in funcKeys)
                {
                    if (!string.IsNullOrEmpty(key.Identifier))
                    {
                        result.Add(key.Identifier, key.WbcType);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Copies labels onto keys whose Identifier equals a dictionary key. Entries that match no
        /// key are ignored, and keys with no entry keep their old WbcType. Either argument may be
        /// null to leave that set unchanged. One repaint at the end covers both sets.
        /// </summary>
        public void SetData(Dictionary<string, string> numPadData, Dictionary<string, string> funcData)
        {
            if (numPadData != null && numPadKeys != null)
            {
                foreach (var entry in numPadData)
                {
                    foreach (var key in numPadKeys)
                    {
                        // This is a nested scan, so every key with a matching identifier receives
                        // the value.
                        if (key.Identifier == entry.Key)
                        {
                            key.WbcType = entry.Value;
                        }
                    }
                }
            }
            if (funcData != null && funcKeys != null)
            {
                foreach (var entry in funcData)
                {
                    foreach (var key in funcKeys)
                    {
                        if (key.Identifier == entry.Key)
                        {
                            key.WbcType = entry.Value;
                        }
                    }
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Leaving the control clears the highlight so no key stays drawn as active. A repaint
        /// happens only when something was tracked.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (lastKeyBlock != null)
            {
                lastKeyBlock.Active = false;
                lastKeyBlock = null;
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e != null && !readOnly)
            {
                var thisKeyBlock = this.GetKeyBlock(e.Location);
                // Work happens only when the pointer crosses into a different key or gap, so moves
                // inside one key cause no repaints.
                if (thisKeyBlock != lastKeyBlock)
                {
                    // Every key in the current list is cleared, not just the previous one, so at
                    // most one key is active after this step.
                    foreach (var key in curKeys)
                    {
                        key.Active = false;
                    }
                    lastKeyBlock = thisKeyBlock;
                    // A disabled key is remembered but never highlighted.
                    if (thisKeyBlock != null && thisKeyBlock.Enabled)
                    {
                        thisKeyBlock.Active = true;
                    }
                    this.Invalidate();
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Clicks on gaps, on the disabled key, or with no subscriber raise nothing.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e != null && !readOnly)
            {
                var thisKeyBlock = this.GetKeyBlock(e.Location);
                // Copying the delegate to a local keeps the null check and the call on the same
                // instance even if a handler unsubscribes in between.
                var theEvent = this.KeyBlockMouseClick;
                if (thisKeyBlock != null && thisKeyBlock.Enabled && theEvent != null)
                {
                    theEvent(thisKeyBlock, e);
                    // The repaint after the handler shows any label the handler set on the key.
                    this.Invalidate();
                }
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Only the current set is drawn, in list order. The keys do not overlap, so the order does
        /// not change the result.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (var key in curKeys)
            {
                key.Draw(e.Graphics);
            }
        }

        /// <summary>
        /// Five rows by four columns; the cell at column c, row r starts at (c*(207+8), r*(125+8)).
        /// The top-left cell is a disabled key with empty Identifier and Key. Add spans rows 2–3
        /// and Enter spans rows 4–5, each with height 125*2+8 = 258, which covers the gap between
        /// rows. Zero spans columns 1–2 with width 207*2+8 = 422. Key captions come from resource
        /// strings.
        /// </summary>
        private List<KeyBlock> CreateNumPadKeys()
        {
            var theKeys = new List<KeyBlock> { 
                new KeyBlock
                {//第一列
                    Enabled = false,
                    Bounds = new Rectangle(0, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = string.Empty,
                    Key = string.Empty
                },
                new KeyBlock
                {//第二列 第一行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadBias,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_BIAS")
                },
                new KeyBlock
                {//第三列 第一行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadStar,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_STAR")
                },

                new KeyBlock
                {//第四列 第一行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*3+BlockSpace*3, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadMinus,
                    Key =  ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_MINUS")
                },
                new KeyBlock
                {//第一列 第二行
                    Enabled=true,
                    Bounds = new Rectangle(0, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadSeven,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_SEVEN")
                },
                new KeyBlock
                {//第二列 第二行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadEight,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_EIGHT")
                },
                new KeyBlock
                {//第三列 第二行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadNine,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_NINE")
                },
                new KeyBlock
                {// 第四列 2~3行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*3+BlockSpace*3, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight*2+BlockSpace),
                    Active = false,
                    Identifier = keyWords.NumPadAdd,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_ADD")
                },

                new KeyBlock
                {//第一列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(0, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadFour,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_FOUR")
                },
                new KeyBlock
                {//第二列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadFive,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_FIVE")
                },
                new KeyBlock
                {//第三列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadSix,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_SIX")
                },

                new KeyBlock
                {//第一列 第四行
                    Enabled=true,
                    Bounds = new Rectangle(0, BlockHeight*3+BlockSpace*3, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadOne,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_ONE")
                },
                new KeyBlock
                {//第二列 第四行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, BlockHeight*3+BlockSpace*3, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadTwo,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_TWO")
                },
                new KeyBlock
                {//第三列 第四行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, BlockHeight*3+BlockSpace*3, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadThree,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_THREE")
                },

                new KeyBlock
                {//第四列 4~5行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*3+BlockSpace*3, BlockHeight*3+BlockSpace*3, BlockWidth, BlockHeight*2+BlockSpace),
                    Active = false,
                    Identifier = keyWords.NumPadEnter,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_ENTER")
                },

                new KeyBlock
                {//第一列~第二列 5行
                    Enabled=true,
                    Bounds = new Rectangle(0, BlockHeight*4+BlockSpace*4, BlockWidth*2+BlockSpace, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadZero,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_ZERO")
                },
                new KeyBlock
                {//第三列 5行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, BlockHeight*4+BlockSpace*4, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.NumPadDot,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_NUMPAD_DOT")
                }
            };

            return theKeys;
        }

        /// <summary>
        /// A plain four-by-three grid of equal cells for F1–F12, all enabled. It uses the same cell
        /// formula as the numeric pad, so rows 4 and 5 of the control are left empty in this mode.
        /// </summary>
        private List<KeyBlock> CreateFuncKeys()
        {
            var theKeys = new List<KeyBlock>
            {
                new KeyBlock
                {//第一列 
                    Enabled=true,
                    Bounds=new Rectangle(0, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func1,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F1")
                },
                new KeyBlock
                {//第二列 第一行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func2,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F2")
                },
                new KeyBlock
                {//第三列 第一行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func3,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F3")
                },

                new KeyBlock
                {//第四列 第一行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*3+BlockSpace*3, 0, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func4,
                    Key =  ResManager.GetString("IDS_KEYBOARD_KEY_F4")
                },
                new KeyBlock
                {//第一列 第二行
                    Enabled=true,
                    Bounds = new Rectangle(0, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func5,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F5")
                },
                new KeyBlock
                {//第二列 第二行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func6,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F6")
                },
                new KeyBlock
                {//第三列 第二行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func7,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F7")
                },
                new KeyBlock
                {// 第四列 2
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*3+BlockSpace*3, BlockHeight+BlockSpace*1, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func8,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F8")
                },

                new KeyBlock
                {//第一列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(0, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func9,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F9")
                },
                new KeyBlock
                {//第二列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth+BlockSpace, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func10,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F10")
                },
                new KeyBlock
                {//第三列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*2+BlockSpace*2, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func11,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F11")
                },

                new KeyBlock
                {//第四列 第三行
                    Enabled=true,
                    Bounds = new Rectangle(BlockWidth*3+BlockSpace*3, BlockHeight*2+BlockSpace*2, BlockWidth, BlockHeight),
                    Active = false,
                    Identifier = keyWords.Func12,
                    Key = ResManager.GetString("IDS_KEYBOARD_KEY_F12")
                }
            };
            return theKeys;
        }

        /// <summary>
        /// Returns the first key in curKeys whose bounds contain the point, or null.
        /// Rectangle.Contains includes the left and top edges but excludes the right and bottom.
        /// For example, (215, 133) hits the key at column 2, row 2, while (210, 10) lies in the gap
        /// after column 1 and returns null.
        /// </summary>
        private KeyBlock GetKeyBlock(Point point)
        {
            foreach (var key in curKeys)
            {
                if (key.Bounds.Contains(point))
                {
                    return key;
                }
            }
            return null;
        }

        #region Component Designer generated code
        /// <summary>
        /// Standard designer container; disposed only on an explicit Dispose, not during
        /// finalization.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum, maximum and actual size are all fixed at 852 x 657, the exact extent of the key
        /// grid. AutoScaleMode.None keeps the pixel constants from being rescaled.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WbcCalcControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(852, 657);
            this.MinimumSize = new System.Drawing.Size(852, 657);
            this.Name = "WbcCalcControl";
            this.Size = new System.Drawing.Size(852, 657);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// One drawable key. It knows its bounds, whether it is enabled and highlighted, a large
    /// caption (Key) and a smaller label (WbcType). Colours, fonts and text offsets are static, so
    /// all keys share them.
    /// </summary>
    class KeyBlock
    {
        private static Color enableColor = Color.FromArgb(49, 58, 75);
        private static Color disableColor = Color.FromArgb(230, 230, 230);
        private static Color activeColor = Color.FromArgb(59, 68, 85);
        private static Color keyTextColor = Color.FromArgb(98,104,116);
        private static Color wbcTypeTextColor = Color.White;
        private static Font keyFont = LabXpertThemeManager.GetLanguageFont(40, FontStyle.Regular, GraphicsUnit.Point);
        private static Font wbcTypeFont = LabXpertThemeManager.GetLanguageFont(14.5f, FontStyle.Regular, GraphicsUnit.Point);
        /// <summary>
        /// Offset of the caption from the key's top-left corner. The negative y lifts the large
        /// text slightly toward the top edge.
        /// </summary>
        private static Point keyPos = new Point(0, -5);
        /// <summary>
        /// The label box starts 10 px in from the left and 60 px down, and is also inset 10 px from
        /// the right. For a 207 x 125 key that gives a box 187 wide and 65 high. For the 258-high
        /// Add or Enter key it is 198 high.
        /// </summary>
        private static Point wbcTypePos = new Point(10, 60);
        private const int RoundSize = 6;

        public bool Enabled { get; set; }
        public bool Active { get; set; }
        public Rectangle Bounds { get; set; }
        public string Key { get; set; }
        public string WbcType { get; set; }
        public string Identifier { get; set; }

        /// <summary>
        /// Fill colour is chosen first: disabled always wins over active, then active or normal for
        /// enabled keys. The rounded background is filled, the caption is drawn at a point with no
        /// wrapping, and the label is drawn inside its inset box, where DrawString wraps it.
        /// </summary>
        public void Draw(Graphics graphics)
        {
            if (graphics == null)
            {
                return;
            }

            var color = disableColor;
            if (Enabled)
            {
                color = Active ? activeColor : enableColor;
            }

            // The container saves the Graphics state, so the SmoothingMode and TextRenderingHint
            // changes below are undone at EndContainer. Without it, later keys and other painting
            // on the same Graphics would inherit these settings.
            var theContainer = graphics.BeginContainer();
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The path and brush are created per draw and disposed right away; only the fonts and
            // colours are reused across calls.
            using (var thePath = DrawHelper.RoundRectangle(Bounds, RoundSize, Corners.All))
            {
                using (var theBrush = new SolidBrush(color))
                {
                    graphics.FillPath(theBrush, thePath);
                }
            }
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Empty captions are skipped, which leaves the disabled corner key as a blank grey
            // block.
            if (!string.IsNullOrEmpty(Key))
            {
                using (var aBrush = new SolidBrush(keyTextColor))
                {
                    graphics.DrawString(Key, keyFont, aBrush, new PointF(Bounds.Left + keyPos.X, Bounds.Top + keyPos.Y));
                }
            }
            if (!string.IsNullOrEmpty(WbcType))
            {
                using (var aBrush = new SolidBrush(wbcTypeTextColor))
                {
                    var wbcBounds = new Rectangle(Bounds.Left + wbcTypePos.X, Bounds.Top + wbcTypePos.Y, Bounds.Width - 2 * wbcTypePos.X, Bounds.Height - wbcTypePos.Y);
                    graphics.DrawString(WbcType, wbcTypeFont, aBrush, wbcBounds);
                }
            }
            graphics.EndContainer(theContainer);
        }
    }
}
