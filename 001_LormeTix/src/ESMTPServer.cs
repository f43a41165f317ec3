/*
 * Sends one email through System.Web.Mail, which hands the message to CDO for delivery. The
 * constructor stores the server, port, SSL flag and login. Every SendMail overload funnels into
 * the five-argument one. That method fills a MailMessage, adds the attachments and the CDO
 * configuration fields, then calls SmtpMail.Send.
 */
using System;
using System.Web.Mail;

namespace LormeTix
{
class ESMTPServer
{
	//*****************************************************************************
	// Private Fields
	//*****************************************************************************
	private string _strSMTPServer;
	private int _intSMTPServerPort;
	private string _strUserName;
	private string _strPassword;
	private bool _blnSMTPUseSSL;

	//*****************************************************************************
	// Constructors
	//*****************************************************************************
	public ESMTPServer(string astrServer, int astrPort, bool ablnSSL, string astrUser, string astrPassword)
	{
		_strSMTPServer = astrServer;
		_intSMTPServerPort = astrPort;
		_blnSMTPUseSSL = ablnSSL;
		_strUserName = astrUser;
		_strPassword = astrPassword;
	}
	//*****************************************************************************
	// Public Methods
	//*****************************************************************************
	public void SendMail(string to, string subject, string body)
	{
		// The shorter overloads default to a plain-text body and an empty attachment array, so
		// every send takes the same path below.
		SendMail(to, subject, body, false);
	}
	public void SendMail(string to, string subject, string body, bool aIsBodyHtml)
	{
		SendMail(to, subject, body, aIsBodyHtml, new string[0]);
	}
	public void SendMail(string to, string subject, string body, string[] aryAttachments)
	{
		SendMail(to, subject, body, false, aryAttachments);
	}
	public void SendMail(string to, string subject, string body, bool aIsBodyHtml, string[] aryAttachments)
	{
		MailMessage t_MailMessage = new MailMessage();
		// The login name is also used as the From address.
		t_MailMessage.From = _strUserName;
		t_MailMessage.To = to;
		t_MailMessage.Subject = subject;
		if(aIsBodyHtml)
			t_MailMessage.BodyFormat = MailFormat.Html;
		else
			t_MailMessage.BodyFormat = MailFormat.Text;
		t_MailMessage.Body = body;
		// Pièces jointes
		for(int i = 0; i < aryAttachments.Length; i++)
		{
			// Each path is trimmed and blank entries are skipped, so { "a.pdf ", "" } attaches
			// only a.pdf.
			string t_strAttachment = aryAttachments[i].Trim();
			if(t_strAttachment.Length > 0)
				t_MailMessage.Attachments.Add(new MailAttachment(t_strAttachment));
		}
		// These fields give CDO the server, port, credentials and SSL flag for this one message;
		// SmtpMail.SmtpServer is never set.
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", _strSMTPServer);
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", _intSMTPServerPort);
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", 2);
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", 1);
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", _strUserName);
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", _strPassword);
		t_MailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl", _blnSMTPUseSSL);
		// Envoi du mail
		SmtpMail.Send(t_MailMessage);
	}
}

}
