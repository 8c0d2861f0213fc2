namespace GenericHid
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// The hid.dll imports and the few HID calls the editor makes: the HID class GUID, a device's
    /// Vendor ID and Product ID, its report lengths, its input buffer count and flushing waiting
    /// input reports.
    /// </summary>
    internal sealed class Hid
    {
        internal const Int32 HIDP_STATUS_SUCCESS = 0x110000;

        /// <summary>
        /// The device's Vendor ID, Product ID and version. Size must be set before
        /// HidD_GetAttributes fills it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct HIDD_ATTRIBUTES
        {
            internal Int32 Size;
            internal UInt16 VendorID;
            internal UInt16 ProductID;
            internal UInt16 VersionNumber;
        }

        /// <summary>
        /// The device's usage and report lengths. The report lengths include the report ID byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct HIDP_CAPS
        {
            internal Int16 Usage;
            internal Int16 UsagePage;
            internal Int16 InputReportByteLength;
            internal Int16 OutputReportByteLength;
            internal Int16 FeatureReportByteLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            internal Int16[] Reserved;
            internal Int16 NumberLinkCollectionNodes;
            internal Int16 NumberInputButtonCaps;
            internal Int16 NumberInputValueCaps;
            internal Int16 NumberInputDataIndices;
            internal Int16 NumberOutputButtonCaps;
            internal Int16 NumberOutputValueCaps;
            internal Int16 NumberOutputDataIndices;
            internal Int16 NumberFeatureButtonCaps;
            internal Int16 NumberFeatureValueCaps;
            internal Int16 NumberFeatureDataIndices;
        }

        internal HIDD_ATTRIBUTES DeviceAttributes;
        internal HIDP_CAPS Capabilities;

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern Boolean HidD_FlushQueue(SafeFileHandle HidDeviceObject);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern Boolean HidD_FreePreparsedData(IntPtr PreparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern Boolean HidD_GetAttributes(SafeFileHandle HidDeviceObject, ref HIDD_ATTRIBUTES Attributes);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern void HidD_GetHidGuid(ref Guid HidGuid);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern Boolean HidD_GetNumInputBuffers(SafeFileHandle HidDeviceObject, ref Int32 NumberBuffers);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern Boolean HidD_GetPreparsedData(SafeFileHandle HidDeviceObject, ref IntPtr PreparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        internal static extern Int32 HidP_GetCaps(IntPtr PreparsedData, ref HIDP_CAPS Capabilities);

        /// <summary>
        /// Drops any input reports waiting in the device's buffer.
        /// </summary>
        /// <returns>True on success, False on failure.</returns>
        internal Boolean FlushQueue(SafeFileHandle hidHandle)
        {
            return HidD_FlushQueue(hidHandle);
        }

        /// <summary>
        /// Reads the device's capabilities, including the input and output report lengths, and
        /// keeps them in Capabilities.
        /// </summary>
        /// <returns>The HIDP_CAPS structure.</returns>
        internal HIDP_CAPS GetDeviceCapabilities(SafeFileHandle hidHandle)
        {
            IntPtr preparsedData = new IntPtr();

            HidD_GetPreparsedData(hidHandle, ref preparsedData);
            HidP_GetCaps(preparsedData, ref Capabilities);
            HidD_FreePreparsedData(preparsedData);

            return Capabilities;
        }

        /// <summary>
        /// Names the device's top-level usage: "mouse", "keyboard", or an empty string for
        /// anything else, such as the panel's vendor-defined usage.
        /// </summary>
        internal String GetHidUsage(HIDP_CAPS MyCapabilities)
        {
            Int32 usage = (UInt16)MyCapabilities.UsagePage * 256 + (UInt16)MyCapabilities.Usage;

            if (usage == 0x102)
            {
                return "mouse";
            }
            if (usage == 0x106)
            {
                return "keyboard";
            }
            return "";
        }

        /// <summary>
        /// Reads how many input reports the host's buffer for the device can hold.
        /// </summary>
        /// <returns>True on success, False on failure.</returns>
        internal Boolean GetNumberOfInputBuffers(SafeFileHandle hidDeviceObject, ref Int32 numberOfInputBuffers)
        {
            return HidD_GetNumInputBuffers(hidDeviceObject, ref numberOfInputBuffers);
        }
    }
}
