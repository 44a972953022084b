/*
 * Stand-in for the host's UTF-8 string marshaler (Tobii.EyeX.Common.Marshalling.Utf8Marshaler):
 * passes a string to native code as a NUL-terminated UTF-8 buffer and frees it after the call.
 * Strings only go in, so reading one back is not supported.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tobii.EyeX.Common.Marshalling
{
	public class Utf8Marshaler : ICustomMarshaler
	{
		private static readonly Utf8Marshaler Instance = new Utf8Marshaler();

		public static ICustomMarshaler GetInstance(string cookie)
		{
			return Instance;
		}

		public IntPtr MarshalManagedToNative(object managedObj)
		{
			if (managedObj == null) return IntPtr.Zero;
			var bytes = Encoding.UTF8.GetBytes((string)managedObj + "\0");
			var buffer = Marshal.AllocHGlobal(bytes.Length);
			Marshal.Copy(bytes, 0, buffer, bytes.Length);
			return buffer;
		}

		public void CleanUpNativeData(IntPtr pNativeData)
		{
			Marshal.FreeHGlobal(pNativeData);
		}

		public object MarshalNativeToManaged(IntPtr pNativeData)
		{
			throw new NotSupportedException();
		}

		public void CleanUpManagedData(object managedObj)
		{
		}

		public int GetNativeDataSize()
		{
			return -1;
		}
	}
}
