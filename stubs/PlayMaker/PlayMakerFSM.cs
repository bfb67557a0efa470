// Stand-in for PlayMaker, the visual state machine plugin: PlayMakerFSM with Fsm.Event, SendEvent and
// Fsm.EventData. There are no state graphs: it keeps the events it was sent, in order, so that a run
// shows them (each FSM in its own list, every FSM in EventsSent).
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public static readonly List<string> EventsSent = new List<string>();
	public readonly List<string> events = new List<string>();
	HutongGames.PlayMaker.Fsm fsm;
	public HutongGames.PlayMaker.Fsm Fsm { get { return fsm ?? (fsm = new HutongGames.PlayMaker.Fsm(this)); } }
	public void SendEvent(string eventName) { Fsm.Event(eventName); }
}

namespace HutongGames.PlayMaker
{
	public class FsmEventData
	{
		public int IntData;
	}

	public class Fsm
	{
		readonly PlayMakerFSM owner;
		public static FsmEventData EventData = new FsmEventData();
		public Fsm(PlayMakerFSM owner) { this.owner = owner; }
		public void Event(string eventName)
		{
			owner.events.Add(eventName);
			PlayMakerFSM.EventsSent.Add(owner.name + ": " + eventName);
		}
	}
}
