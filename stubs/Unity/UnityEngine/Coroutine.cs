// Stand-in for UnityEngine.Coroutine: one running IEnumerator of a MonoBehaviour, stepped by PlayerLoop. Yields: null (next
// frame), WaitForSeconds, WaitForEndOfFrame, WWW (until done), Coroutine (until it ends), a nested
// IEnumerator (run as a coroutine of the same behaviour, until it ends).
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		object waitingFor;
		float resumeAt;
		int steppedFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		// Resumes the routine if what it waits for is over; endOfFrame is the pass that resumes WaitForEndOfFrame.
		internal void Resume(bool endOfFrame)
		{
			if (done) return;
			if (waitingFor is WaitForEndOfFrame)
			{
				if (!endOfFrame) return;
			}
			else
			{
				if (endOfFrame || steppedFrame == Time.frameCount) return;
				if (waitingFor is WaitForSeconds && Time.time < resumeAt) return;
				if (waitingFor is WWW && !((WWW)waitingFor).isDone) return;
				if (waitingFor is Coroutine && !((Coroutine)waitingFor).done) return;
			}
			Step();
		}

		internal void Step()
		{
			steppedFrame = Time.frameCount;
			bool more = false;
			PlayerLoop.Call(() => more = routine.MoveNext());
			if (!more)
			{
				Stop();
				return;
			}
			waitingFor = routine.Current;
			if (waitingFor is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitingFor).seconds;
			if (waitingFor is IEnumerator) waitingFor = owner.StartCoroutine((IEnumerator)waitingFor);
		}
	}
}
