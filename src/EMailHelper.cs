/*
 * Gathers the constant SMTP server, sender account, sender name, default receiver and default mail
 * template path used for sending mail; the class itself holds no methods.
 */
using System.Web;
using System.Net.Mail;

namespace common.lanvitia.net 
{
	/// <summary>
	/// 邮件发送帮助类，调用 SendMail 方法发送电子邮件
	/// </summary>
	public class EMailHelper
	{
        /// <summary>
        /// tencent email
        /// </summary>
        public const string SMTPServer = "smtp.exmail.qq.com";
        public const string SenderEmail = "sender@mailer.example";
        public const string SenderPassword = "<SMTP_PASSWORD>";
        public const string SenderName = "Sample Sender";

        public const string DefaultReceiver = "receiver@mailer.example";
        public const string DefaultEmailTemplate = "/Content/templates/mail.html";
    }
}
