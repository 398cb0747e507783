namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// NSF writer parameters: the Domino server the database is written on
    /// </summary>
    public class NSFWriterParams : CreateWriterParams
    {
        public bool IsDominoServer { get; set; }
        public string DominoServerName { get; set; }
        public string DominoClientPassword { get; set; }
    }
}
