using System.IO;
using System.Linq;
using MailExaminer;
using Xunit;

[Collection("Licence")]
public class StartTests
{
    [Fact]
    public void TheStartRefusesWithoutALicenceFileAndShowsTheStatus()
    {
        string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
        Assert.Empty(Directory.GetFiles(dir, "*.Lic"));
        bool started = true;

        var alerts = Dialogs.CloseEach(() => started = Program.CheckLicence());

        Assert.False(started);
        Assert.Contains(alerts, a => a.Contains("UnableToUpdateLicensFile"));
    }
}
