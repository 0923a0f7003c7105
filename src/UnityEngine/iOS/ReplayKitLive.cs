/*
 * Offers broadcast controls whose start and stop calls do nothing and whose status properties
 * always report false or an empty error string.
 */
using UnityEngine;

namespace UnityEngine.iOS
{
	public class ReplayKitLive
	{
		public static void StartBroadcasting()
		{
		}

		public static void StopBroadcasting()
		{
		}

		static public bool isBroadcasting
		{
			get { return false; }
		}

		public static bool broadcastingAvailable
		{
			get { return false;  }      
        }

		public static bool broadcastingAvailableOnDevice
		{
			get { return false;  }      
        }

		/// <summary>
		/// Returns an empty string, never null.
		/// </summary>
		public static string LivelastError 
		{
			get { return string.Empty;  }      
        }
	}
}
