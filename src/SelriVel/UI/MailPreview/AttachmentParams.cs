namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// What MailControl asks its host for the preview of an attachment: the attachment's tag.
    /// </summary>
    public class Event_Attachment_InputParams
    {
        public object _SelectedAttachmentTag;
    }

    /// <summary>
    /// The host's answer: an item to preview (e.g. an embedded mail) or the attachment's bytes.
    /// </summary>
    public class Event_Attachment_ReturnParams
    {
        public object _PreviewObject;
        public byte[] _Content;
    }

    /// <summary>
    /// What AttachmentPreview shows for an item: the item and the name it is shown under.
    /// </summary>
    public class attachmentPreviewParams
    {
        public object _PreviewAttchmentObject;
        public string _SelectedAttachmentName;
    }
}
