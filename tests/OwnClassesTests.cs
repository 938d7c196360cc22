// The rules of the project's own classes that the menu and the run rest on.
using System.Collections.Generic;
using RunProject;
using UnityEngine;
using Xunit;

public class OwnClassesTests
{
	/// <summary>
	/// Records every message it receives, in order, so the assertions can check both which methods
	/// were called and what data arrived with them.
	/// </summary>
	class Listener : MonoBehaviour
	{
		public List<string> heard = new List<string>();
		public void Ping() { heard.Add("ping"); }
		/// <summary>
		/// The expected "pong 7" shows that the value passed as the third argument of
		/// PostNotification reaches the observer as the notification's data.
		/// </summary>
		public void Pong(Notification n) { heard.Add("pong " + n.data); }
	}

	[Fact]
	public void NotificationReachesObserversByNameWithAndWithoutDataButNotDestroyedOnes()
	{
		// Building a Play resets the host and re-initialises the game assembly's static fields, so
		// nothing registered by an earlier test is still listening.
		new Play();
		Listener a = new GameObject("a").AddComponent<Listener>();
		Listener gone = new GameObject("gone").AddComponent<Listener>();
		NotificationCenter.DefaultCenter().AddObserver(a, "Ping");
		NotificationCenter.DefaultCenter().AddObserver(a, "Pong");
		NotificationCenter.DefaultCenter().AddObserver(gone, "Ping");
		// gone registers before it is destroyed; the empty log asserted below expects the post to
		// pass over it rather than call into it or fail.
		Object.Destroy(gone.gameObject);
		NotificationCenter.DefaultCenter().PostNotification(a, "Ping");
		NotificationCenter.DefaultCenter().PostNotification(a, "Pong", 7);
		Assert.Equal(new[] { "ping", "pong 7" }, a.heard);
		Assert.Empty(gone.heard);
	}

	[Fact]
	public void SavedDataKeepsNumbersAndValuesAndAnswersNullWhenMissing()
	{
		new Play();
		// On fresh preferences key 1006 is absent, and GetData answers null rather than throwing.
		Assert.False(GameBaseDataManager.IsExistData(1006));
		Assert.Null(GameBaseDataManager.GetData(1006));
		// The number is read back as the text "42", not as an int.
		GameBaseDataManager.SetData(1006, 42);
		Assert.Equal("42", GameBaseDataManager.GetData(1006));
		// The generic read returns every field intact, including the negative petId and the zero
		// mountId.
		GameBaseDataManager.SetData(1005, new TransData { playerId = 2, mapId = 1, petId = -1, mountId = 0 });
		TransData back = GameBaseDataManager.GetData<TransData>(1005);
		Assert.Equal((2, 1, -1, 0), (back.playerId, back.mapId, back.petId, back.mountId));
	}

	/// <summary>
	/// Logs each lifecycle call with its id, so one shared list shows the order in which the
	/// machine drives its states.
	/// </summary>
	class Step : State
	{
		readonly string id;
		readonly List<string> log;
		public Step(string id, List<string> log) { this.id = id; this.log = log; }
		public override void Enter() { log.Add("enter " + id); }
		public override void Execute() { log.Add("run " + id); }
		public override void Exit() { log.Add("exit " + id); }
	}

	[Fact]
	public void StateMachineExitsTheCurrentStateBeforeEnteringTheNext()
	{
		List<string> log = new List<string>();
		StateMachine machine = new StateMachine();
		Step first = new Step("a", log);
		// Entering from no state logs only "enter a": the expected log has no exit before it.
		machine.ChangeState(first);
		// One Update runs the current state's Execute once.
		machine.Update();
		// The expected log puts "exit a" before "enter b", and b's Execute has not run yet.
		machine.ChangeState(new Step("b", log));
		Assert.Equal(new[] { "enter a", "run a", "exit a", "enter b" }, log);
		Assert.NotSame(first, machine.GetCurrentState());
	}
}
