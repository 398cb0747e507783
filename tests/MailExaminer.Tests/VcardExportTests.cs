using System.IO;
using System.Linq;
using ExportModule;
using MailExaminer;
using TORTEZA.SysMessagingItems;
using Xunit;

public class VcardExportTests
{
    static ExportEngine Export(Settings.ExportAs p_format, string p_strVersion, params GenericMessageItem[] p_items)
    {
        Settings.DefalutVcardSettings.Vcard2_1 = p_strVersion == "2.1";
        Settings.DefalutVcardSettings.Vcard3_0 = p_strVersion == "3.0";
        Settings.DefalutVcardSettings.Vcard4_0 = p_strVersion == "4.0";
        try
        {
            ExportEngine engine = new ExportEngine(p_format, WriterItems.NewDestination());
            engine.Export(WriterItems.Folder("Contacts"), p_items);
            return engine;
        }
        finally
        {
            Settings.DefalutVcardSettings.Vcard2_1 = Settings.DefalutVcardSettings.Vcard3_0 = Settings.DefalutVcardSettings.Vcard4_0 = false;
        }
    }

    [Fact]
    public void AContactBecomesACardAndAListOneCardPerMember()
    {
        ContactItem contact = WriterItems.Contact("Carl", "Dunn");
        contact.Department = "Sales";
        contact.FaceBook = "carl.dunn";
        DistListItem list = WriterItems.List("Team");
        list.Members[0].EntryID = "00000000812B1FA4";
        list.Members[0].Type = "SMTP";
        ExportEngine engine = Export(Settings.ExportAs.vCard, null, contact, list, WriterItems.Note());

        Assert.Equal(2, engine.Exported);
        Assert.Equal(1, engine.Failed); // only contacts and lists have a card
        string folder = Path.Combine(engine.Destination, "Contacts");
        Assert.Equal(new[] { "VERSION=V2_1|FN=Carl Dunn|N=Dunn;Carl|EMAIL=carl@example.com|TEL=+1 555 0100|ORG=Acme|BDAY=DateOnly: 05/17/1980" },
            StandardReader.Read(Path.Combine(folder, "Carl Dunn.vcf")));
        Assert.Contains("ORG:Acme;Sales", File.ReadAllText(Path.Combine(folder, "Carl Dunn.vcf")));
        Assert.Equal(new[] { "VERSION=V2_1|FN=|N=;Ann Lee|EMAIL=ann@example.com|TEL=|ORG=|BDAY=", "VERSION=V2_1|FN=|N=;Bob Ray|EMAIL=bob@example.com|TEL=|ORG=|BDAY=" },
            StandardReader.Read(Path.Combine(folder, "GroupConact", "Team.vcf")));
        Assert.All(File.ReadAllLines(Path.Combine(folder, "GroupConact", "Team.vcf")), line => Assert.Contains(":", line)); // each line a named property
    }

    [Fact]
    public void MergedIntoOneCardFileAllContactsAreInOneFile()
    {
        ExportEngine engine = Export(Settings.ExportAs.SingleVCard, null, WriterItems.Contact("Carl", "Dunn"), WriterItems.Contact("Dora", "Eve"), WriterItems.Contact("Carl", "Dunn"));

        Assert.Equal(3, engine.Exported);
        Assert.Equal(new[] { "Contact.vcf" }, Directory.GetFiles(engine.Destination, "*.vcf", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray());
        string[] cards = StandardReader.Read(Path.Combine(engine.Destination, "Contact.vcf"));
        Assert.Equal(new[] { "Carl Dunn", "Dora Eve", "Carl Dunn" }, cards.Select(c => c.Split('|')[1].Substring(3)).ToArray());
    }

    [Theory]
    [InlineData("2.1", "V2_1")]
    [InlineData("3.0", "V3_0")]
    [InlineData("4.0", "V4_0")]
    public void CardsAreWrittenInTheVersionChosenInTheSettings(string p_strVersion, string p_strRead)
    {
        ExportEngine engine = Export(Settings.ExportAs.vCard, p_strVersion, WriterItems.Contact("Carl", "Dunn"), WriterItems.Contact("Carl", "Dunn"));

        Assert.Equal(2, engine.Exported);
        string folder = Path.Combine(engine.Destination, "Contacts");
        foreach (string card in StandardReader.Read(Path.Combine(folder, "Carl Dunn.vcf"), Path.Combine(folder, "Carl Dunn(1).vcf")))
            Assert.Equal("VERSION=" + p_strRead + "|FN=Carl Dunn|N=Dunn;Carl|EMAIL=carl@example.com|TEL=+1 555 0100|ORG=Acme|BDAY=DateOnly: 05/17/1980", card);
    }
}
