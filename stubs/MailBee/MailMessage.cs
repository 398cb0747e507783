// Stand-in for MailBee.NET (MailBee.Mime.MailMessage, MailBee.Outlook.MsgConvert; AfterLogic's
// commercial MIME library): parses and writes MIME through MimeKit, converts MSG through MsgKit.
// Only the members the project calls. The licence key is only stored, never asked for or checked.
using System;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;
using Stubs.Common;

namespace MailBee.Mime
{
    public class MailMessage : IDisposable
    {
        internal MimeMessage m_msg = new MimeMessage();

        public void LoadMessage(byte[] data) => m_msg = MimeMessage.Load(new MemoryStream(data));
        public void LoadMessage(string path) => m_msg = MimeMessage.Load(path);

        public byte[] GetMessageRawData() => MimeParts.Bytes(m_msg);
        public string MessageID => m_msg.MessageId;
        public string RawHeader => MimeParts.HeaderBlock(m_msg);
        public InternetAddressList To => m_msg.To;
        public Address From => m_msg.From.Count == 0 ? null : new Address(m_msg.From);
        public HeaderValues Headers => new HeaderValues(m_msg.Headers);

        public DateTime DateSent
        {
            get => m_msg.Headers.Contains(HeaderId.Date) ? m_msg.Date.LocalDateTime : DateTime.MinValue;
            set => m_msg.Date = new DateTimeOffset(value);
        }

        /// <summary>The date of the newest Received header (the one on top), else DateTime.MinValue.</summary>
        public DateTime DateReceived
        {
            get
            {
                string received = m_msg.Headers[HeaderId.Received];
                int semicolon = received?.LastIndexOf(';') ?? -1;
                return semicolon >= 0 && DateUtils.TryParse(received.Substring(semicolon + 1), out DateTimeOffset date)
                    ? date.LocalDateTime : DateTime.MinValue;
            }
        }

        public void Dispose() { }

        public class Address
        {
            readonly InternetAddressList m_list;
            internal Address(InternetAddressList list) { m_list = list; }
            public string AsString => m_list.ToString();
        }

        public class HeaderValues
        {
            readonly HeaderList m_headers;
            internal HeaderValues(HeaderList headers) { m_headers = headers; }
            public string this[string name]
            {
                get => m_headers[name];
                set => m_headers[name] = value;
            }
        }
    }
}

namespace MailBee.Outlook
{
    public class MsgConvert
    {
        public static string LicenseKey { get; set; }

        public MailBee.Mime.MailMessage MsgToMailMessage(string msgPath)
        {
            var eml = new MemoryStream();
            using (var msg = File.OpenRead(msgPath))
                MsgKit.Converter.ConvertMsgToEml(msg, eml);
            var message = new MailBee.Mime.MailMessage();
            message.LoadMessage(eml.ToArray());
            return message;
        }

        public void MailMessageToMsg(MailBee.Mime.MailMessage message, string msgPath)
        {
            using (var msg = File.Create(msgPath))
                MsgKit.Converter.ConvertEmlToMsg(new MemoryStream(MimeParts.Bytes(message.m_msg)), msg);
        }
    }
}
