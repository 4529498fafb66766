/*
 * Exposes the bitmaps, icons and two strings embedded in this assembly under the base name
 * Quavito.Hematology.PublicControls.Properties.Resources as static, typed, read-only properties of
 * one internal class. Every property goes through the shared ResourceManager property, which
 * builds its manager on first use, and passes the shared resourceCulture field. One write to
 * Culture therefore changes which localized variant every later read returns. Image and icon
 * entries are fetched with GetObject and cast to Bitmap or Icon, while ColorTable and SizeTable
 * are fetched with GetString. No property stores its result, so each read is a fresh lookup, and a
 * key with no entry in any culture yields null.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;

namespace Quavito.Hematology.PublicControls.Properties
{
    /// <summary>
    /// DebuggerNonUserCode makes the debugger, with Just My Code on, step over these getters rather
    /// than into them; GeneratedCode records the StronglyTypedResourceBuilder tool name and version
    /// string. The class is internal, so only code in this assembly reaches the resources through
    /// it. The properties are listed in case-insensitive alphabetical order of their keys, so
    /// "Alert32x32" sits between "AFocus3" and "ASelected1", and "error32" between "DownPress" and
    /// "Float"; a new entry keeps that order.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        /// <summary>
        /// Holds the single ResourceManager shared by every property below. It starts null and is
        /// filled by the ResourceManager getter on its first call; nothing in this class resets it
        /// afterwards, so later reads reuse the same instance.
        /// </summary>
        private static ResourceManager resourceMan;
        /// <summary>
        /// Culture passed to every GetObject and GetString call below. It starts null, and a null
        /// culture makes ResourceManager use the calling thread's CurrentUICulture at each lookup,
        /// falling back through parent cultures to the neutral resources when a localized entry is
        /// missing.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Does nothing, and every member is static. Being internal, it lets only code in this
        /// assembly create an instance, and an instance gives no access that the static members do
        /// not already give.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// Lazily creates the manager that every resource property reads through. EditorBrowsable
        /// Advanced hides the member from code completion unless advanced members are shown, but it
        /// stays callable, for example to use GetStream or GetResourceSet on keys that have no
        /// typed property here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // ReferenceEquals is a pure reference test that no operator overload can change,
                // so the branch runs only while the field is still null, which in normal use is
                // the first read of any resource property.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the manifest name of the embedded .resources file.
                    // If the namespace or file is renamed without updating this string, the first
                    // lookup throws MissingManifestResourceException instead of returning null.
                    // Passing this class's own assembly makes the manager search that assembly and
                    // its satellite assemblies.
                    ResourceManager manager = new ResourceManager("Quavito.Hematology.PublicControls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture override shared by all properties. Because the field is static, assigning it
        /// affects every later read from any thread, not only the caller's. Assigning null goes
        /// back to following each thread's CurrentUICulture.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                // Returns the field as last set, null until something assigns it. It does not
                // report the culture a lookup actually resolved to, since ResourceManager decides
                // that per call, possibly by falling back to a parent or the neutral culture.
                return resourceCulture;
            }
            set
            {
                // No validation or reload happens here. Objects returned by earlier reads keep the
                // culture they were loaded in, so code holding an earlier Bitmap must read the
                // property again to get the image for the new culture.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// AFloat1 is the first of nine A-prefixed bitmaps: Float, Focus and Selected, each
        /// numbered 1 to 3. Like every Bitmap property below, the getter keeps no backing field.
        /// Each read calls ResourceManager.GetObject with the exact key and the current Culture,
        /// then casts the result.
        /// </summary>
        internal static Bitmap AFloat1
        {
            get
            {
                // The key is matched case-sensitively by default, so "AFloat1" and "afloat1" are
                // different entries. A lookup for a key absent from every culture, including the
                // neutral one, returns null rather than throwing.
                object objectValue = ResourceManager.GetObject("AFloat1", resourceCulture);
                // A direct cast, not "as". A null result passes through as null, but an entry
                // stored as another type, such as an Icon, throws InvalidCastException here on
                // every read.
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Same lookup with the key "AFloat2". The three numbered AFloat keys are independent
        /// entries, so a missing one affects only its own property and leaves the other two
        /// working.
        /// </summary>
        internal static Bitmap AFloat2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("AFloat2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap AFloat3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("AFloat3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// AFocus1 to AFocus3 follow the same numbering as the AFloat set, and only the key string
        /// differs. Because keys are plain strings, swapping or mistyping a key between sibling
        /// properties is not caught at compile time; it shows up only as a null or wrong image at
        /// run time.
        /// </summary>
        internal static Bitmap AFocus1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("AFocus1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap AFocus2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("AFocus2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap AFocus3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("AFocus3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// One of five Icon properties in the class; the others are error32, info32x32, NoMove and
        /// question. The result is cast to System.Drawing.Icon, so the resource must be stored as
        /// an icon, and a bitmap under this key makes the cast throw. The 32x32 is only part of the
        /// key string; nothing here checks the icon's size.
        /// </summary>
        internal static Icon Alert32x32
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Alert32x32", resourceCulture);
                return (Icon)objectValue;
            }
        }

        /// <summary>
        /// ASelected1 to ASelected3 complete the A-prefixed set. They read from the same manager
        /// and culture as the Float and Focus variants, so a change to Culture switches all nine
        /// together for later reads.
        /// </summary>
        internal static Bitmap ASelected1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ASelected1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ASelected2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ASelected2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ASelected3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ASelected3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Ask has no numbered or state variants. It is cast to Bitmap like the other single
        /// images, and a null comes back if no culture holds the key.
        /// </summary>
        internal static Bitmap Ask
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Ask", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// This is a separate key from Ask. The two names share a prefix, but lookups match whole
        /// keys only, so a missing AskInfo returns null even when Ask exists, and the reverse.
        /// </summary>
        internal static Bitmap AskInfo
        {
            get
            {
                object objectValue = ResourceManager.GetObject("AskInfo", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Available is a standalone bitmap, separate from the Available-suffixed state images such
        /// as BtnAvailableLeft or CloseAvailable further down. Lookup is by exact key, so no prefix
        /// or suffix matching links them.
        /// </summary>
        internal static Bitmap Available
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Available", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Background1 through Background9 are nine separately stored bitmaps. Nothing in the
        /// getters ties the numbers together, so a caller that needs all nine makes nine lookups
        /// and must handle a possible null from each one on its own.
        /// </summary>
        internal static Bitmap Background1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background8
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background8", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Background9
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Background9", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// BackgroundJ7 stands alone under a letter-and-digit key, outside the plain 1 to 9
        /// numbering of the Background set; it is used exactly as named, with no relation to
        /// Background7 enforced here.
        /// </summary>
        internal static Bitmap BackgroundJ7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundJ7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// BackgroundL4, BackgroundL5 and BackgroundL6 form a three-member set under the L letter.
        /// Each is looked up by its full string, so the shared prefix has no effect on resolution.
        /// </summary>
        internal static Bitmap BackgroundL4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundL4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BackgroundL5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundL5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BackgroundL6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundL6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// BackgroundP1 to BackgroundP3 form another three-member lettered set. The P keys follow
        /// the L keys because of the class's alphabetical ordering, not because of any grouping in
        /// the lookup.
        /// </summary>
        internal static Bitmap BackgroundP1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundP1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BackgroundP2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundP2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BackgroundP3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BackgroundP3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// BoxTitleBar1 to BoxTitleBar3 are three bitmaps read through identical getters. No common
        /// helper exists, so a change to the lookup pattern, such as adding caching or a default
        /// image, has to be made in each getter separately.
        /// </summary>
        internal static Bitmap BoxTitleBar1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BoxTitleBar1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BoxTitleBar2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BoxTitleBar2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BoxTitleBar3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BoxTitleBar3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// The Btn bitmaps come in five states, Available, Float, Focus, Invalid and Press, each
        /// split into Left, Middle and Right, giving fifteen properties. Every piece is an
        /// independent lookup. If a satellite holds only BtnAvailableLeft, the Middle and Right
        /// pieces fall back to the neutral resources while Left comes from the satellite.
        /// </summary>
        internal static Bitmap BtnAvailableLeft
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnAvailableLeft", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnAvailableMiddle
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnAvailableMiddle", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnAvailableRight
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnAvailableRight", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Float state of the three-piece Btn layout. The keys follow the pattern Btn, then the
        /// state, then the position, so BtnFloatLeft, BtnFloatMiddle and BtnFloatRight.
        /// </summary>
        internal static Bitmap BtnFloatLeft
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnFloatLeft", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnFloatMiddle
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnFloatMiddle", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnFloatRight
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnFloatRight", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Focus state of the three-piece Btn images, read with the same shared culture as the
        /// other four states.
        /// </summary>
        internal static Bitmap BtnFocusLeft
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnFocusLeft", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnFocusMiddle
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnFocusMiddle", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnFocusRight
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnFocusRight", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Invalid state of the Btn images. Since every key is spelled out, adding a sixth state
        /// would need three new resources and three new properties following the same naming.
        /// </summary>
        internal static Bitmap BtnInvalidLeft
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnInvalidLeft", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnInvalidMiddle
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnInvalidMiddle", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnInvalidRight
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnInvalidRight", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Press is the last of the five Btn states in key order. As with the others, Left, Middle
        /// and Right are fetched separately on each read and may resolve independently.
        /// </summary>
        internal static Bitmap BtnPressLeft
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnPressLeft", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnPressMiddle
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnPressMiddle", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap BtnPressRight
        {
            get
            {
                object objectValue = ResourceManager.GetObject("BtnPressRight", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Choose images come in Selected and Unselected, each in a plain, Float, Focus and Invalid
        /// form, which gives eight properties. This set has no Press form, unlike TouchCkb.
        /// </summary>
        internal static Bitmap ChooseSelected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseSelected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ChooseSelectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseSelectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ChooseSelectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseSelectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ChooseSelectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseSelectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// The Unselected half of the Choose set mirrors the Selected half key for key. The two
        /// halves differ only by the Selected or Unselected word in the key, followed by the same
        /// four suffixes.
        /// </summary>
        internal static Bitmap ChooseUnselected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseUnselected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ChooseUnselectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseUnselectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ChooseUnselectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseUnselectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ChooseUnselectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ChooseUnselectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Ckb images use three base states, Complex, Selected and Unselected, each with plain,
        /// Float, Focus and Invalid forms, twelve properties in all. Unlike the TouchCkb set
        /// further down, there is no Press form.
        /// </summary>
        internal static Bitmap CkbComplex
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbComplex", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbComplexFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbComplexFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbComplexFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbComplexFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbComplexInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbComplexInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// CkbSelected and its three suffixed forms. Each suffix names a separate stored resource,
        /// not a transform applied to CkbSelected, so changing the plain image does not change the
        /// Float, Focus or Invalid images.
        /// </summary>
        internal static Bitmap CkbSelected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbSelected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbSelectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbSelectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbSelectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbSelectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbSelectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbSelectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// CkbUnselected set, the last four of the twelve Ckb properties. Within each base state
        /// the order is plain, Float, Focus, Invalid, as with Complex and Selected.
        /// </summary>
        internal static Bitmap CkbUnselected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbUnselected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbUnselectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbUnselectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbUnselectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbUnselectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CkbUnselectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CkbUnselectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// ClassificationBox1 to ClassificationBox9 use the same one-to-nine numbering as
        /// Background, CoverFormBkg and GroupBox. Each number is its own key, fetched and cast
        /// separately.
        /// </summary>
        internal static Bitmap ClassificationBox1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox8
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox8", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClassificationBox9
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClassificationBox9", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Close is a plain image with no state suffix. It is a different key from the five
        /// suffixed Close images that follow and from PlainCloseNormal.
        /// </summary>
        internal static Bitmap Close
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Close", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Close states Available, Float, Focus, Invalid and Press make five properties, and with
        /// the plain Close that gives six Close-prefixed entries.
        /// </summary>
        internal static Bitmap CloseAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CloseAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CloseFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CloseFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CloseFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CloseFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CloseInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CloseInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ClosePress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ClosePress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Returns a string resource rather than an image: the text stored under "ColorTable" for
        /// the current Culture. Nothing in this class parses or checks its content, so any format
        /// it follows is up to the code that reads it.
        /// </summary>
        internal static string ColorTable
        {
            get
            {
                // GetString returns null when the key is absent and throws
                // InvalidOperationException when the entry exists but is not a string. A null
                // check covers only the first case.
                return ResourceManager.GetString("ColorTable", resourceCulture);
            }
        }

        /// <summary>
        /// ContentBox starts at 4 and runs to 9, which gives six properties. No ContentBox1 to
        /// ContentBox3 properties appear in this class, so reaching such keys would need a direct
        /// ResourceManager call, which returns null unless the resource exists.
        /// </summary>
        internal static Bitmap ContentBox4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ContentBox4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ContentBox5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ContentBox5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ContentBox6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ContentBox6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ContentBox7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ContentBox7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ContentBox8
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ContentBox8", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ContentBox9
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ContentBox9", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// CoverFormBkg1 to CoverFormBkg9 form another nine-member numbered set. Each getter passes
        /// resourceCulture, so a localized satellite can replace any subset of the nine while the
        /// rest fall back to the neutral images.
        /// </summary>
        internal static Bitmap CoverFormBkg1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg8
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg8", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap CoverFormBkg9
        {
            get
            {
                object objectValue = ResourceManager.GetObject("CoverFormBkg9", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Down images cover Available, Float, Invalid and Press, four states with no Focus form,
        /// unlike Close or Maximize.
        /// </summary>
        internal static Bitmap DownAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("DownAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap DownFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("DownFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap DownInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("DownInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap DownPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("DownPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// The lower-case key "error32" is matched as written, and the property name keeps the same
        /// casing. The result is cast to Icon, so the entry must be stored as an icon.
        /// </summary>
        internal static Icon error32
        {
            get
            {
                object objectValue = ResourceManager.GetObject("error32", resourceCulture);
                return (Icon)objectValue;
            }
        }

        /// <summary>
        /// Float is a standalone image, like Available, Invalid, Press and Selected. These
        /// single-word keys are distinct from every prefixed state image that contains the same
        /// word.
        /// </summary>
        internal static Bitmap Float
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Float", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Green, Red and Yellow each have a plain entry and a Flicker entry; this is the plain
        /// Green image.
        /// </summary>
        internal static Bitmap Green
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Green", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// GreenFlicker is a bitmap stored under its own key. Nothing here derives it from Green or
        /// links the two, so each image is whatever was stored under its key.
        /// </summary>
        internal static Bitmap GreenFlicker
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GreenFlicker", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// GroupBox1 to GroupBox9 form the fourth set numbered one to nine, alongside Background,
        /// ClassificationBox and CoverFormBkg.
        /// </summary>
        internal static Bitmap GroupBox1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox8
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox8", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap GroupBox9
        {
            get
            {
                object objectValue = ResourceManager.GetObject("GroupBox9", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Icon lookup under the lower-case key "info32x32", cast to Icon in the same way as
        /// Alert32x32 and error32.
        /// </summary>
        internal static Icon info32x32
        {
            get
            {
                object objectValue = ResourceManager.GetObject("info32x32", resourceCulture);
                return (Icon)objectValue;
            }
        }

        /// <summary>
        /// Invalid is another single-word image key, separate from every Invalid-suffixed state
        /// image.
        /// </summary>
        internal static Bitmap Invalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Invalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// ListTitleBar1 to ListTitleBar3 share the three-piece numbering used by TitleBar,
        /// BoxTitleBar, SelectedBar and SortBar.
        /// </summary>
        internal static Bitmap ListTitleBar1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ListTitleBar1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ListTitleBar2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ListTitleBar2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap ListTitleBar3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("ListTitleBar3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Logo is a single image. As with every entry, a satellite assembly for the active culture
        /// can supply its own Logo, which then replaces the neutral one for reads made under that
        /// culture.
        /// </summary>
        internal static Bitmap Logo
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Logo", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Maximize images come in Available, Float, Focus, Invalid and Press, the same five states
        /// as the suffixed Close set and as Minimum.
        /// </summary>
        internal static Bitmap MaximizeAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MaximizeAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MaximizeFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MaximizeFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MaximizeFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MaximizeFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MaximizeInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MaximizeInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MaximizePress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MaximizePress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// MenuBarBackground stands alone, with no numbered pieces or state variants.
        /// </summary>
        internal static Bitmap MenuBarBackground
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MenuBarBackground", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Minimum set in five states, matching Maximize and RestoreDown. The key prefix is Minimum
        /// and is used as it stands.
        /// </summary>
        internal static Bitmap MinimumAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinimumAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MinimumFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinimumFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MinimumFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinimumFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MinimumInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinimumInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MinimumPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinimumPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// MinusIcon has only Available and Invalid forms, the same two forms as PlugIcon.
        /// </summary>
        internal static Bitmap MinusIconAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinusIconAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap MinusIconInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("MinusIconInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// NewTip is a single image with no variants.
        /// </summary>
        internal static Bitmap NewTip
        {
            get
            {
                object objectValue = ResourceManager.GetObject("NewTip", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Next images in four states, Available, Float, Invalid and Press, matching Previous.
        /// </summary>
        internal static Bitmap NextAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("NextAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap NextFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("NextFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap NextInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("NextInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap NextPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("NextPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// NoMove is read as an Icon, not a Bitmap, even though it sits among bitmap properties. A
        /// caller needing a Bitmap has to convert it, for example with Icon.ToBitmap.
        /// </summary>
        internal static Icon NoMove
        {
            get
            {
                object objectValue = ResourceManager.GetObject("NoMove", resourceCulture);
                return (Icon)objectValue;
            }
        }

        /// <summary>
        /// PlainCloseNormal and PlainClosePress form a two-state pair, separate from the Close set
        /// and its six entries.
        /// </summary>
        internal static Bitmap PlainCloseNormal
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PlainCloseNormal", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap PlainClosePress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PlainClosePress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Plate4 to Plate9 make six properties, numbered from 4 like ContentBox. No Plate1 to
        /// Plate3 keys appear in this class.
        /// </summary>
        internal static Bitmap Plate4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Plate4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Plate5
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Plate5", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Plate6
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Plate6", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Plate7
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Plate7", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Plate8
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Plate8", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap Plate9
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Plate9", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// PlugIcon comes only in Available and Invalid forms.
        /// </summary>
        internal static Bitmap PlugIconAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PlugIconAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap PlugIconInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PlugIconInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Press is a single-word image key, separate from every Press-suffixed state image.
        /// </summary>
        internal static Bitmap Press
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Press", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Previous images in the same four states as Next: Available, Float, Invalid and Press.
        /// </summary>
        internal static Bitmap PreviousAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PreviousAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap PreviousFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PreviousFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap PreviousInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PreviousInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap PreviousPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("PreviousPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// The key "question" is lower-case and read as an Icon. It is the last of the five Icon
        /// properties in key order.
        /// </summary>
        internal static Icon question
        {
            get
            {
                object objectValue = ResourceManager.GetObject("question", resourceCulture);
                return (Icon)objectValue;
            }
        }

        /// <summary>
        /// Rdb images come as Selected and Unselected, each in plain, Float, Focus and Invalid
        /// forms, which gives eight properties with the same layout as Choose.
        /// </summary>
        internal static Bitmap RdbSelected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbSelected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RdbSelectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbSelectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RdbSelectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbSelectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RdbSelectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbSelectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Unselected half of the Rdb set, in the same suffix order as the Selected half.
        /// </summary>
        internal static Bitmap RdbUnselected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbUnselected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RdbUnselectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbUnselectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RdbUnselectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbUnselectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RdbUnselectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RdbUnselectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Red is the plain form of the Red pair.
        /// </summary>
        internal static Bitmap Red
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Red", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// RedFlicker is stored under its own key, like GreenFlicker, and is not derived from Red.
        /// </summary>
        internal static Bitmap RedFlicker
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RedFlicker", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// RestoreDown images in five states: Available, Float, Focus, Invalid and Press.
        /// </summary>
        internal static Bitmap RestoreDownAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RestoreDownAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RestoreDownFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RestoreDownFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RestoreDownFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RestoreDownFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RestoreDownInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RestoreDownInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap RestoreDownPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("RestoreDownPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// SearchIcon keys put an underscore before the state, as in SearchIcon_Available, unlike
        /// the other state sets. The property names keep the underscore, so key and name stay
        /// identical. There are five states, including Focus and Press.
        /// </summary>
        internal static Bitmap SearchIcon_Available
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SearchIcon_Available", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SearchIcon_Float
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SearchIcon_Float", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SearchIcon_Focus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SearchIcon_Focus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SearchIcon_Invalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SearchIcon_Invalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SearchIcon_Press
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SearchIcon_Press", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// The key "searchsetarrow" is all lower-case and is looked up exactly so; a differently
        /// cased resource name would not match.
        /// </summary>
        internal static Bitmap searchsetarrow
        {
            get
            {
                object objectValue = ResourceManager.GetObject("searchsetarrow", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Selected is a single-word image key, distinct from the Selected-containing keys of the
        /// Choose, Ckb, Rdb and TabB sets.
        /// </summary>
        internal static Bitmap Selected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Selected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// SelectedBar1 to SelectedBar3 follow the three-piece numbering used by the other bar
        /// images.
        /// </summary>
        internal static Bitmap SelectedBar1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SelectedBar1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SelectedBar2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SelectedBar2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SelectedBar3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SelectedBar3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// The second string resource, read with GetString under "SizeTable". As with ColorTable,
        /// the text is returned as stored, and this class does no parsing.
        /// </summary>
        internal static string SizeTable
        {
            get
            {
                return ResourceManager.GetString("SizeTable", resourceCulture);
            }
        }

        /// <summary>
        /// Slider images in Available, Float, Invalid and Press; there is no Focus form.
        /// </summary>
        internal static Bitmap SliderAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SliderAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SliderFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SliderFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SliderInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SliderInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SliderPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SliderPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// SortBar1 to SortBar3, another three-piece numbered set.
        /// </summary>
        internal static Bitmap SortBar1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SortBar1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SortBar2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SortBar2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap SortBar3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("SortBar3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TabBBackground1 to TabBBackground3 are the first of four TabB sets.
        /// </summary>
        internal static Bitmap TabBBackground1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBBackground1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBBackground2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBBackground2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBBackground3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBBackground3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TabBFloat runs from 1 to 4, one more than TabBBackground and TabBSelected, so the TabB
        /// sets do not all have the same count.
        /// </summary>
        internal static Bitmap TabBFloat1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBFloat1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBFloat2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBFloat2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBFloat3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBFloat3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBFloat4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBFloat4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TabBSelected1 to TabBSelected3, three pieces like TabBBackground.
        /// </summary>
        internal static Bitmap TabBSelected1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBSelected1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBSelected2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBSelected2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBSelected3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBSelected3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TabBUnselected1 to TabBUnselected4, the same count of four as TabBFloat.
        /// </summary>
        internal static Bitmap TabBUnselected1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBUnselected1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBUnselected2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBUnselected2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBUnselected3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBUnselected3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TabBUnselected4
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TabBUnselected4", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TBFloat and TBPress form a two-state pair under the TB prefix.
        /// </summary>
        internal static Bitmap TBFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TBFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TBPress is the second image of the TB pair.
        /// </summary>
        internal static Bitmap TBPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TBPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TitleBar1 to TitleBar3, the last three-piece bar set in key order.
        /// </summary>
        internal static Bitmap TitleBar1
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TitleBar1", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TitleBar2
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TitleBar2", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TitleBar3
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TitleBar3", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TouchCkb follows Ckb's Complex, Selected and Unselected states but adds a Press form to
        /// each, which gives five forms per state and fifteen properties in all.
        /// </summary>
        internal static Bitmap TouchCkbComplex
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbComplex", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbComplexFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbComplexFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbComplexFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbComplexFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbComplexInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbComplexInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbComplexPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbComplexPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TouchCkbSelected in plain, Float, Focus, Invalid and Press forms, each a separate key.
        /// </summary>
        internal static Bitmap TouchCkbSelected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbSelected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbSelectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbSelectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbSelectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbSelectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbSelectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbSelectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbSelectedPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbSelectedPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TouchCkbUnselected forms complete the fifteen TouchCkb properties.
        /// </summary>
        internal static Bitmap TouchCkbUnselected
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbUnselected", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbUnselectedFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbUnselectedFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbUnselectedFocus
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbUnselectedFocus", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbUnselectedInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbUnselectedInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TouchCkbUnselectedPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TouchCkbUnselectedPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TurnLeft images in four states: Available, Float, Invalid and Press.
        /// </summary>
        internal static Bitmap TurnLeftAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnLeftAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TurnLeftFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnLeftFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TurnLeftInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnLeftInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TurnLeftPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnLeftPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// TurnRight mirrors TurnLeft state for state.
        /// </summary>
        internal static Bitmap TurnRightAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnRightAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TurnRightFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnRightFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TurnRightInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnRightInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap TurnRightPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("TurnRightPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Up images in four states, matching Down.
        /// </summary>
        internal static Bitmap UpAvailable
        {
            get
            {
                object objectValue = ResourceManager.GetObject("UpAvailable", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap UpFloat
        {
            get
            {
                object objectValue = ResourceManager.GetObject("UpFloat", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap UpInvalid
        {
            get
            {
                object objectValue = ResourceManager.GetObject("UpInvalid", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap UpPress
        {
            get
            {
                object objectValue = ResourceManager.GetObject("UpPress", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// Yellow is the plain form of the Yellow pair.
        /// </summary>
        internal static Bitmap Yellow
        {
            get
            {
                object objectValue = ResourceManager.GetObject("Yellow", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        /// <summary>
        /// YellowFlicker is the last property in key order; like the other Flicker images it is
        /// looked up under its own key.
        /// </summary>
        internal static Bitmap YellowFlicker
        {
            get
            {
                object objectValue = ResourceManager.GetObject("YellowFlicker", resourceCulture);
                return (Bitmap)objectValue;
            }
        }
    }
}
