/*
 * An exception with only a parameterless constructor, so it carries the default Exception message
 * and no inner exception.
 */
using System;

namespace Veltario.NVR.CoreType.Exceptions
{
	public class OutOfViewControlPoolException : Exception
	{
		public OutOfViewControlPoolException()
		{
		}
	}
}
