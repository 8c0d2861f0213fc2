using System.Windows.Forms;


using System.Runtime.InteropServices;   // necessary for handling DLL imports

namespace GenericHid
{
    /// <summary>
    /// Empty class with only a default constructor.
    /// </summary>
    class usb
    {
        public usb() { }
    }
}
