namespace ApplicationLogging
{
    /// <summary>The program's settings object that MailManipulator creates before an RTF conversion.</summary>
    public class ProgramSettings
    {
    }
}
