// Stand-in for Microsoft.Office.Interop.Excel (Excel, a host program), with only the members MailControl
// calls. Excel never runs here: there is no running Excel.Application for MailControl to find.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
    }

    public interface Workbooks : IEnumerable
    {
    }

    public interface _Workbook
    {
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Workbook : _Workbook
    {
        string FullName { get; }
    }
}
