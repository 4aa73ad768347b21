/*
 * Reports the platform as a fixed Android string and the region from PreciseLocale.
 */
using Percent;

namespace Percent {
	public class Util {

		internal static string getPlatform () {
			return "android"; 
		}

		internal static string getRegion () {
			return PreciseLocale.GetRegion ();
		}
	}
}
