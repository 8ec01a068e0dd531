// Stand-in for UnityEngine.TextAsset: a text file loaded through Resources.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes = bytes;
		}

		public byte[] bytes { get; private set; }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
}
