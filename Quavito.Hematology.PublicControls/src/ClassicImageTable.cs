/*
 * Keeps the theme resources that drawing code looks up by name: images, colors and sizes. One
 * instance is created on first access through Instance, and its constructor fills the color and
 * size tables from the ColorTable and SizeTable text resources. Images are loaded from the
 * resource manager on demand and cached separately for each managed thread. Colors and sizes live
 * in one table each, shared by all threads. Every Update method adds a name or replaces it, so a
 * theme can override loaded values at run time.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;

    public class ClassicImageTable : IImageTable
    {
        /// <summary>
        /// Holds the single instance, created the first time Instance is read.
        /// </summary>
        private static ClassicImageTable instace;

        /// <summary>
        /// Characters trimmed from keys and numbers when parsing: the ASCII space and the
        /// full-width ideographic space (U+3000).
        /// </summary>
        private char[] spaceCharArr = new char[] { ' ', '　' };

        /// <summary>
        /// Line separator for the resource tables; lines split only on CR LF, so text using bare LF
        /// is read as one line.
        /// </summary>
        private string returnStr = "\r\n";

        private string equalStr = "=";

        private string commaStr = ",";

        /// <summary>
        /// Image caches keyed by managed thread id, each mapping a resource name to its image. An
        /// image stored from one thread is not seen by lookups on another thread.
        /// </summary>
        private Dictionary<int, Dictionary<string, Image>> imageDict = new Dictionary<int, Dictionary<string, Image>>();

        private Dictionary<string, Color> colorDict = new Dictionary<string, Color>();

        private Dictionary<string, int> sizeDict = new Dictionary<string, int>();

        private ClassicImageTable()
        {
            this.InitColorDict();
            this.InitSizeDict();
        }

        public static ClassicImageTable Instance
        {
            get
            {
                if (instace == null)
                {
                    instace = new ClassicImageTable();
                }
                return instace;
            }
        }

        private static int CurThreadID
        {
            get
            {
                return Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <summary>
        /// Looks in the calling thread's cache, creating that cache on first use, and falls back to
        /// the resource manager with the resources' culture. Only a found image is cached, so a
        /// missing name returns null and is looked up again on every call.
        /// </summary>
        public Image GetImage(string name)
        {
            int threadId = CurThreadID;
            Dictionary<string, Image> images = null;
            if (!this.imageDict.TryGetValue(threadId, out images))
            {
                images = new Dictionary<string, Image>();
                this.imageDict.Add(threadId, images);
            }
            Image img = null;
            if (!images.TryGetValue(name, out img))
            {
                img = (Image)Properties.Resources.ResourceManager.GetObject(name, Properties.Resources.Culture);
                if (img != null)
                {
                    images.Add(name, img);
                }
            }
            return img;
        }

        /// <summary>
        /// Replaces or adds the image only in the calling thread's cache; other threads keep their
        /// own copies or reload from resources.
        /// </summary>
        public void UpdateImage(string name, Image img)
        {
            int threadId = CurThreadID;
            Dictionary<string, Image> images = null;
            if (!this.imageDict.TryGetValue(threadId, out images))
            {
                images = new Dictionary<string, Image>();
                this.imageDict.Add(threadId, images);
            }
            images[name] = img;
        }

        /// <summary>
        /// Unknown names give Color.Empty rather than an exception.
        /// </summary>
        public Color GetColor(string name)
        {
            if (this.colorDict.ContainsKey(name))
            {
                return this.colorDict[name];
            }
            return Color.Empty;
        }

        public void UpdateColor(string name, Color color)
        {
            this.colorDict[name] = color;
        }

        /// <summary>
        /// Unknown names give -1, so callers can tell a missing size from a real one.
        /// </summary>
        public int GetSize(string name)
        {
            if (this.sizeDict.ContainsKey(name))
            {
                return this.sizeDict[name];
            }
            return -1;
        }

        public void UpdateSize(string name, int size)
        {
            this.sizeDict[name] = size;
        }

        /// <summary>
        /// Each line reads "key = a, r, g, b". A line needs exactly one "=" with text on both sides
        /// and exactly four comma-separated numbers, in Color.FromArgb order (alpha first);
        /// otherwise it is skipped. Example: "Border = 255, 10, 20, 30" stores "Border" as A=255,
        /// R=10, G=20, B=30. A later line with the same key overwrites an earlier one. A
        /// non-numeric part makes Convert.ToInt32 throw, and a number outside 0 to 255 makes
        /// FromArgb throw; either error escapes the constructor.
        /// </summary>
        private void InitColorDict()
        {
            this.colorDict.Clear();
            string colorString = Properties.Resources.ColorTable;
            if (!string.IsNullOrEmpty(colorString))
            {
                string[] colorArray = colorString.Split(new string[] { returnStr }, StringSplitOptions.RemoveEmptyEntries);
                string key = string.Empty;
                string value = string.Empty;
                if (colorArray != null && colorArray.Length > 0)
                {
                    foreach (string cStr in colorArray)
                    {
                        // Empty entries are dropped, so "key=" yields one part and "a=b=c" yields
                        // three; both fail the length check.
                        string[] strArr = cStr.Split(new string[] { equalStr }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArr != null && strArr.Length == 2)
                        {
                            key = strArr[0].Trim(spaceCharArr);
                            string[] rgbArr = strArr[1].Split(new string[] { commaStr }, StringSplitOptions.RemoveEmptyEntries);
                            if (rgbArr != null && rgbArr.Length == 4)
                            {
                                this.colorDict[key] = Color.FromArgb(Convert.ToInt32(rgbArr[0].Trim(spaceCharArr)), Convert.ToInt32(rgbArr[1].Trim(spaceCharArr)),
                                    Convert.ToInt32(rgbArr[2].Trim(spaceCharArr)), Convert.ToInt32(rgbArr[3].Trim(spaceCharArr)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each line reads "key = number", for example "TabHeight = 24" stores 24 under
        /// "TabHeight". Lines without exactly one "=" are skipped, duplicates overwrite, and a
        /// non-numeric value throws out of the constructor.
        /// </summary>
        private void InitSizeDict()
        {
            this.sizeDict.Clear();
            string sizeString = Properties.Resources.SizeTable;
            if (!string.IsNullOrEmpty(sizeString))
            {
                string[] sizeArray = sizeString.Split(new string[] { returnStr }, StringSplitOptions.RemoveEmptyEntries);
                string key = string.Empty;
                int value = 0;
                if (sizeArray != null && sizeArray.Length > 0)
                {
                    foreach (string sStr in sizeArray)
                    {
                        if (!string.IsNullOrEmpty(sStr))
                        {
                            string[] strArr = sStr.Split(new string[] { equalStr }, StringSplitOptions.RemoveEmptyEntries);
                            if (strArr != null && strArr.Length == 2)
                            {
                                key = strArr[0].Trim(spaceCharArr);
                                value = Convert.ToInt32(strArr[1].Trim(spaceCharArr));
                                this.sizeDict[key] = value;
                            }
                        }
                    }
                }
            }
        }
    }
}
