// Stand-in for the online survey service behind Utils.GetGoogleAppURL(): a small HttpListener program
// on 127.0.0.1. It keeps the survey pages that the add-in uploads, serves them to the recipients, records
// the answers that the pages post with their time, and answers the add-in's reply queries from what it
// recorded. Usage: SurveyService.exe [port], port 8765 by default.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace SurveyService
{
    public class Reply
    {
        public string ExcelID;
        public string MemberEmail;
        public DateTime Time;
        public List<KeyValuePair<string, string>> Answers = new List<KeyValuePair<string, string>>();
    }

    public class Service
    {
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss.ffffff";
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> pages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Reply> replies = new List<Reply>();
        private DateTime lastTime = DateTime.MinValue;

        public Service(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            Service service = new Service(port);
            service.Start();
            Console.WriteLine("Survey service on http://127.0.0.1:" + port + "/");
            service.Run();
        }

        public void Start()
        {
            listener.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>Answers requests until the listener is stopped.</summary>
        public void Run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Write(context.Response, 500, "text/plain", ex.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            NameValueCollection form = request.QueryString;
            if (request.HttpMethod == "POST")
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    form = HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
                }
            }
            string excelID = form["ExcelID"] ?? "";
            string action = request.Url.AbsolutePath.Trim('/');
            lock (this)
            {
                switch (action)
                {
                    case "UpdateTemplate":
                        pages[excelID] = form["Template"] ?? "";
                        Write(context.Response, 200, "text/plain", "OK");
                        break;
                    case "JoinSurvey":
                        string page;
                        if (!pages.TryGetValue(excelID, out page))
                        {
                            Write(context.Response, 404, "text/plain", "No survey " + excelID);
                            break;
                        }
                        Write(context.Response, 200, "text/html", FillMemberEmail(page, form["MemberEmail"] ?? ""));
                        break;
                    case "SendReply":
                        Write(context.Response, 200, "text/html", Record(request.HttpMethod == "POST" ? GetPairs(form) : null, excelID, form["MemberEmail"]));
                        break;
                    case "GetReplyCountAfterTime":
                        Write(context.Response, 200, "text/plain", After(excelID, form["AfterTime"]).Count().ToString());
                        break;
                    case "ReceiveReplyAfterTime":
                        Write(context.Response, 200, "text/xml", ReplyXml(excelID, After(excelID, form["AfterTime"])));
                        break;
                    default:
                        Write(context.Response, 404, "text/plain", "Unknown " + action);
                        break;
                }
            }
        }

        /// <summary>The posted answers in their order; a field posted several times (multiple choice) gives several pairs.</summary>
        private static List<KeyValuePair<string, string>> GetPairs(NameValueCollection form)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (string key in form.AllKeys)
            {
                if (key == null || key == "ExcelID" || key == "MemberEmail")
                {
                    continue;
                }
                foreach (string value in form.GetValues(key))
                {
                    pairs.Add(new KeyValuePair<string, string>(key, value));
                }
            }
            return pairs;
        }

        private string Record(List<KeyValuePair<string, string>> answers, string excelID, string memberEmail)
        {
            if (answers == null || !pages.ContainsKey(excelID))
            {
                return "<html><body><p>This survey is not open.</p></body></html>";
            }
            // Each reply gets its own, strictly later time, so that "after the last reply" never repeats one.
            DateTime now = DateTime.UtcNow;
            lastTime = now > lastTime ? now : lastTime.AddTicks(10);
            replies.Add(new Reply { ExcelID = excelID, MemberEmail = memberEmail ?? "", Time = lastTime, Answers = answers });
            return "<html><body><p>Thank you, your reply has been received.</p></body></html>";
        }

        private IEnumerable<Reply> After(string excelID, string afterTime)
        {
            DateTime after = DateTime.MinValue;
            if (!string.IsNullOrEmpty(afterTime))
            {
                after = DateTime.Parse(afterTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            }
            return replies.Where(r => string.Equals(r.ExcelID, excelID, StringComparison.OrdinalIgnoreCase) && Truncate(r.Time) > after).OrderBy(r => r.Time);
        }

        private static DateTime Truncate(DateTime time)
        {
            return DateTime.ParseExact(time.ToString(TimeFormat, CultureInfo.InvariantCulture), TimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>The replies as the add-in reads them: the answers as a list of (u'key', u'value'), pairs.</summary>
        private static string ReplyXml(string excelID, IEnumerable<Reply> list)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ResultList><Result><SurveyList/></Result></ResultList>");
            ((XmlElement)doc.SelectSingleNode("//Result")).SetAttribute("ID", excelID);
            XmlNode surveys = doc.SelectSingleNode("//SurveyList");
            foreach (Reply reply in list)
            {
                StringBuilder answer = new StringBuilder("[");
                foreach (KeyValuePair<string, string> pair in reply.Answers)
                {
                    answer.Append("(u'" + Quote(pair.Key) + "', u'" + Quote(pair.Value) + "'), ");
                }
                answer.Append("]");
                XmlElement survey = doc.CreateElement("Survey");
                survey.AppendChild(doc.CreateElement("MemberEmail")).InnerText = reply.MemberEmail;
                survey.AppendChild(doc.CreateElement("Answer")).InnerText = answer.ToString();
                survey.AppendChild(doc.CreateElement("CreateDate")).InnerText = reply.Time.ToString(TimeFormat, CultureInfo.InvariantCulture);
                surveys.AppendChild(survey);
            }
            return doc.OuterXml;
        }

        private static string Quote(string text)
        {
            return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>Puts the recipient's address into the page's MemberEmail field.</summary>
        private static string FillMemberEmail(string page, string memberEmail)
        {
            string value = "value=\"" + HttpUtility.HtmlAttributeEncode(memberEmail) + "\"";
            return Regex.Replace(page, "<input[^>]*name=[\"']?MemberEmail[\"']?[^>]*>", m =>
                Regex.IsMatch(m.Value, "value=[\"'][^\"']*[\"']", RegexOptions.IgnoreCase)
                    ? Regex.Replace(m.Value, "value=[\"'][^\"']*[\"']", value, RegexOptions.IgnoreCase)
                    : m.Value.Insert(m.Value.Length - 1, " " + value), RegexOptions.IgnoreCase);
        }

        private static void Write(HttpListenerResponse response, int status, string type, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = type + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
