/*
 * Carries a message's sender and subject with either one attachment or an attachment collection;
 * each constructor sets one of the two and leaves the other null.
 */
using System.Linq;
using System.Net.Mail;

namespace Ralralin.Application_Forms
{
    public class MailCompletionInfo
    {
        /// <summary>
        /// All fields stay public and writable, so callers can still change or fill either
        /// attachment field later.
        /// </summary>
        public string Subject;
        public MailAddress From;
        public AttachmentCollection Attachments;
        public Attachment Attachment;

        public MailCompletionInfo(MailAddress from, string subject, Attachment attachment)
        {
            From = from;
            Subject = subject;
            Attachment = attachment;
        }

        public MailCompletionInfo(MailAddress from, string subject, AttachmentCollection attachments)
        {
            From = from;
            Subject = subject;
            Attachments = attachments;
        }
    }
}
