// Stand-in for the publisher SDK's client: init only says that the client is set up.
namespace SDK.Api {
	public class Core : SDK.Common.CoreClient {
		public void init(){
			System.Console.WriteLine("sdk: client set up");
		}
	}
}
