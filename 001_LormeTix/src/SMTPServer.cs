/*
 * Sends one mail through an SMTP server with System.Net.Mail, using the server, port, SSL flag and
 * login fixed at construction. Each shorter SendMail overload fills in one default and passes on
 * to the next: plain text, no attachments, no reply address, no organizer. All of them end in the
 * eight-argument overload, which builds the message, sends it and releases it.
 */
using System;
using System.Net.Mail;

namespace LormeTix
{
	#region Class

	internal class SMTPServer
	{
		private string _strSMTPServer;
		private int _intSMTPServerPort;
		private bool _blnSMTPUseSSL;

		private bool _blnAuthentication;
		private string _strUserName;
		private string _strPassword;

		#region Constructor

		/// <summary>
		/// Always logs in with the given user and password; the other constructor lets the caller
		/// turn the login off.
		/// </summary>
		public SMTPServer(string astrServer, int astrPort, bool ablnSSL,
			string astrUser, string astrPassword)
		{
			_strSMTPServer = astrServer;
			_intSMTPServerPort = astrPort;
			_blnSMTPUseSSL = ablnSSL;

			_blnAuthentication = true;
			_strUserName = astrUser;
			_strPassword = astrPassword;
		}

		public SMTPServer(string astrServer, int astrPort, bool ablnSSL,
			bool ablnAuthentication, string astrUser, string astrPassword)
		{
			_strSMTPServer = astrServer;
			_intSMTPServerPort = astrPort;
			_blnSMTPUseSSL = ablnSSL;

			_blnAuthentication = ablnAuthentication;
			_strUserName = astrUser;
			_strPassword = astrPassword;
		}

		#endregion

		#region Public Methods

		public void SendMail(string to, string subject, string body)
		{
			this.SendMail(to, subject, body, false);
		}

		public void SendMail(string to, string subject, string body, bool aIsBodyHtml)
		{
			this.SendMail(to, subject, body, aIsBodyHtml, (new string[] { }));
		}

		public void SendMail(string to, string subject, string body, string[] aryAttachments)
		{
			SendMail(to, subject, body, false, aryAttachments);
		}

		public void SendMail(string to, string subject, string body, bool aIsBodyHtml, string[] aryAttachments)
		{
			this.SendMail(to, subject, body, aIsBodyHtml, aryAttachments, "", "");
		}

		public void SendMail(string to, string subject, string body, bool aIsBodyHtml, string[] aryAttachments, string astrReplyEmail, string astrReplyName)
		{
			this.SendMail(to, subject, body, aIsBodyHtml, aryAttachments, astrReplyEmail, astrReplyName, "");
		}

		MailAddress GetMessageFrom(string organzier)
		{
			MailAddress messageFrom = null;

			if ((organzier != null) && (organzier.Length > 0))
			{
				// The sender address is the login user either way. An organizer only adds a
				// display name: message MT_0199 with its "%" replaced by the organizer.
				messageFrom = new MailAddress(_strUserName, Utils.GetMessage("MT_0199").Replace("%", organzier));
			}
			else
			{
				messageFrom = new MailAddress(_strUserName);
			}

			return messageFrom;
		}

		public void SendMail(string to, string subject, string body, bool aIsBodyHtml, string[] aryAttachments, string astrReplyEmail, string astrReplyName, string organzier)
		{
			MailMessage mail;

			mail = new MailMessage();

			mail.From = GetMessageFrom(organzier);

			string[] receiveUsers = to.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < receiveUsers.Length; i++)
			{
				mail.To.Add(receiveUsers[i]);
			}

			mail.Subject = subject;
			mail.IsBodyHtml = aIsBodyHtml;
			mail.Body = body;								
			// Each path is trimmed and blank ones are skipped, so callers may pass empty entries.
			for (int intIndex = 0; intIndex < aryAttachments.Length; intIndex++)
			{
				string strAttachment = aryAttachments[intIndex].Trim();

				if (strAttachment.Length > 0)
				{
					mail.Attachments.Add(new Attachment(strAttachment));
				}
			}

			// The reply-to address is set only when one is given.
			if (astrReplyEmail.Length > 0)
			{
				mail.ReplyTo = new MailAddress(astrReplyEmail, astrReplyName);
			}									

			SmtpClient smtp = new SmtpClient(_strSMTPServer, _intSMTPServerPort);
			if (_blnAuthentication)
			{
				smtp.Credentials = new System.Net.NetworkCredential(_strUserName, _strPassword);
			}
			else
			{
				// Without authentication, the client gets a blank credential instead of the user
				// and password.
				smtp.Credentials = new System.Net.NetworkCredential();
			}
			// SSL follows the flag given at construction, for both the login and the message.
			smtp.EnableSsl = _blnSMTPUseSSL;            
			try
			{
				smtp.Send(mail);
			}
			finally
			{
				// The message, its attachment file handles and the client are released whether
				// or not the send succeeded.
				mail.Dispose();
				smtp.Dispose();
			}
		}
		#endregion

	#endregion

	}
}
