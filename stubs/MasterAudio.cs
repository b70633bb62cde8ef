// Stand-in for Master Audio: only the type that ICustomEventReceiver names.
namespace DarkTonic.MasterAudio {
	public class AudioEventGroup {
	}
}
