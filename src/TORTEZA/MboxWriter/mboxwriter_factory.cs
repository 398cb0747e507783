/*
 * Each CreateInstance call passes the caller's creation parameters to a new MboxWriterExecution
 * and returns it as an IWriter.
 */
namespace TORTEZA.MboxWriter
{
	using TORTEZA.Writer.SysWriterCommon;
	using TORTEZA.Writer;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// factory class
	/// </summary>
	public class MboxWriterFactory : IWriterFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IWriter CreateInstance(CreateWriterParams p_objCreateParam)
		{
			// Every call builds a separate writer; this factory caches nothing.
			IWriter objWriter = new MboxWriterExecution(p_objCreateParam);
			return objWriter;
		}
	}
}
