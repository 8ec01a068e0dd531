// Stand-in for UnityEngine.Animator: keeps the parameters it is given and animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) && (bool)value;
		}

		public void SetTrigger(string name)
		{
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}
	}
}
