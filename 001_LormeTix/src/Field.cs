/*
 * Describes one form field: its id, name, type string, default value, choice text and page number.
 * ToXMLElement writes these as the attributes id, name, type, value and PageNo of a "Field"
 * element, and InitFromXMLElement reads the same attributes back. Where "value" goes depends on
 * the type string: the three selection types keep it in Formula1 and every other type keeps it in
 * DefaultValue. GetTypeName, GetTypeImage and GetTypeExampleImage map the same type strings to
 * localized text, an embedded image or a localized example image, and any unknown type falls back
 * to Text. NumberFormat, Validation, Operator and Formula2 are kept in memory only, because
 * neither XML method touches them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LormeTix
{
	public class Field
	{
		/// <summary>
		/// 字段名
		/// </summary>
		private string _Name = "";
		/// <summary>
        /// 类型
		/// </summary>
		private string _NumberFormat = "";
		/// <summary>
		/// 默认值
		/// </summary>
		private string _DefaultValue = "";
		/// <summary>
		/// 下拉数量
		/// </summary>
		private int _Validation = 0;
		/// <summary>
        /// 类型名（多选/单选/文本/数字/日期/长文本/下拉/标签）
		/// </summary>
		private string _NumberFormatName = "";
		/// <summary>
		/// 比较关系
		/// </summary>
		private int _Operator = 0;
		/// <summary>
        /// 第一项值
		/// </summary>
		private string _Formula1 = "";
		/// <summary>
        /// 第二项值
		/// </summary>
		private string _Formula2 = "";

        private string _Id = "";

        /// <summary>
        /// Starts at 1, so a field read from an element with no PageNo attribute is placed on page
        /// 1.
        /// </summary>
        private int _PageNo = 1;

		/// <summary>
        /// 字段名
        /// </summary>
        public string Name
		{
			get
			{
				return _Name;
			}
            set
			{
				_Name = value;
			}
		}

		/// <summary>
        /// 类型
		/// </summary>
		public string NumberFormat
		{
			get
			{
				return _NumberFormat;
			}
            set
			{
				_NumberFormat = value;
			}
		}

		/// <summary>
        /// 默认值
		/// </summary>
		public string DefaultValue
		{
            get
			{
				return _DefaultValue;
			}
            set
			{
				_DefaultValue = value;
			}
		}

		/// <summary>
        /// 下拉数量
		/// </summary>
		public int Validation
		{
			get
			{
				return _Validation;
			}
            set
			{
				_Validation = value;
			}
		}
		/// <summary>
        /// 类型名（多选/单选/文本/数字/日期/长文本/下拉/标签）
		/// </summary>
		public string NumberFormatName
		{
			get
			{
				return _NumberFormatName;
			}
            set
			{
				_NumberFormatName = value;
			}
		}

		/// <summary>
        /// 比较关系
		/// </summary>
		public int Operator
		{
			get
			{
				return _Operator;
			}
            set
			{
				_Operator = value;
			}
		}

		/// <summary>
        /// 第一项值
		/// </summary>
		public string Formula1
		{
			get
			{
				return _Formula1;
			}
			set
			{
				_Formula1 = value;
			}
		}

		/// <summary>
        /// 第二项值
		/// </summary>
		public string Formula2
		{
			get
			{
				return _Formula2;
			}
			set
			{
				_Formula2 = value;
			}
		}

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public int PageNo
        {
            get
            {
                return _PageNo;
            }
            set
            {
                _PageNo = value;
            }
        }

        #region OtherFunction
        public XmlElement ToXMLElement(XmlDocument xDoc)
        {
            XmlElement xmlField = xDoc.CreateElement("Field");

            XmlAttribute xAttrID = xDoc.CreateAttribute("id");
            xAttrID.Value = _Id;
            xmlField.Attributes.Append(xAttrID);

            XmlAttribute xAttrName = xDoc.CreateAttribute("name");
            xAttrName.Value = _Name;
            xmlField.Attributes.Append(xAttrName);

            XmlAttribute xAttrType = xDoc.CreateAttribute("type");
            xAttrType.Value = _NumberFormatName;
            xmlField.Attributes.Append(xAttrType);

            XmlAttribute xAttrValue = xDoc.CreateAttribute("value");
            // The choice between Formula1 and DefaultValue must match the one in
            // InitFromXMLElement, or values would not survive a save and reload.
            if (_NumberFormatName == "Multiple Selection" || _NumberFormatName == "Single Selection" || _NumberFormatName == "List Box Selection")  //下拉
            {
                xAttrValue.Value = _Formula1;
            }
            else
            {
                xAttrValue.Value = _DefaultValue;
            }
            xmlField.Attributes.Append(xAttrValue);

            XmlAttribute xAttrPageNo = xDoc.CreateAttribute("PageNo");
            xAttrPageNo.Value = _PageNo.ToString();
            xmlField.Attributes.Append(xAttrPageNo);

            return xmlField;
        }

        public void InitFromXMLElement(XmlElement xmlNode)
        {
            XmlAttribute xAttr;

            // Each attribute is optional; a missing attribute leaves the current value unchanged
            // instead of clearing it.
            xAttr = xmlNode.Attributes["id"];
            if (xAttr != null)
            {
                _Id = xAttr.Value;
            }

            xAttr = xmlNode.Attributes["name"];
            if (xAttr != null)
            {
                _Name = xAttr.Value;
            }

            // The type must be read before "value", because the type decides whether that value
            // goes to Formula1 or DefaultValue.
            xAttr = xmlNode.Attributes["type"];
            if (xAttr != null)
            {
                _NumberFormatName = xAttr.Value;
            }

            xAttr = xmlNode.Attributes["value"];
            if (xAttr != null)
            {
                if (_NumberFormatName == "Multiple Selection" || _NumberFormatName == "Single Selection" || _NumberFormatName == "List Box Selection")  //下拉
                {
                    _Formula1 = xAttr.Value;
                }
                else
                {
                    _DefaultValue = xAttr.Value;
                }
            }

            xAttr = xmlNode.Attributes["PageNo"];
            if (xAttr != null)
            {
                // Convert.ToInt16 throws FormatException for text that is not a number and
                // OverflowException for a number outside the Int16 range, such as 40000, even
                // though _PageNo is an int.
                _PageNo = Convert.ToInt16(xAttr.Value);
            }
        }

        /// <summary>
        /// Returns the localized display name for the type, for example the "Field_List" message
        /// for "List Box Selection".
        /// </summary>
        public string GetTypeName()
        {
            switch (_NumberFormatName)
            {
                case "Multiple Selection":
                    return Utils.GetMessage("Field_MulSelect");
                case "Single Selection":
                    return Utils.GetMessage("Field_Select");
                case "Text":
                    return Utils.GetMessage("Field_Text");
                case "Number":
                    return Utils.GetMessage("Field_Number");
                case "Date":
                    return Utils.GetMessage("Field_Date");
                case "Multi-line Text":
                    return Utils.GetMessage("Field_MulText");
                case "List Box Selection":
                    return Utils.GetMessage("Field_List");
                case "Descriptive Text":
                    return Utils.GetMessage("Field_Label");
                default:
                    return Utils.GetMessage("Field_Text");
            }
        }

        public System.Drawing.Image GetTypeImage()
        {
            switch (_NumberFormatName)
            {
                case "Multiple Selection":
                    return Properties.Resources.CheckBox;
                case "Single Selection":
                    return Properties.Resources.RadioButton;
                case "Text":
                    return Properties.Resources.Text;
                case "Number":
                    return Properties.Resources.Number;
                case "Date":
                    return Properties.Resources.Date;
                case "Multi-line Text":
                    return Properties.Resources.MulText;
                case "List Box Selection":
                    return Properties.Resources.ListBox;
                case "Descriptive Text":
                    return Properties.Resources.Label;
                default:
                    return Properties.Resources.Text;
            }
        }

        public System.Drawing.Image GetTypeExampleImage()
        {
            switch (_NumberFormatName)
            {
                case "Multiple Selection":
                    return Utils.GetMessageImage("check_exa");
                case "Single Selection":
                    return Utils.GetMessageImage("option_exa");
                case "Text":
                    return Utils.GetMessageImage("text_exa");
                case "Number":
                    return Utils.GetMessageImage("number_exa");
                case "Date":
                    return Utils.GetMessageImage("date_exa");
                case "Multi-line Text":
                    return Utils.GetMessageImage("area_exa");
                case "List Box Selection":
                    return Utils.GetMessageImage("list_exa");
                case "Descriptive Text":
                    return Utils.GetMessageImage("Label_exa");
                default:
                    return Utils.GetMessageImage("text_exa");
            }
        }

        /// <summary>
        /// Returns the default value trimmed for a one-line display. Other types return it
        /// unchanged.
        /// </summary>
        public string GetDefaultValueFormated()
        {
            string strResult = _DefaultValue;
            if (_NumberFormatName == "Date")
            {
                try
                {
                    // Parses with the invariant culture and re-formats with the current culture's
                    // short date pattern. Text that does not parse is returned as stored, because
                    // the catch swallows the error.
                    strResult = Convert.ToDateTime(strResult, System.Globalization.DateTimeFormatInfo.InvariantInfo).ToShortDateString();
                }
                catch
                {
                }
            }
            else if (_NumberFormatName == "Multi-line Text")
            {
                // Keeps only the first line: "abc\r\ndef" gives "abc". If the text starts with
                // "\r\n", i is 0, the test i > 0 fails, and the whole string is kept.
                int i = strResult.IndexOf("\r\n");
                if (i > 0)
                {
                    strResult = strResult.Substring(0, i);
                }
            }
            return strResult;
        }
        #endregion
    }
}
