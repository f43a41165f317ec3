// Stand-in for the HTMLEditorControl HTML editor used by frmQuestionnaire: a multiline text box
// that holds and shows the HTML document, which the user may edit. BodyHtml is the part between
// the body tags, BodyText that part without its tags.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace HTMLEditorControl
{
    public enum FontSize { NA = 0, One = 1, Two = 2, Three = 3, Four = 4, Five = 5, Six = 6, Seven = 7 }

    public class Editor : UserControl
    {
        private static readonly Regex BodyRegex = new Regex(@"(<body[^>]*>)(.*)(</body\s*>)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private readonly TextBox mText;
        private bool mSetting;
        private FontSize mFontSize = FontSize.Three;

        public Editor()
        {
            mText = new TextBox();
            mText.Multiline = true;
            mText.AcceptsReturn = true;
            mText.AcceptsTab = true;
            mText.ScrollBars = ScrollBars.Both;
            mText.WordWrap = true;
            mText.Dock = DockStyle.Fill;
            mText.TextChanged += Text_TextChanged;
            Controls.Add(mText);
        }

        /// <summary>Raised when the user edits the document.</summary>
        public event EventHandler Changed;

        /// <summary>The whole HTML document.</summary>
        public string DocumentText
        {
            get { return mText.Text; }
            set { SetDocument(value ?? ""); }
        }

        /// <summary>The HTML between the body tags (the whole document when it has no body tag).</summary>
        public string BodyHtml
        {
            get
            {
                Match m = BodyRegex.Match(mText.Text);
                return m.Success ? m.Groups[2].Value : mText.Text;
            }
            set
            {
                string body = value ?? "";
                Match m = BodyRegex.Match(mText.Text);
                if (m.Success)
                    SetDocument(mText.Text.Substring(0, m.Groups[2].Index) + body + mText.Text.Substring(m.Groups[2].Index + m.Groups[2].Length));
                else
                    SetDocument(body);
            }
        }

        /// <summary>The body as plain text: tags removed, line breaks kept, entities decoded.</summary>
        public string BodyText
        {
            get
            {
                string html = BodyHtml;
                html = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                html = Regex.Replace(html, @"\r?\n", " ");
                html = Regex.Replace(html, @"<br\s*/?>|</p\s*>|</div\s*>|</tr\s*>|</li\s*>", "\r\n", RegexOptions.IgnoreCase);
                html = Regex.Replace(html, @"<[^>]*>", "");
                return WebUtility.HtmlDecode(html).Trim();
            }
            set
            {
                BodyHtml = WebUtility.HtmlEncode(value ?? "").Replace("\r\n", "<br>").Replace("\n", "<br>");
            }
        }

        public Color EditorBackColor
        {
            get { return mText.BackColor; }
            set { mText.BackColor = value; }
        }

        public Color EditorForeColor
        {
            get { return mText.ForeColor; }
            set { mText.ForeColor = value; }
        }

        public FontSize FontSize
        {
            get { return mFontSize; }
            set
            {
                mFontSize = value;
                // HTML sizes 1..7 as points.
                float[] points = { 10, 7.5f, 10, 12, 13.5f, 18, 24, 36 };
                mText.Font = new Font(mText.Font.FontFamily, points[(int)value]);
            }
        }

        public bool ReadOnly
        {
            get { return mText.ReadOnly; }
            set { mText.ReadOnly = value; }
        }

        private void SetDocument(string html)
        {
            mSetting = true;
            try
            {
                mText.Text = html.Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
            finally
            {
                mSetting = false;
            }
        }

        private void Text_TextChanged(object sender, EventArgs e)
        {
            if (!mSetting && Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}
