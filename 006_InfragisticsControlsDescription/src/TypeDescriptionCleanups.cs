using System;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Releases a rendered object that the renderer has dropped.
	/// </summary>
	internal class TypeDescriptionCleanups
	{
		/// <summary>
		/// Disposes the object if it is disposable.
		/// </summary>
		public void Cleanup(TypeDescriptionPlatform platform, object target)
		{
			IDisposable disposable = target as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
}
