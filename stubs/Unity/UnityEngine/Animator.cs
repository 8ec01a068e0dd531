// Stand-in for UnityEngine.Animator: animates nothing. A parameter set plays the state it leads to at once, so that
// state's clip ends at once and its end event (EndEvent, the function the game's clips call at their end) reaches the GameObject.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value)
		{
			gameObject.SendMessage("EndEvent");
		}
	}
}
