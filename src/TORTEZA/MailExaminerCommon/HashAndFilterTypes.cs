using System;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>The hash kinds of HashCodeCalculator; HashType_SHA256 is the other spelling of eSHA256.</summary>
    public enum enum_hash { eMD5, eSHA1, eSHA256, HashType_SHA256 = eSHA256 }

    /// <summary>The file properties of a document item, hashed by HashCodeCalculator.</summary>
    public class MetaDataProperties
    {
        public string FileName { get; set; }
        public long Size { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public DateTime LastAccessTimeDate { get; set; }
    }

    /// <summary>Which attachments a reader keeps; ExcludeAll drops embedded mails.</summary>
    public class AttachFilterOptions
    {
        public bool ExcludeAll { get; set; }
    }
}
