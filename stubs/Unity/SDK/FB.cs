// Stand-in for the Facebook SDK's FB class: only the loader base class the game's iOS loader derives from.
using UnityEngine;

namespace Facebook
{
	public sealed class FB
	{
		public abstract class CompiledFacebookLoader : MonoBehaviour
		{
			protected abstract IFacebook fb { get; }
		}
	}
}
