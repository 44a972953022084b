/*
 * Stand-in for the host's disposable base class (Tobii.EyeX.Common.DisposableBase): Dispose
 * releases the managed resources of a subclass once.
 */
using System;

namespace Tobii.EyeX.Common
{
	public abstract class DisposableBase : IDisposable
	{
		private bool _disposed;

		public void Dispose()
		{
			if (_disposed) return;
			_disposed = true;
			DisposeManagedResources();
			GC.SuppressFinalize(this);
		}

		protected virtual void DisposeManagedResources()
		{
		}
	}
}
