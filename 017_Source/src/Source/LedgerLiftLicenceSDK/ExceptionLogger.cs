using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
}
