// Stand-in for the engine's ads service: no ad is ever ready, so showing one shows nothing.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isReady() { return false; }
		public static bool isReady(string zoneId) { return false; }
		public static void Show(string zoneId) { }
	}
}
