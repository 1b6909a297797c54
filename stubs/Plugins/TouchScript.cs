// Stand-in for TouchScript: the game only has `using TouchScript.Gestures;`, and a namespace needs a type.
namespace TouchScript.Gestures
{
	public class TapGesture { }
}
