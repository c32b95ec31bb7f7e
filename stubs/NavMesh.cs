// Stands in for Unity's NavMeshAgent and Animation components, and for the NavMeshExtension plug-in's
// PortalManager. The agent walks a straight line at its speed, frame by frame; an animation only
// knows its clips' lengths, as nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
	public enum NavMeshPathStatus { PathComplete }

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool pathPending;
		public NavMeshPathStatus pathStatus = NavMeshPathStatus.PathComplete;
		Vector3 destination;
		// As in Unity, a stopped agent stays stopped, whatever its destination, until Resume.
		bool moving, stopped;

		public float remainingDistance => Vector3.Distance(transform.position, destination);
		public void Warp(Vector3 position) => transform.position = position;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			moving = true;
			return true;
		}

		public void Stop(bool stopUpdates) => stopped = true;
		public void Resume() => stopped = false;

		void Update()
		{
			float step = speed * Time.deltaTime, left = remainingDistance;
			if (moving && !stopped)
				transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
		}
	}

	public class AnimationState
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] => clips[name];
		public void CrossFade(string animation) { }
	}
}

namespace NavMeshExtension
{
	public static class PortalManager
	{
		// With no portals, the path is the start and the end.
		public static Vector3[] GetPath(Vector3 start, Vector3 end) => new[] { start, end };
	}
}
