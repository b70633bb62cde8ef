// Stand-in for the Unity Ads service: it records the game id and writes a line where an ad would show.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported = true;
		public static string gameId;

		public static void Initialize(string id){
			gameId = id;
			System.Console.WriteLine("ads: initialised");
		}

		public static bool IsReady(){
			return gameId != null;
		}

		public static void Show(){
			System.Console.WriteLine("ads: an ad is shown");
		}
	}
}
