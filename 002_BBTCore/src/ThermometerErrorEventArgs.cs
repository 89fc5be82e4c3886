/*
 * Event arguments that report which kind of thermometer error occurred. They are made through
 * static factory methods that each set one ErrorType.
 */
using System;

namespace BBTCore
{
	public class ThermometerErrorEventArgs : EventArgs
	{
		public ErrorTypeEnum ErrorType { get; set; }

		/// <summary>
		/// SynchronizedError has no factory method here, so it can only be set through the
		/// ErrorType property.
		/// </summary>
		public enum ErrorTypeEnum
		{
			Disabled,
			NotSupported,
			Timeout,
			NoData,
			OtherDevice,
			Failed,
			NoPermissions,
			SynchronizedError
		}

		/// <summary>
		/// Each factory returns a new instance, so handlers can change ErrorType without affecting
		/// other events.
		/// </summary>
		public static ThermometerErrorEventArgs FindWithDiasabled()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.Disabled,
			};
		}
		
		public static ThermometerErrorEventArgs FindWithNotSupported()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.NotSupported,
			};
		}
		
		public static ThermometerErrorEventArgs FindWithFailed()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.Failed,
			};
		}
		
		public static ThermometerErrorEventArgs FindWithTimeout()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.Timeout,
			};
		}
		
		public static ThermometerErrorEventArgs FindWithNoData()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.NoData,
			};
		}
		
		public static ThermometerErrorEventArgs FindWithOtherDevice()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.OtherDevice,
			};
		}
		
		/// <summary>
		/// Sets NoPermissions, even though the method name ends in Device.
		/// </summary>
		public static ThermometerErrorEventArgs FindWithNoPermissionsDevice()
		{
			return new ThermometerErrorEventArgs()
			{
				ErrorType = ErrorTypeEnum.NoPermissions,
			};
		}
	}
}
