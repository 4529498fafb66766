/*
 * Converts a millimetre-based print template XML file into a new template document for a 3107
 * device. TplTo3107 builds an empty destination skeleton, loads the source, writes header
 * attributes onto the destination root, picks the dpi from the device type, then walks the source
 * elements. For each element, UnitConvert first rewrites its position and size attributes in place
 * into device dots, and a handler chosen by element name appends a line, rect, text, hist or
 * scatter element. The handlers share the desXmlDoc, desRoot and dpi fields, which each TplTo3107
 * call resets, and the result is saved with an overwrite prompt.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using PrintPlatform.Common;
using PrintPlatform.TemplateManager;

namespace PrintPlatform.TemplateConverter
{
	public class Tpl3107Converter
	{
		/// <summary>
		/// Matched against the source Align attribute exactly and case-sensitively; only this value
		/// produces centred text with a begin/end span.
		/// </summary>
		private const string MID = "Mid";
		/// <summary>
		/// A PicRect whose PrintID equals this value becomes a scatter element; every other PicRect
		/// becomes a hist element.
		/// </summary>
		private const string Idv_Scatter_Diff = "IDV_SCATTER_DIFF";
		private const string PrintID = "PrintID";
		private const string Align = "Align";		///< 某些对象的对齐属性
		private const string Height = "Height";
		private const string Width = "Width";
		private const string SrcPoint = "ScrPoint";		///< 原始坐标点
		private const string StartPoint = "StartPoint"; ///< 线对象的起点
		private const string EndPoint = "EndPoint";		///< 线对象的终点

		#region 添加3107模板关键字
		private const string Tpl_Keyword_Scatter = "scatter"; //散点图
		private const string Tpl_Keyword_Header = "header";
		private const string Tpl_Keyword_X = "x";
		private const string Tpl_Keyword_Center = "center";
		private const string Tpl_Keyword_Align = "align";
		private const string Tpl_Keyword_Dynamic = "dynamic";
		#endregion
		
		private string device = null;
		private string orient = null;
		private string capacity = null;
		private string fontSize = null;
		/// <summary>
		/// Zero until InitDpi runs; every millimetre conversion and font size multiplies by it, so
		/// calling them earlier yields zero.
		/// </summary>
		private int dpi;                        /// Dot per inch
		/// <summary>
		/// Rebuilt by Create3107Tpl on each TplTo3107 call; every handler appends into a child of
		/// desRoot.
		/// </summary>
		private XmlDocument desXmlDoc = null;
		private String desDocName = null;
		private XmlNode desRoot = null;

		private XmlDocument srcXmlDoc = null;
		private String srcDocName = null;
		private XmlNode srcRoot = null;

		public string Device { get { return device; } set { device = value; } }
		public string Orient { get { return orient; } set { orient = value; } }
		public string Capacity { get { return capacity; } set { capacity = value; } }
		public string FontSize { get { return fontSize; } set { fontSize = value; } }

		/// <summary>
		/// Copies the four header values once; they are written onto the destination root on each
		/// conversion and can be changed through the properties in between.
		/// </summary>
		public Tpl3107Converter(Tpl3107Info tplInfo)
		{
            if (tplInfo == null)
            {
                throw new ArgumentNullException("tplInfo");
            }

			Capacity = tplInfo.Capacity;
            Device = tplInfo.Device;
            FontSize = tplInfo.FontSize;
            Orient = tplInfo.Orient;
		}

		/// <summary>
		/// The steps must run in this order. WriteTemplInfo needs desRoot from Create3107Tpl.
		/// InitDpi reads the device attribute that WriteTemplInfo wrote. ConvertControl needs dpi.
		/// Returns false when the source cannot be parsed, saving fails or the user declines to overwrite.
		/// </summary>
		public bool TplTo3107(string desDocName, string srcDocName)
		{
			bool saveFlag = false;

			// The skeleton is built before the source is read, so even a failed load leaves a
			// fresh empty destination in desXmlDoc.
			Create3107Tpl();//创建3107*.tpl
			ReadTpl(srcDocName); //初始化srcXmlDoc和srcRoot
			if (srcRoot == null)
			{
				return false;
			}

            string xmldeviceVersion = "1.0";

			// The source header's PaperType, as text, becomes the papersize attribute that GetSize
			// matches against names such as A4.
			TplHeadInfo info = TemplateReader.ReadTemplateInfo(srcDocName);
            string papersize = info.PaperType.ToString();

			WriteTemplInfo(xmldeviceVersion, Device, papersize, Orient, Capacity, FontSize);
			InitDpi();//初始化dpi字段
			ConvertControl();

			saveFlag = Save(desXmlDoc, desDocName);

			return saveFlag;
		}

		/// <summary>
		/// Builds an XML declaration and a template root with header, static, dynamic and tail
		/// children in that order. IsEmpty false makes each element serialize with an explicit end
		/// tag even when empty. Exceptions are only logged, not rethrown.
		/// </summary>
		private void Create3107Tpl()
		{
			desXmlDoc = new XmlDocument();
			try
			{
				XmlDeclaration xmldecl = desXmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				desXmlDoc.AppendChild(xmldecl);

				desRoot = desXmlDoc.CreateElement("template");
                ((XmlElement)desRoot).IsEmpty = false;
                desXmlDoc.AppendChild(desRoot);

				XmlElement headerEle = desXmlDoc.CreateElement(Tpl_Keyword_Header);
                headerEle.IsEmpty = false;
				desRoot.AppendChild(headerEle);

				XmlElement staticEle = desXmlDoc.CreateElement("static");
                staticEle.IsEmpty = false;
				desRoot.AppendChild(staticEle);

				XmlElement dynamicEle = desXmlDoc.CreateElement(Tpl_Keyword_Dynamic);
                dynamicEle.IsEmpty = false;
				desRoot.AppendChild(dynamicEle);

				XmlElement tailEle = desXmlDoc.CreateElement("tail");
                tailEle.IsEmpty = false;
				desRoot.AppendChild(tailEle);
			}
			catch (System.Exception e)
			{
				ExceptionLog.WriteToLogFile(e);
			}
		}

		/// <summary>
		/// Sets six attributes on the destination root, replacing any of the same name; InitDpi and
		/// GetSize read device and papersize back from here rather than from the fields.
		/// </summary>
		private void WriteTemplInfo(string version, string device, string papersize, string orient, string pagecapacity, string defaultfontsize)
		{
			XmlElement rootElement = (XmlElement)this.desRoot;
			rootElement.SetAttribute("version", version);
			rootElement.SetAttribute("device", device);
			rootElement.SetAttribute("papersize", papersize);
			rootElement.SetAttribute("orient", orient);
			rootElement.SetAttribute("pagecapacity", pagecapacity);
			rootElement.SetAttribute("defaultfontsize", defaultfontsize);
		}

		/// <summary>
		/// External references in the source are not resolved. Parse errors are only logged, and
		/// srcRoot is then left null.
		/// </summary>
		private void ReadTpl(string srcDocName)
		{
			this.srcDocName = srcDocName;

			srcXmlDoc = new XmlDocument();
			srcXmlDoc.XmlResolver = null;

			// Only XmlException is caught here; a missing or unreadable file raises a different
			// exception that passes out of TplTo3107.
			try
			{
				srcXmlDoc.Load(srcDocName);
			}
			catch (System.Xml.XmlException e)
			{
				ExceptionLog.WriteToLogFile(e);
				srcRoot = null;
				return;
			}
			srcRoot = srcXmlDoc.DocumentElement;
		}

		/// <summary>
		/// Emits a line from StartPoint and EndPoint, already in device dots after UnitConvert. The
		/// parent name is resolved with SelectSingleNode relative to desRoot, so it must name one
		/// of the skeleton's children.
		/// </summary>
		private void LineProc(string parent, System.Xml.XmlElement xe)
		{
			XmlElement lineElement = desXmlDoc.CreateElement("line");
			Point startPoint = DataTypeConverter.StringToPoint(xe.GetAttribute(Tpl3107Converter.StartPoint));
			Point endPoint = DataTypeConverter.StringToPoint(xe.GetAttribute(Tpl3107Converter.EndPoint));
			lineElement.SetAttribute("x1", startPoint.X.ToString());
			lineElement.SetAttribute("y1", startPoint.Y.ToString());
			lineElement.SetAttribute("x2", endPoint.X.ToString());
			lineElement.SetAttribute("y2", endPoint.Y.ToString());
			
			XmlNode parentNode = desRoot.SelectSingleNode(parent);
			parentNode.AppendChild(lineElement);
		}

		/// <summary>
		/// Emits a rectangle from the top-left ScrPoint plus Width and Height: ScrPoint 10,20 with
		/// Width 100 and Height 30 gives x1 10, y1 20, x2 110, y2 50.
		/// </summary>
		private void Rect(string parent, System.Xml.XmlElement xe)
		{
			XmlElement rectElement = desXmlDoc.CreateElement("rect");
			Point srcPoint = DataTypeConverter.StringToPoint(xe.GetAttribute(Tpl3107Converter.SrcPoint));
			rectElement.SetAttribute("x1", srcPoint.X.ToString());
			rectElement.SetAttribute("y1", srcPoint.Y.ToString());
			int x2 = srcPoint.X + Convert.ToInt32(xe.GetAttribute(Tpl3107Converter.Width));
			rectElement.SetAttribute("x2", x2.ToString());
			int y2 = srcPoint.Y + Convert.ToInt32(xe.GetAttribute(Tpl3107Converter.Height));
			rectElement.SetAttribute("y2", y2.ToString());

			XmlNode parentNode = desRoot.SelectSingleNode(parent);
			parentNode.AppendChild(rectElement);
		}

		/// <summary>
		/// 根据文本属性得到字体大小
		/// </summary>
		/// <param name="xe"></param>
		/// <returns>字体大小</returns>
		private Int32 GetFontSize(XmlElement xe)
		{
			// Depends on dpi, so it must run after InitDpi; the size calculation itself is
			// delegated to Tpl55Converter.
			Font font = DataTypeConverter.StringToFont(xe.GetAttribute("TextFont"));
			return Tpl55Converter.GetFontSize(font, dpi);
		}

		/// <summary>
		/// 根据属性判断是否可见
		/// </summary>
		private bool IsVisible(string attrValue)
		{
			// True only when the text between the first and any second underscore equals visible,
			// ignoring case: Name_Visible and a_VISIBLE_b give true, while Visible, Name_Hidden,
			// empty or null give false. With an underscore present, Split always yields at least
			// two parts.
			if (attrValue == null || attrValue.Length == 0)
			{
				return false;
			}
			
			if (attrValue.Contains("_") == false)
			{
				return false;
			}
			bool visible = false;
			string[] strArray = attrValue.Split('_');

			if (1 <= strArray.Length)
			{
				if (strArray[1].ToLower() == "visible")
				{
					visible = true;
				}
			}
			return visible;
		}

		/// <summary>
		/// 文本
		/// </summary>
		/// <param name="xe"></param>
		private void Text(string parent, System.Xml.XmlElement xe)
		{
			// The y written is the bottom of the source box, top plus Height. With Align Mid the
			// horizontal span is kept as x_begin and x_end and alignment becomes center; otherwise
			// only the left x is kept and Align is passed lowercased. ScrPoint 50,100, Width 200,
			// Height 24 and Mid give x_begin 50, x_end 250, y 124.
			XmlElement textElement = desXmlDoc.CreateElement("text");
			Point srcPoint = DataTypeConverter.StringToPoint(xe.GetAttribute(SrcPoint));
			string align = xe.GetAttribute(Tpl3107Converter.Align);
			if (align.Equals(MID))
			{
				int width = Convert.ToInt32(xe.GetAttribute(Tpl3107Converter.Width));
				int begin = srcPoint.X;
				int end = begin + width;
				textElement.SetAttribute("x_begin", begin.ToString());
				textElement.SetAttribute("x_end", end.ToString());
				textElement.SetAttribute(Tpl_Keyword_Align, Tpl_Keyword_Center);
			}
			else
			{
				textElement.SetAttribute(Tpl_Keyword_X, srcPoint.X.ToString());
				textElement.SetAttribute(Tpl_Keyword_Align, align.ToLower());
			}
			int y = srcPoint.Y + Convert.ToInt32(xe.GetAttribute(Tpl3107Converter.Height));
			textElement.SetAttribute("y", y.ToString());
			string str = xe.GetAttribute(Tpl3107Converter.PrintID);
			textElement.SetAttribute("str", str);
			textElement.SetAttribute("size", GetFontSize(xe).ToString());

			XmlNode parentNode = desRoot.SelectSingleNode(parent);
			parentNode.AppendChild(textElement);
		}

		/// <summary>
		/// When IsPrintBorderLine is true the border rect is appended first, so it directly
		/// precedes the text it frames under the same parent.
		/// </summary>
		private void TextRectProc(string parent, System.Xml.XmlElement xe)
		{
			bool isPrintBorderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));

			//文本框有边线属性取出后，在模板中创建框对象, 后面用特定的类型和后面的文本对象绑定
			if (isPrintBorderLine == true)
			{
				Rect(parent, xe);
			}
			Text(parent, xe);
		}

		private void PicRectProc(string parent, System.Xml.XmlElement xe)
		{
			HistPicProc(parent, xe);
		}

		/// <summary>
		/// Writes x, the bottom y (top plus Height), width and height copied as already converted
		/// strings, and PrintID as data; the element is scatter only for an exact IDV_SCATTER_DIFF
		/// match.
		/// </summary>
		private void HistPicProc(string parent, System.Xml.XmlElement xe)
		{
			XmlElement histScatterElement = null;
			if (xe.GetAttribute(Tpl3107Converter.PrintID).Equals(Idv_Scatter_Diff))
			{
				histScatterElement = desXmlDoc.CreateElement(Tpl_Keyword_Scatter);
			}
			else
			{
				histScatterElement = desXmlDoc.CreateElement("hist");
			}
			Point srcPoint = DataTypeConverter.StringToPoint(xe.GetAttribute(Tpl3107Converter.SrcPoint));
			histScatterElement.SetAttribute("x", srcPoint.X.ToString());
			int y = srcPoint.Y + Convert.ToInt32(xe.GetAttribute(Tpl3107Converter.Height));
			histScatterElement.SetAttribute("y", y.ToString());
			histScatterElement.SetAttribute("width", xe.GetAttribute(Tpl3107Converter.Width));
			histScatterElement.SetAttribute("height", xe.GetAttribute(Tpl3107Converter.Height));
			histScatterElement.SetAttribute("data", xe.GetAttribute(PrintID));

			XmlNode parentNode = desRoot.SelectSingleNode(parent);
			parentNode.AppendChild(histScatterElement);
		}

		/// <summary>
		/// Applies the same dispatch as ConvertControl to a group's children and recurses into
		/// nested groups at any depth. A nested group's own attributes are unit-converted too,
		/// though only its children produce output; unknown names are skipped.
		/// </summary>
		public void BusinessObjsProc(System.Xml.XmlElement xe)
		{
			if (xe == null)
			{
				return;
			}
			if (xe.HasChildNodes == false)
			{
				return;
			}

			foreach (XmlElement element in xe.ChildNodes)
			{
				string parent = GetParent(element);
				if (parent != null)
				{
					UnitConvert(element);
					switch (element.Name)
					{
						case "Line":
							LineProc(parent, element);
							break;
						case "TextRect":
							TextRectProc(parent, element);
							break;
						case "PicRect":
							PicRectProc(parent, element);
							break;
						case "BusinessObjs":
							BusinessObjsProc(element);
							break;
						default:
							break;
					}
				}
			}

		}

		/// <summary>
		/// Every branch yields the dynamic section, so all objects land under dynamic whatever
		/// EveryPagePrint and PageRepeatPrint hold; null is returned only for a null element, which
		/// callers use to skip it.
		/// </summary>
		private string GetParent(System.Xml.XmlElement xe)
		{
			if (xe == null)
			{
				return null;
			}
			string parent = null;

			bool everyPage = DataTypeConverter.StringToBool(xe.GetAttribute("EveryPagePrint"));
			bool isRepeat = DataTypeConverter.StringToBool(xe.GetAttribute("PageRepeatPrint"));

			
			if (everyPage && isRepeat != false)
			{//有时候模板配置的属性中每页打印
				parent = Tpl_Keyword_Dynamic;
			}
			else if (everyPage && !isRepeat)
			{
				parent = Tpl_Keyword_Dynamic;
			}
			else if (!everyPage && isRepeat != false)
			{//配置文件中就是某页某份打印
				parent = Tpl_Keyword_Dynamic;
			}
			else
			{
				parent = Tpl_Keyword_Dynamic;
			}
			

			return parent;
		
		}

		/// <summary>
		/// Walks only the root's direct children; non-element nodes such as comments become null
		/// through the as cast and are skipped via GetParent. UnitConvert rewrites the source
		/// element in place, so it must run once per element, before its handler reads coordinates.
		/// </summary>
		private void ConvertControl()
		{
			XmlElement srcRootElement = (XmlElement)srcRoot;

			foreach (XmlNode node in srcRootElement.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				string parent = GetParent(element);
				if (parent != null)
				{
					UnitConvert(element);
					switch (element.Name)
					{
						case "Line":
							LineProc(parent, element);
							break;
						case "TextRect":
							TextRectProc(parent, element);
							break;
						case "PicRect":
							PicRectProc(parent, element);
							break;
						case "BusinessObjs":
							BusinessObjsProc(element);
							break;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Accepts only non-empty strings of numeric characters not starting with 0: 120 gives
		/// true, while 012, 0 and -5 give false. Char.IsNumber also accepts numeric characters
		/// outside 0-9.
		/// </summary>
		private static bool IsInteger(string str)
		{
			bool isInt = true;
			if (str == null || str.Length == 0)
			{
				return false;
			}
			char[] charArray = str.ToCharArray();
			if (charArray[0] == '0')
			{
				isInt = false;
			}
			for (int i = 0; i < str.Length; ++i)
			{
				if (Char.IsNumber(str, i) == false)
				{
					isInt = false;
				}
			}
			return isInt;
		}

		/// <summary>
		/// Uses an approximate 0.0394 inches per millimetre: A4 at 72 dpi gives 210 × 0.0394 × 72 =
		/// 595.7, rounded to 596, by 297 × 0.0394 × 72 = 842.5, rounded to 843. CUSTOM and unlisted
		/// names give 0 by 0. Needs WriteTemplInfo and InitDpi first.
		/// </summary>
		private Size GetSize()
		{
			Size size = new Size(0, 0);
			double inchesPerMm = 0.0394;
			XmlElement desElement = (XmlElement)desRoot;
			string paperSize = desElement.GetAttribute("papersize");
			switch (paperSize)
			{
				case "A3":
					size.Width = Convert.ToInt32(297 * inchesPerMm * dpi);
					size.Height = Convert.ToInt32(420 * inchesPerMm * dpi);
					break;
				case "A4":
					size.Width = Convert.ToInt32(210 * inchesPerMm * dpi);
					size.Height = Convert.ToInt32(297 * inchesPerMm * dpi);
					break;
				case "A5":
					size.Width = Convert.ToInt32(148 * inchesPerMm * dpi);
					size.Height = Convert.ToInt32(210 * inchesPerMm * dpi);
					break;
				case "B4":
					size.Width = Convert.ToInt32(257 * inchesPerMm * dpi);
					size.Height = Convert.ToInt32(364 * inchesPerMm * dpi);
					break;
				case "B5":
					size.Width = Convert.ToInt32(182 * inchesPerMm * dpi);
					size.Height = Convert.ToInt32(257 * inchesPerMm * dpi);
					break;
				case "B6":
					size.Width = Convert.ToInt32(128 * inchesPerMm * dpi);
					size.Height = Convert.ToInt32(182 * inchesPerMm * dpi);
					break;
				case "CUSTOM":
					size.Width = 0;
					size.Height = 0;
					break;
			}

			return size;
		}

		/// <summary>
		/// 判断每个属性，看其是否需要被转为3107属性单位
		/// </summary>
		/// <param name="attrName">模板属性名</param>
		/// <returns>当需要被转换的时候返回true，不需要被转换返回false</returns>
		private bool NeedConvertUnit(string attrName)
		{
			// Exact, case-sensitive match against the five coordinate and size names; every other
			// attribute passes through unscaled.
			string[] attrNameArray = { Tpl3107Converter.SrcPoint, Tpl3107Converter.Width, Tpl3107Converter.Height,
									Tpl3107Converter.StartPoint, Tpl3107Converter.EndPoint};
			foreach (string bufAttrName in attrNameArray)
			{
				if (bufAttrName == attrName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Convert the mm unit to 3107 device unit.
		/// </summary>
		/// <param name="xe">XmlElement instance, which contain unit that is millimeter. 
		/// The xe will be converted to 3107 device unit.</param>
		private void UnitConvert(System.Xml.XmlElement xe)
		{
			// Point attributes have both coordinates scaled, Width and Height a single value.
			// Values must be whole-millimetre integers, since Convert.ToInt32 throws on text such
			// as 10.5.
			if (xe == null)
			{
				return;
			}

			for (int i = 0; i < xe.Attributes.Count; i++)
			{
				string attrName = xe.Attributes[i].Name;
				if (NeedConvertUnit(attrName) == true)
				{
					if (attrName == Tpl3107Converter.SrcPoint || attrName == Tpl3107Converter.StartPoint || attrName == Tpl3107Converter.EndPoint)
					{
						Point pointInMM = DataTypeConverter.StringToPoint(xe.Attributes[i].Value);
						Point pointIn3107 = new Point(ConvertMMTo3107Val(pointInMM.X), ConvertMMTo3107Val(pointInMM.Y));
						xe.Attributes[i].Value = DataTypeConverter.PointToString(pointIn3107);
					}
					else
					{
						Int32 valInMm = Convert.ToInt32(xe.Attributes[i].Value);
						Int32 valIn3107 = ConvertMMTo3107Val(valInMm);
						xe.Attributes[i].Value = valIn3107.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Divides by 25.4 millimetres per inch and multiplies by dpi, then adds 0.5 before
		/// Convert.ToInt32 rounds again, so fractional results round up: 5 mm at 72 dpi is 14.17,
		/// plus 0.5 is 14.67, giving 15.
		/// </summary>
		private int ConvertMMTo3107Val(Int32 mmValue)
		{
			const double InchesPerMillimeter = 0.03937007874015748; //1毫米＝0.03937英寸

			int newVal = 0;
			double pixelVal = mmValue * InchesPerMillimeter * dpi;
			newVal = Convert.ToInt32(pixelVal + 0.5); //四舍五入
			return newVal;
		}

		/// <summary>
		/// 初始化dpi资源，将在将mm为单位的3107值转换为3107值需要用到此dpi 
		/// </summary>
		private void InitDpi()
		{
			// Only recorder, in any case, selects 200 dpi; any other value, including a missing
			// attribute read as empty, selects 72.
			XmlElement desElement = (XmlElement)desRoot;
			string deviceType = desElement.GetAttribute("device");
			const int dpi200 = 200;
			const int dpi72 = 72;

			//PRINTER打印机的dpi是72
			//Recorder打印机的dpi是200
		    if (deviceType.ToLower() == "recorder")
			{
				dpi = dpi200;
				return;
			}
		    dpi = dpi72;
		}
		
		/// <summary>
		/// False for a null document or empty name. An existing file triggers a modal OK/Cancel box
		/// defaulting to Cancel, and nothing is written unless OK is chosen; any exception while
		/// saving is logged and returned as false.
		/// </summary>
		private bool Save(XmlDocument xmlDoc, string docName)
		{
			bool saveFlag = false;
			if (xmlDoc == null || docName == null || docName.Length == 0 )
			{
				return false;
			}

			try
			{
				FileInfo fi = new FileInfo(docName);
				if (fi.Exists)
				{
					DialogResult dr = MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILEEXIST"),
										ResourceManager.GetString("IDS_PRINT_OVERRIDEORNOT"),
										MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					if (DialogResult.OK == dr)
					{
						xmlDoc.Save(docName);
						saveFlag = true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					xmlDoc.Save(docName);
					saveFlag = true;
				}
			}
			catch (System.Xml.XmlException e)
			{
				ExceptionLog.WriteToLogFile(e);
				return false;
			}
			catch (System.ArgumentException e)
			{
				ExceptionLog.WriteToLogFile(e);
				return false;
			}
			catch (System.IO.IOException e)
			{
				ExceptionLog.WriteToLogFile(e);
				return false;
			}
			catch (System.Exception e)
			{
				ExceptionLog.WriteToLogFile(e);
				return false;
			}
			
			return saveFlag;
		}
	}
}
