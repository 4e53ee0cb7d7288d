// Stand-in for UnityEngine's coroutine types (Unity can't run here): Coroutine (what StartCoroutine
// returns and what a coroutine can wait on), YieldInstruction and WaitForSeconds (scaled game time).
// A coroutine resumes after Update: `yield return null` on the next frame, WaitForSeconds once the
// scaled time has passed, a Coroutine (or a plain IEnumerator, started as one) as soon as it has ended.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int yieldFrame;
		double resumeAt;
		internal Coroutine waitFor;
		bool waitingOnRoutine;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal void Stop() { done = true; }

		internal bool Ready
		{
			get { return !done && Time.frames > yieldFrame && Time.now >= resumeAt && (!waitingOnRoutine || waitFor == null || waitFor.done); }
		}

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || done) { done = true; Host.ResumeWaiters(this); return; }
			object current = routine.Current;
			yieldFrame = Time.frames;
			resumeAt = 0;
			waitFor = null;
			waitingOnRoutine = false;
			if (current is WaitForSeconds w) resumeAt = Time.now + w.seconds;
			else if (current is Coroutine c) { waitFor = c; waitingOnRoutine = true; }
			else if (current is IEnumerator e) { waitFor = owner.StartCoroutine(e); waitingOnRoutine = true; }
		}
	}
}
