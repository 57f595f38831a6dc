using ObjCRuntime;
using UIKit;

namespace DraneTro.Mobile;

public class Program {
	// This is the main entry point of the application.
	static void Main(string[] args) {
		// Passing null uses the default UIApplication class, with AppDelegate as delegate.
		UIApplication.Main(args, null, typeof(AppDelegate));
	}
}
