using System;
using System.IO;
using SysLicensGeneration;
using Xunit;

[Collection("Licence")]
public class LicenceTests
{
    // A .Lic beside the program that is not a licence encrypted by the program (too short for one,
    // or long enough but not authenticated by its key) is refused, and nothing is decrypted from it.
    [Theory]
    [InlineData(10)]
    [InlineData(4096)]
    public void LicenceFileThatDoesNotDecryptIsRefused(int size)
    {
        string dir = Path.GetDirectoryName(typeof(SysLicenseUtil).Assembly.Location);
        string lic = Path.Combine(dir, "licence-test-" + size + ".Lic");
        byte[] junk = new byte[size];
        new Random(size).NextBytes(junk);
        File.WriteAllBytes(lic, junk);
        try
        {
            Assert.Equal(LicenseStatus.UnableToUpdateLicensFile, SysLicenseUtil.GetLicenseStatus());
            Assert.Null(new SecurityManager().DecryptLicensFile(lic));
            Assert.Null(SysLicenseUtil.GetProductName(lic));
            Assert.Equal(junk, File.ReadAllBytes(lic));
        }
        finally { File.Delete(lic); }
    }
}
