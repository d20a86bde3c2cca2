

/*
 * Mail settings as auto-properties; the constructor sets each string to "", SMTPPort to 587 and
 * UseSSL to false.
 */
namespace GalnoLor.EntityMain.Common.Email
{
    public class eEmail
    {
        public eEmail()
        {
            EmailServer = "";
            EmailAddress = "";
            EmailPassword = "";
            EmailUserName = "";
            MailContent = "";
            // 587 is the well-known SMTP submission port; changing UseSSL does not change the
            // port.
            SMTPPort = 587;
            UseSSL = false;
        }

        public string EmailServer { get; set; }
        public string EmailAddress { get; set; }
        public string EmailUserName { get; set; }
        public string EmailPassword { get; set; }
        public int SMTPPort { get; set; }
        public bool UseSSL { get; set; }
        public string MailContent { get; set; }
    }
}
