/*
 * Hands out cached sets of five state images for toolbar-style buttons, plus a group of single
 * shared images. A single instance of ButtonImageSuitAccessor exposes one property per button.
 * Each property passes a fixed string key and a builder delegate to PrepareImage. PrepareImage
 * runs the builder only when the key is missing from the shared dictionary, so a button's
 * ButtonImageSuit is built on first read and reused afterwards. FrequentUseImages instead loads
 * each of its images into a public static field when that type is first used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Every suit it returns is held in one dictionary inside the single instance, so the same key
    /// always yields the same ButtonImageSuit object after its first read.
    /// </summary>
    public class ButtonImageSuitAccessor
    {
        /// <summary>
        /// Created during type initialization, before any caller can reach Instance, so Instance
        /// never returns null.
        /// </summary>
        private static ButtonImageSuitAccessor instance = new ButtonImageSuitAccessor();

        /// <summary>
        /// Private so that no other class can create a second accessor with its own separate cache.
        /// </summary>
        private ButtonImageSuitAccessor() { }

        /// <summary>
        /// Always returns the one object stored in the static field; every caller shares its cache.
        /// </summary>
        public static ButtonImageSuitAccessor Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Maps each property's key to the suit built for it, holding at most one entry per
        /// distinct key. Entries are never removed, so a suit lives as long as the accessor does.
        /// </summary>
        private Dictionary<String, ButtonImageSuit> images = new Dictionary<String, ButtonImageSuit>();

        /// <summary>
        /// Each button property follows this same pattern: a string key unique to that property,
        /// and a delegate that fills all five state images from one resource family.
        /// </summary>
        public ButtonImageSuit Refresh
        {
            get
            {
                // The key must differ from every other property's key, or the two properties would
                // share whichever suit was built first.
                return PrepareImage("Refresh", delegate
                {
                    // The delegate body runs only on the first read of this property; later reads
                    // return the stored object without touching the resources again.
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.BrushList_Available,
                        FloatImg = Properties.Resources.BrushList_Float,
                        FocusImg = Properties.Resources.BrushList_Focus,
                        InvalidImg = Properties.Resources.BrushList_Invalid,
                        PressImg = Properties.Resources.BrushList_Press
                    };
                });
            }
        }

        public ButtonImageSuit Print
        {
            get
            {
                return PrepareImage("Print", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Print_Available,
                        FloatImg = Properties.Resources.Print_Float,
                        FocusImg = Properties.Resources.Print_Focus,
                        InvalidImg = Properties.Resources.Print_Invalid,
                        PressImg = Properties.Resources.Print_Press
                    };
                });
            }
        }

        public ButtonImageSuit PrintResultSummary
        {
            get
            {
                return PrepareImage("PrintResultSummary", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.SummaryPrint_Available,
                        FloatImg = Properties.Resources.SummaryPrint_Float,
                        FocusImg = Properties.Resources.SummaryPrint_Focus,
                        InvalidImg = Properties.Resources.SummaryPrint_Invalid,
                        PressImg = Properties.Resources.SummaryPrint_Press
                    };
                });
            }
        }

        public ButtonImageSuit Edit
        {
            get
            {
                return PrepareImage("Edit", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Edit_Available,
                        FloatImg = Properties.Resources.Edit_Float,
                        FocusImg = Properties.Resources.Edit_Focus,
                        InvalidImg = Properties.Resources.Edit_Invalid,
                        PressImg = Properties.Resources.Edit_Press
                    };
                });
            }
        }

        /// <summary>
        /// The property name and its resource family differ (Revert here); the key alone decides
        /// caching.
        /// </summary>
        public ButtonImageSuit Restore
        {
            get
            {
                return PrepareImage("Restore", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Revert_Available,
                        FloatImg = Properties.Resources.Revert_Float,
                        FocusImg = Properties.Resources.Revert_Focus,
                        InvalidImg = Properties.Resources.Revert_Invalid,
                        PressImg = Properties.Resources.Revert_Press
                    };
                });
            }
        }

        public ButtonImageSuit Delete
        {
            get
            {
                return PrepareImage("Delete", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Delete_Available,
                        FloatImg = Properties.Resources.Delete_Float,
                        FocusImg = Properties.Resources.Delete_Focus,
                        InvalidImg = Properties.Resources.Delete_Invalid,
                        PressImg = Properties.Resources.Delete_Press
                    };
                });
            }
        }

        public ButtonImageSuit PartialAudit
        {
            get
            {
                return PrepareImage("PartialAudit", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.ValidatePartial_Available,
                        FloatImg = Properties.Resources.ValidatePartial_Float,
                        FocusImg = Properties.Resources.ValidatePartial_Focus,
                        InvalidImg = Properties.Resources.ValidatePartial_Invalid,
                        PressImg = Properties.Resources.ValidatePartial_Press
                    };
                });
            }
        }

        public ButtonImageSuit Audit
        {
            get
            {
                return PrepareImage("Audit", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Validate_Available,
                        FloatImg = Properties.Resources.Validate_Float,
                        FocusImg = Properties.Resources.Validate_Focus,
                        InvalidImg = Properties.Resources.Validate_Invalid,
                        PressImg = Properties.Resources.Validate_Press
                    };
                });
            }
        }

        public ButtonImageSuit Unaudit
        {
            get
            {
                return PrepareImage("Unaudit", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.CancelValidation_Available,
                        FloatImg = Properties.Resources.CancelValidation_Float,
                        FocusImg = Properties.Resources.CancelValidation_Focus,
                        InvalidImg = Properties.Resources.CancelValidation_Invalid,
                        PressImg = Properties.Resources.CancelValidation_Press
                    };
                });
            }
        }

        public ButtonImageSuit Comm
        {
            get
            {
                return PrepareImage("Comm", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Communication_Available,
                        FloatImg = Properties.Resources.Communication_Float,
                        FocusImg = Properties.Resources.Communication_Focus,
                        InvalidImg = Properties.Resources.Communication_Invalid,
                        PressImg = Properties.Resources.Communication_Press
                    };
                });
            }
        }

        /// <summary>
        /// It reads the same Edit resources as the Edit property but uses its own key, so it caches
        /// a separate ButtonImageSuit object from the one Edit returns.
        /// </summary>
        public ButtonImageSuit ModifySampleID
        {
            get
            {
                return PrepareImage("ModifySampleID", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Edit_Available,
                        FloatImg = Properties.Resources.Edit_Float,
                        FocusImg = Properties.Resources.Edit_Focus,
                        InvalidImg = Properties.Resources.Edit_Invalid,
                        PressImg = Properties.Resources.Edit_Press
                    };
                });
            }
        }

        public ButtonImageSuit RequeryLis
        {
            get
            {
                return PrepareImage("RequeryLis", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.RecallLis_Available,
                        FloatImg = Properties.Resources.RecallLis_Float,
                        FocusImg = Properties.Resources.RecallLis_Focus,
                        InvalidImg = Properties.Resources.RecallLis_Invalid,
                        PressImg = Properties.Resources.RecallLis_Press
                    };
                });
            }
        }

        public ButtonImageSuit Import
        {
            get
            {
                return PrepareImage("Import", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Import_Available,
                        FloatImg = Properties.Resources.Import_Float,
                        FocusImg = Properties.Resources.Import_Focus,
                        InvalidImg = Properties.Resources.Import_Invalid,
                        PressImg = Properties.Resources.Import_Press
                    };
                });
            }
        }

        public ButtonImageSuit Export
        {
            get
            {
                return PrepareImage("Export", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.Export_Available,
                        FloatImg = Properties.Resources.Export_Float,
                        FocusImg = Properties.Resources.Export_Focus,
                        InvalidImg = Properties.Resources.Export_Invalid,
                        PressImg = Properties.Resources.Export_Press
                    };
                });
            }
        }

        /// <summary>
        /// Filled from the ScreenShot resource family; the key stays "PerformanceVerify".
        /// </summary>
        public ButtonImageSuit PerformanceVerify
        {
            get
            {
                return PrepareImage("PerformanceVerify", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.ScreenShot_Available,
                        FloatImg = Properties.Resources.ScreenShot_Float,
                        FocusImg = Properties.Resources.ScreenShot_Focus,
                        InvalidImg = Properties.Resources.ScreenShot_Invalid,
                        PressImg = Properties.Resources.ScreenShot_Press
                    };
                });
            }
        }

        /// <summary>
        /// Its pressed image comes from SampleTraceability_press, spelled in lowercase unlike the
        /// other families.
        /// </summary>
        public ButtonImageSuit Traceback
        {
            get
            {
                return PrepareImage("Traceback", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.SampleTraceability_Available,
                        FloatImg = Properties.Resources.SampleTraceability_Float,
                        FocusImg = Properties.Resources.SampleTraceability_Focus,
                        InvalidImg = Properties.Resources.SampleTraceability_Invalid,
                        PressImg = Properties.Resources.SampleTraceability_press
                    };
                });
            }
        }

        public ButtonImageSuit SampleViewType
        {
            get
            {
                return PrepareImage("SampleViewType", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.ViewType_Available,
                        FloatImg = Properties.Resources.ViewType_Float,
                        FocusImg = Properties.Resources.ViewType_Focus,
                        InvalidImg = Properties.Resources.ViewType_Invalid,
                        PressImg = Properties.Resources.ViewType_Press
                    };
                });
            }
        }

        /// <summary>
        /// This family's resource names end in lowercase state words, for example
        /// ViewSettings_available.
        /// </summary>
        public ButtonImageSuit ViewCustom
        {
            get
            {
                return PrepareImage("ViewCustom", delegate
                {
                    return new ButtonImageSuit
                    {
                        AvailableImg = Properties.Resources.ViewSettings_available,
                        FloatImg = Properties.Resources.ViewSettings_float,
                        FocusImg = Properties.Resources.ViewSettings_focus,
                        InvalidImg = Properties.Resources.ViewSettings_invalid,
                        PressImg = Properties.Resources.ViewSettings_press
                    };
                });
            }
        }

        /// <summary>
        /// Lazy lookup shared by every button property. For example, the first read of Print finds
        /// no "Print" key, invokes the delegate, stores the new suit and returns it. A second read
        /// finds the key and returns that same object. Any setter call on the returned suit
        /// therefore changes what every later reader of Print gets.
        /// </summary>
        private ButtonImageSuit PrepareImage(String key, Func<ButtonImageSuit> creator)
        {
            // If the delegate throws, nothing is stored, so the next read of that property calls
            // the delegate again.
            if (!images.ContainsKey(key))
            {
                // Whatever the delegate returns is stored, even null; after that the key exists
                // and the delegate is not called again.
                images[key] = creator.Invoke();
            }
            // Read from the dictionary rather than from the delegate's result, so the first and
            // later calls return the same path's value.
            return images[key];
        }
    }

    /// <summary>
    /// Plain holder for five images, one per button state: available, float, focus, invalid and
    /// press. Each property starts as null until it is assigned, and nothing checks that all five
    /// are set.
    /// </summary>
    public class ButtonImageSuit
    {
        #region field

        /// <summary>
        /// Backing fields with no default images; an unset state reads as null.
        /// </summary>
        private Image availableImg;
        private Image floatImg;
        private Image focusImg;
        private Image invalidImg;
        private Image pressImg;

        #endregion

        #region property

        /// <summary>
        /// 可用图标
        /// </summary>
        public Image AvailableImg
        {
            get { return availableImg; }
            // Accepts any value, including null, with no check.
            set { availableImg = value; }
        }

        /// <summary>
        /// 浮动图标
        /// </summary>
        public Image FloatImg
        {
            get { return floatImg; }
            // Same rules as AvailableImg: any value, null included, is stored as is.
            set { floatImg = value; }
        }

        /// <summary>
        /// 焦点图标
        /// </summary>
        public Image FocusImg
        {
            get { return focusImg; }
            // Same rules as AvailableImg: any value, null included, is stored as is.
            set { focusImg = value; }
        }

        /// <summary>
        /// 失效图像
        /// </summary>
        public Image InvalidImg
        {
            get { return invalidImg; }
            // Same rules as AvailableImg: any value, null included, is stored as is.
            set { invalidImg = value; }
        }

        /// <summary>
        /// 点击图标
        /// </summary>
        public Image PressImg
        {
            get { return pressImg; }
            // Same rules as AvailableImg: any value, null included, is stored as is.
            set { pressImg = value; }
        }
        #endregion

    }

    /// <summary>
    /// Gives shared access to single images that are not grouped into suits. Each field is read
    /// from the resources once, when the type is first touched. After that, every reader gets the
    /// same object reference.
    /// </summary>
    public class FrequentUseImages
    {

        /// <summary>
        /// The private constructor means the class only serves its static fields.
        /// </summary>
        private FrequentUseImages() { }
        /// <summary>
        /// These fields are public and not readonly, so any code can replace an image for every
        /// later reader.
        /// </summary>
        public static Image AdvSearchAvaiable = Properties.Resources.AdvSearchAvaiable;
        public static Image SearchTextBox_Available = Properties.Resources.SearchTextBox_Available;

        public static Image AdvSearchFloat = Properties.Resources.AdvSearchFloat;
        public static Image AdvSearchFocus = Properties.Resources.AdvSearchFocus;
        public static Image AdvSearchInvalid = Properties.Resources.AdvSearchInvalid;
        public static Image SearchTextBox_Float = Properties.Resources.SearchTextBox_Float;
        public static Image SearchTextBox_Focus = Properties.Resources.SearchTextBox_Focus;
        public static Image SearchTextBox_Invalid = Properties.Resources.SearchTextBox_Invalid;
        public static Image SearchTextBox_Press = Properties.Resources.SearchTextBox_Press;
        public static Image AdvSearchPress = Properties.Resources.AdvSearchPress;

        /// <summary>
        /// Folding and turn images stand alone rather than as five-state suits.
        /// </summary>
        public static Image folding_on = Properties.Resources.folding_on;
        public static Image folding_off = Properties.Resources.folding_off;
        public static Image turn_up = Properties.Resources.turn_up;

        /// <summary>
        /// Images for list rows, one per listed state, read once like the rest.
        /// </summary>
        public static Image ListStatus_Auto_Validation = Properties.Resources.ListStatus_Auto_Validation;
        public static Image ListStatus_ManualValidation = Properties.Resources.ListStatus_ManualValidation;
        public static Image ListStatus_Microscopic = Properties.Resources.ListStatus_Microscopic;
        public static Image ListStatus_PanicValue = Properties.Resources.ListStatus_PanicValue;
        public static Image ListStatus_SendReport = Properties.Resources.ListStatus_SendReport;

        /// <summary>
        /// The Half variants form a second set of list-status images, separate from the ones above.
        /// </summary>
        public static Image ListStatus_HalfAutoAudit = Properties.Resources.ListStatus_HalfAutoAudit;
        public static Image ListStatus_HalfComm = Properties.Resources.ListStatus_HalfComm;
        public static Image ListStatus_HalfManualAudit = Properties.Resources.ListStatus_HalfManualAudit;
        public static Image ListStatus_HalfMicroAudit = Properties.Resources.ListStatus_HalfMicroAudit;
        public static Image ListStatus_HalfPrint = Properties.Resources.ListStatus_HalfPrint;

        /// <summary>
        /// A single image with no state variants, loaded once at type initialization.
        /// </summary>
        public static Image Summary_Print_OK = Properties.Resources.Summary_Print_OK;

        public static Image TATAlarmState = Properties.Resources.TATAlarmState;

        public static Image ResearchTagFalseFloat = Properties.Resources.ResearchTagFalseFloat;
        /// <summary>
        /// Like the others, this is assigned at type initialization and then shared by every
        /// reader.
        /// </summary>
        public static Image HistoricalResultsNormal = Properties.Resources.HistoricalResultsNormal;

        // 分析仪连接状态
        public static System.Drawing.Bitmap SamllLine_Unconnect = Properties.Resources.SamllLine_Unconnect;
        /// <summary>
        /// These fields are typed as Bitmap rather than Image, so callers can use Bitmap members
        /// without a cast.
        /// </summary>
        public static System.Drawing.Bitmap Apparatus_Unconnect = Properties.Resources.Apparatus_Unconnect;

        public static System.Drawing.Bitmap SamllLine_Connect = Properties.Resources.SamllLine_Connect;
        public static System.Drawing.Bitmap Apparatus_Connect = Properties.Resources.Apparatus_Connect;

        public static System.Drawing.Bitmap SamllLine_Part_Connect = Properties.Resources.SamllLine_Part_Connect;
        public static System.Drawing.Bitmap Apparatus_Part_Connect = Properties.Resources.Apparatus_Part_Connect;

        /// <summary>
        /// Connected and unconnected images are held as separate fields; callers choose between
        /// them.
        /// </summary>
        public static System.Drawing.Bitmap IVD_Unconnect = Properties.Resources.IVD_Unconnect;
        public static System.Drawing.Bitmap IVD_Connect = Properties.Resources.IVD_Connect;

        /// <summary>
        /// The _frm entries are a separate set from the non-_frm images with similar names.
        /// </summary>
        public static System.Drawing.Bitmap IVD_Unconnect_frm = Properties.Resources.IVD_Unconnect_frm;

        /// <summary>
        /// A Dismatch image appears only in the _frm set, next to the unconnected ones.
        /// </summary>
        public static System.Drawing.Bitmap Apparatus_Dismatch_frm = Properties.Resources.Apparatus_Dismatch_frm;

        public static System.Drawing.Bitmap SamllLine_Unconnect_frm = Properties.Resources.SamllLine_Unconnect_frm;
        public static System.Drawing.Bitmap Apparatus_Unconnect_frm = Properties.Resources.Apparatus_Unconnect_frm;
        public static System.Drawing.Bitmap IVD_Dismatch_frm = Properties.Resources.IVD_Dismatch_frm;


    }

}
