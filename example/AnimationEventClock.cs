// The host's part of an animation clip's events: sends each message to this object (as Unity does
// to the animated object) when the scene's time passes the event's time.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public class AnimationEventClock : MonoBehaviour
	{
		public List<(float time, string message)> events = new List<(float, string)>();
		float _start;
		int _next;

		void Start()
		{
			_start = Time.time;
		}

		void Update()
		{
			while (_next < events.Count && Time.time - _start >= events[_next].time)
				SendMessage(events[_next++].message);
		}
	}
}
