namespace TORTEZA.SystemConfiguration
{
    /// <summary>Fixed values the writers switch on.</summary>
    public class ValueTable
    {
        /// <summary>Item kinds of a folder, as the Office 365 engine maps them to folder classes.</summary>
        public class MsgType
        {
            public const string All = "ALL";
            public const string NOTE = "NOTE";
            public const string APPOINTMENT = "APPOINTMENT";
            public const string CONTACT = "CONTACT";
            public const string CONTACTGROUP = "CONTACTGROUP";
            public const string TASK = "TASK";
            public const string JOURNAL = "JOURNAL";
            public const string STICKYNOTE = "STICKYNOTE";
        }
    }
}
