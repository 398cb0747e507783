// Stands in for DSOFramer (dsoframer.ocx), the ActiveX control that hosts Office documents in a window.
// Not the real control: creating it is COM activation of the control, and this machine has no COM
// (Mono does no unmanaged activation), so it fails as an unregistered control does.
using System.Runtime.InteropServices;

namespace DSOFramer
{
    public class FramerControlClass
    {
        public FramerControlClass()
        {
            throw new COMException("Class not registered: the DSOFramer ActiveX control (dsoframer.ocx) cannot be created on this machine", unchecked((int)0x80040154));
        }
    }
}
