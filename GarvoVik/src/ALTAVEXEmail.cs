/*
 * Sends one email with a file attachment over SMTP and records each successful send. Callers set
 * the static recipient, subject, body, attachment path and arguments fields before calling
 * SendMail. SendMail may replace the sender account, picks the SMTP host from the sender's domain,
 * sends, then adds the recipient to an address list file and writes a log line. Both files are
 * written only if they already exist. CheckForInternetConnection is separate and tests
 * reachability by opening a web page.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using System.Reflection;

using Microsoft.Win32;

namespace GarvoVik
{
	public static class ALTAVEXEmail
	{//global variables
		public static string fromAddress1 = "auto.sender.mail@gmail.com";//gmail
		public static string fromAddress2 = "auto.sender.mail.2@gmail.com";//gmail
		public static string fromAddress3 = "auto.sender.mail.3@gmail.com";//gmail
		public static string pass = "<smtp-app-password>";
		public static string attachmentFileName;
		public static string attachmentFilePath;
		public static string toAddress;
		public static string subject;
		public static string body;
		public static string[] arguments;
		
		/// <summary>
		/// The error text is the first 41 characters of the sixth argument; a missing, null or
		/// shorter argument throws and falls back to "-".
		/// </summary>
		public static void LogEmail()
		{string error;
			
			try
			{error = arguments[5].Substring(0,41);}
			catch
			{error = "-";}
			
			if (File.Exists("EmailLog.txt"))
			{File.AppendAllText("EmailLog.txt",DateTime.Now + "|" + toAddress + "|" + error + Environment.NewLine);}
		}
		
		public static void AddEmailAddress()
		{string emailAddFile;
			
			// Resolved next to the running assembly, unlike the log file, which is relative to the
			// working directory.
			emailAddFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\EmailAdd.txt";
			
			if (File.Exists(emailAddFile))
			{
				foreach (string line in File.ReadLines(emailAddFile))
				{
					// A line holds one address; only the same address counts as already present.
					if (line == toAddress)
					{return;}
				}
				
				File.AppendAllText(emailAddFile, toAddress + Environment.NewLine);
			}
		}
		
		public static void SendMail(string username, string pwd)
		{
			// Only a non-blank username together with a non-blank password replaces the sender,
			// and the change stays in the static fields for later calls.
			try
			{if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(pwd))
			{	fromAddress1 = username;
				pass = pwd;
			}
			
				SmtpClient smtp;
				
				// Any sender containing "@yahoo", in any case, goes to Yahoo's server; every other
				// sender goes to Gmail's.
				if (fromAddress1.ToUpper().Contains("@YAHOO"))
				{smtp = new SmtpClient("smtp.mail.yahoo.com");
					smtp.Port = 587;
				}
			    else			    
			    {smtp = new SmtpClient("smtp.gmail.com");
			    	smtp.Port = 587;
			    }
			  
		         smtp.EnableSsl = true;
		         // In milliseconds: 120000 is two minutes.
		         smtp.Timeout = 120000;
		         smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
		         smtp.UseDefaultCredentials = false;
		         smtp.Credentials = new NetworkCredential(fromAddress1, pass);

				// Disposing the message releases the attachment's file, also when the send fails.
				using (smtp)
				using (MailMessage mail = new MailMessage())
				{
			        mail.To.Add(toAddress);
			        mail.From = new MailAddress(fromAddress1);
			        mail.Subject = subject;
			        
			    if (fromAddress1.Replace(".","").ToUpper().Contains("AUTOSENDERMAIL"))
			    {mail.Body = body + "\n\n\n\n-----\n\nThis email was sent from Sample Vendor Suite. Please do not reply to this message.\n\nFor any software related queries contact:\n\nSample Vendor\nPh: 555-0100-111\n    555-0100-222\nEmail: support@vendor.example\nWebsite: www.vendor.example\n\nDisclaimer: Sample Vendor is not responsible for the contents of this email. It is client's responsibilty to use this email software for recommended purposes only.";}
			    else
			    {mail.Body = body;}        	

			        Attachment attachment = new Attachment(attachmentFilePath);
			        mail.Attachments.Add(attachment);
			        // Logging runs only after Send returns, so a failed send leaves no record.
			        smtp.Send(mail);
			        
					//for logging purposes
					AddEmailAddress();
					LogEmail();
				}
			}
			catch (Exception ex)
			{throw ex;}
		}
		
		/// <summary>
		/// Any exception while opening the page, such as no network, yields false.
		/// </summary>
		public static bool CheckForInternetConnection()
		{
			try
			{using (WebClient webClient = new WebClient())
			{using (webClient.OpenRead("http://www.google.com"))
			{return true;}}}
			catch
			{return false;}
		}
	}
}
