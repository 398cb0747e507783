using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>An attachment of an item; an embedded item is held in EmbeddedMessage.</summary>
    [Serializable]
    public class Attachment
    {
        public string FileName { get; set; }
        public string FileNameLong { get; set; }
        public string DisplayName { get; set; }
        public string Extension { get; set; }
        public string Attachment_Path { get; set; }
        public string ContentID { get; set; }
        public byte[] AsArray { get; set; }
        public int FileSize { get; set; }
        public int AttachmentNo { get; set; }
        public int Position { get; set; }
        public int Type { get; set; }
        public DateTime CreationTime { get; set; }
        public bool Hidden { get; set; }
        public bool IsEmbeded { get; set; }
        public bool IsOLEObject { get; set; }
        public bool AttachmentContactPhoto { get; set; }
        public object EmbeddedMessage { get; set; }
        public AttachmentID Attachment_ID { get; set; }
    }
}
