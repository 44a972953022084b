/*
 * Declares platform-invoke entry points: two cdecl calls into a native firmware-file parser that
 * fill caller-supplied buffers, and the Win32 call that frees an icon handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Tobii.EyeX.Server.Presentation {
    internal static class NativeMethods {
        /// <summary>
        /// The path is marshalled as UTF-8, and the caller owns the unmanaged buffer passed as
        /// version and states its size in capacity.
        /// </summary>
        [DllImport("FirmwareFileParse.dll", EntryPoint = "firmware_file_parse_firmware_version", CallingConvention = CallingConvention.Cdecl)]
        public static extern void tobii_service_utils_parse_firmware_version([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Tobii.EyeX.Common.Marshalling.Utf8Marshaler))] string fullPath, IntPtr version, uint capacity);

        [DllImport("FirmwareFileParse.dll", EntryPoint = "firmware_file_parse_platform_type", CallingConvention = CallingConvention.Cdecl)]
        public static extern void tobii_service_utils_parse_platform_type([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(Tobii.EyeX.Common.Marshalling.Utf8Marshaler))] string fullPath, IntPtr platformType, uint capacity);

        /// <summary>
        /// Returns true when the icon handle was destroyed, after which the handle must not be used
        /// again.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr handle);
    }
}
