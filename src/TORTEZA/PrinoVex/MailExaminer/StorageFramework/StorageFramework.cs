namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework
{
    /// <summary>One condition of a grid page query: FieldName Operator Value, joined to the one before by Conjunction.</summary>
    public class Filter
    {
        public string FieldName;
        public Operator Operator;
        public object Value;
        public Conjunction Conjunction;
    }

    public enum Operator { EQUAL, NOT_EQUAL, GREATERTHAN, GREATERTHAN_OR_EQUAL, LESSTHAN, LESSTHAN_OR_EQUAL, CONTAINS, IN }

    public enum Conjunction { AND, OR }

    public enum TableType { TABLE_ALL }

    public class Sort_Column
    {
    }
}
