// The tests reach the Exchange writer, whose shell and engine are internal: its logon and folder walk
// cannot be reached through a public type on a machine where no directory answers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MailExaminer.Tests")]
