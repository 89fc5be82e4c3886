/*
 * Reports whether the network is usable. It first asks MAUI connectivity, and if that reports
 * internet access it returns true at once with no analytics. Otherwise it falls back to Android's
 * active network info and sends an analytics event. The event records whether the fallback
 * succeeded and carries both results in its label.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Runtime;

namespace BBT.Droid
{
	public static class NetworkInfoManager
	{
		public static Boolean IsValidNetworkStatus(Context context)
		{
			var network1 = Microsoft.Maui.Networking.Connectivity.NetworkAccess;
			var network1Available = network1 == Microsoft.Maui.Networking.NetworkAccess.Internet;
			if (network1Available)
			{
				return network1Available;
			}
			
			var cm = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
			var networkInfo = cm.ActiveNetworkInfo;
			var network2Available = networkInfo != null && networkInfo.IsConnected;
			var message = string.Format("android conn1={0}, conn2={1}", network1, network2Available);
			
			if (network2Available)
			{
				GAManager.GetInstance(context).TrackEvent(
					"ネットワーク接続",
					"1不可_2可能",
					message,
					1);
			}
			else
			{
				GAManager.GetInstance(context).TrackEvent(
					"ネットワーク接続",
					"1不可_2不可",
					message,
					1);
			}

			return network2Available;
		}
	}
}
