// Stand-in for Unity's Social (achievements): no player is signed in here, so every report answers false.
using System;

namespace UnityEngine {
	public static class Social {
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			callback(false);
		}
	}
}
