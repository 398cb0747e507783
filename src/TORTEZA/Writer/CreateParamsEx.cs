namespace TORTEZA.Writer
{
    /// <summary>An item for the vCard writer that merges all contacts into one file under m_DestinationPath.</summary>
    public class CreateParamsEx : CreateParams
    {
        public string m_DestinationPath;
    }
}
