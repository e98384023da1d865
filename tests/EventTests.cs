/*
 * Exercises AppData's event-script runner, its delayed-script queue and its popup message queue
 * through the shared AppData singleton. Each test starts from Fresh. The AppData singleton and
 * FormManager carry state from one test to the next, so tests put back the forms, focus, flags and
 * people they change. Assertions read the queues' raw elementData and elementCount. Drawing is
 * checked through the lines a recording Graphics keeps in calls_.
 */
using System;
using Xunit;
using main;
using data;
using game;
using form;
using surface;
using bririlin.unity.ui;

// Event scripts (event.txt: 0 message+popup, 1 popup/wait/pause/message, 2 new villager, 3 abort
// check, 4 no script) and the popup message queue.
public class EventTests
{
	/// <summary>
	/// Resets game data and both queues and puts the game form in state 0, which the tests below
	/// assume unless they set another.
	/// </summary>
	static AppData Fresh()
	{
		AppData ad = AppData.GetInstance();
		ad.NewData();
		ad.delayEvents_.RemoveAllElements();
		ad.ClearPopupMessages();
		ad.frmGame_.state_ = 0;
		return ad;
	}

	/// <summary>
	/// The newest delay is the last element; on an empty queue the index -1 throws.
	/// </summary>
	static DelayEvent LastDelay(AppData ad)
	{
		return (DelayEvent)ad.delayEvents_.elementData[ad.delayEvents_.elementCount - 1];
	}

	[Fact]
	public void ExecEventCountsAndRejectsBadIds()
	{
		AppData ad = Fresh();
		// ExecEvent raises the event's run count by one even for event 4, which has no script and
		// returns null.
		int n = ad.eventNum_[4];
		Assert.Null(ad.ExecEvent(4));
		Assert.Equal(n + 1, ad.eventNum_[4]);
		Assert.True(ad.CheckAlreadyEvent(4));
		// Ids below 0 or past the table return null, and CheckAlreadyEvent answers false for them
		// instead of throwing.
		Assert.Null(ad.ExecEvent(-1));
		Assert.Null(ad.ExecEvent(ad.eventData_.Length));
		Assert.False(ad.CheckAlreadyEvent(ad.eventData_.Length));
	}

	[Fact]
	public void ExecEventQueuesWaitAndPause()
	{
		AppData ad = Fresh();
		// Flag 2 is cleared so that event 1's pause line queues itself.
		ad.Off(2);
		Assert.Null(ad.ExecEvent(1));
		Assert.Equal(1, ad.popupMessages_.elementCount);
		DelayEvent de = LastDelay(ad);
		Assert.Equal(new int[] { 1, 2, 60, 18 }, new int[] { de.id_, de.line_, de.wait_, de.hour_ });

		// The pause is queued at its own line; with flag 2 it is passed over.
		int[][] script = ad.eventData_[1].execsScript_;
		Assert.Null(ad.ExecuteScript(script, true, null, null, 2));
		de = LastDelay(ad);
		Assert.Equal(new int[] { 1, 2, 200 }, new int[] { de.id_, de.line_, de.wait_ });
		// The form returned with flag 2 set carries no delayEvent_, and the queue still holds only
		// the two earlier entries.
		ad.On(2);
		SubForm sub = ad.ExecuteScript(script, true, null, null, 2);
		ad.Off(2);
		Assert.Equal(2, ad.delayEvents_.elementCount);
		Assert.Null(sub.delayEvent_);

		// Without popup the popup line is held back in the buffer as {line, id, text}.
		ad.ClearPopupMessages();
		int n = ad.popupScriptBuffer_.elementCount;
		ad.ExecuteScript(script, false, null, null, 0);
		Assert.Equal(0, ad.popupMessages_.elementCount);
		object[] held = (object[])ad.popupScriptBuffer_.elementData[n];
		// The held line is the script's own array, not a copy, and the held text is already filled
		// from save_.strs[0].
		Assert.Same(script[0], held[0]);
		Assert.Equal(1, ((java.lang.JInteger)held[1]).IntValue());
		Assert.Equal(ad.Replace(ad.eventData_[1].texts_[0], ad.save_.strs[0]), held[2]);
		// Emptied here so later tests start without this record.
		ad.popupScriptBuffer_.RemoveAllElements();

		// The wait counts down a frame at a time; at its end the script goes on to the pause,
		// which queues itself again.
		ad.delayEvents_.RemoveAllElements();
		ad.ExecEvent(1);
		de = LastDelay(ad);
		for (int f = 0; f < 59; f++)
			ad.UpdateDelayEvents();
		Assert.Same(de, LastDelay(ad));
		ad.UpdateDelayEvents();
		Assert.Equal(1, ad.delayEvents_.elementCount);
		de = LastDelay(ad);
		Assert.Equal(new int[] { 1, 2, 200 }, new int[] { de.id_, de.line_, de.wait_ });
		ad.ClearPopupMessages();
	}

	static Human Newest(AppData ad)
	{
		// Newest person in list 0 of humans_.
		return (Human)ad.humans_[0].elementData[ad.humans_[0].elementCount - 1];
	}

	[Fact]
	public void NewVillagerAppears()
	{
		AppData ad = Fresh();
		// The character index is argument 1 of event 2's first script line.
		int c = ad.eventData_[2].execsScript_[0][1];
		Character chara = ad.characters_[c];
		// The character starts outside the village, so the event's effect can be seen.
		Assert.False(chara.CheckVillage());
		int humans = ad.humans_[0].elementCount;
		Assert.Null(ad.ExecEvent(2));
		Human h = Newest(ad);
		Assert.Equal(c, h.characterIndex_);
		Assert.True(chara.CheckVillage());
		Assert.Equal(humans + 1, ad.humans_[0].elementCount);
		Assert.Same(h, ad.frmGame_.focus_);
		Assert.Equal(12, ad.frmGame_.state_);
		Assert.Equal(1, LastDelay(ad).line_);
		Assert.Equal(0, ad.popupMessages_.elementCount);
		// Removed so the second half and later tests start without the extra person.
		ad.RemoveHuman(h);

		// In another state the villager appears unfocused and the script goes on.
		ad.NewData();
		ad.delayEvents_.RemoveAllElements();
		// State 3 takes the other path.
		ad.frmGame_.state_ = 3;
		Assert.Null(ad.ExecEvent(2));
		h = Newest(ad);
		Assert.True(chara.CheckVillage());
		Assert.NotSame(h, ad.frmGame_.focus_);
		Assert.Equal(0, ad.delayEvents_.elementCount);
		Assert.Equal(1, ad.popupMessages_.elementCount);
		ad.RemoveHuman(h);
		ad.frmGame_.state_ = 0;
		// Form state and focus are restored for the tests that follow.
		ad.frmGame_.focus_ = null;
	}

	[Fact]
	public void AbortCheckStopsOnPetOwner()
	{
		AppData ad = Fresh();
		Character pet = null;
		// Every villager gets equip_[3] = -1, and pet ends as the last one; with no villager at
		// all pet stays null and the later pet.equip_ write throws.
		for (int i = 0; i < ad.characters_.Length; i++) {
			if (ad.characters_[i].CheckVillage()) {
				ad.characters_[i].equip_[3] = -1;
				pet = ad.characters_[i];
			}
		}
		// With equip_[3] at -1 for everyone, event 3 returns a form.
		Assert.NotNull(ad.ExecEvent(3));
		pet.equip_[3] = 0;
		object top = FormManager.GetInstance().GetTopForm();
		// Once one villager has equip_[3] = 0, event 3 returns null and opens no form, so the top
		// form stays the same.
		Assert.Null(ad.ExecEvent(3));
		Assert.Same(top, FormManager.GetInstance().GetTopForm());
		// NewData undoes the equipment edits.
		ad.NewData();
	}

	[Fact]
	public void MessageHandsRestToSubForm()
	{
		AppData ad = Fresh();
		// Slot 0 of save_.strs fills the message's placeholder.
		ad.save_.strs[0] = "太郎";
		SubForm sub = ad.ExecEvent(0);
		Assert.Equal(ad.Replace(ad.eventData_[0].texts_[0], "太郎"), sub.text_);
		Assert.Contains("太郎", sub.text_);
		Assert.True(ad.IsTopForm(sub));
		Assert.Equal(new int[] { 0, 1, 0 }, new int[] { sub.delayEvent_.id_, sub.delayEvent_.line_, sub.delayEvent_.wait_ });
		Assert.Equal(0, ad.popupMessages_.elementCount);
		Assert.Equal(0, ad.delayEvents_.elementCount);

		// Closing the window takes it off the stack and runs the rest: the popup arrives.
		FormManager.GetInstance().CloseForm(sub);
		Assert.False(ad.IsTopForm(sub));
		Assert.Equal(1, ad.popupMessages_.elementCount);
		// A popup record's first element is a TextLayout carrying the filled message.
		Assert.Equal("太郎さんが村長になりました", ((TextLayout)((object[])ad.popupMessages_.elementData[0])[0]).GetText());

		// A line run without an event shows its arguments.
		sub = ad.ExecuteScript(new int[] { 1, 0 }, true, "x", null);
		Assert.Equal("x", sub.text_);
		Assert.True(ad.IsTopForm(sub));
		FormManager.GetInstance().CloseForm(sub);
		// Command 2 sends its text to the popup queue and returns null. The text lands at index 1,
		// behind the popup left by the closed window.
		Assert.Null(ad.ExecuteScript(new int[] { 2, 0, 3 }, true, "y", null));
		Assert.Equal("y", ((TextLayout)((object[])ad.popupMessages_.elementData[1])[0]).GetText());
		ad.ClearPopupMessages();
	}

	[Fact]
	public void AddDelayScriptQueuesFromStart()
	{
		AppData ad = Fresh();
		ad.AddDelayScript(ad.eventData_[3].execsScript_, "a", new int[] { 7 }, 30);
		DelayEvent de = LastDelay(ad);
		Assert.Equal(new int[] { 3, 0, 30 }, new int[] { de.id_, de.line_, de.wait_ });
		Assert.Equal("a", de.args_);

		// A script that is no event's is queued with id -1 and leaves with nothing run.
		ad.delayEvents_.RemoveAllElements();
		ad.AddDelayScript(new int[][] { new int[] { 1, 0 } }, "a", null, 1);
		object top = FormManager.GetInstance().GetTopForm();
		// One update ends wait 1; the script that belongs to no event is then dropped without its
		// message line running.
		ad.UpdateDelayEvents();
		Assert.Equal(0, ad.delayEvents_.elementCount);
		Assert.Same(top, FormManager.GetInstance().GetTopForm());
	}

	[Fact]
	public void DelayEventsSurviveSaveAndLoad()
	{
		AppData ad = Fresh();
		// Two entries share the args "x,y", and the third comes from event 1's wait, so the save
		// holds three DelayEvents.
		ad.AddDelayScript(ad.eventData_[1].execsScript_, "x,y", new int[] { 4, 5 }, 30);
		ad.AddDelayScript(ad.eventData_[0].execsScript_, "x,y", null, 0);
		ad.ExecEvent(1);
		ad.currentSaveSlot_ = 0;
		// SaveGame fills strTable_ through DelayEvent.Serialize, which reuses the slot of an equal
		// string, so "x,y" is stored once.
		ad.SaveGame();
		int shared = 0;
		for (int i = 0; i < ad.strTable_.elementCount; i++) {
			if ("x,y".Equals(ad.strTable_.elementData[i]))
				shared++;
		}
		Assert.Equal(1, shared);
		// Loading gives back all three in their saved order.
		ad.LoadGame(0);
		Assert.Equal(3, ad.delayEvents_.elementCount);
		DelayEvent a = (DelayEvent)ad.delayEvents_.elementData[0];
		DelayEvent b = (DelayEvent)ad.delayEvents_.elementData[1];
		DelayEvent c = LastDelay(ad);
		// AddDelayScript leaves hour_ at -1 while event 1's wait has 18. argi_ round-trips, and a
		// null argi_ comes back null through its -1 count.
		Assert.Equal(new int[] { 1, 0, 30, -1, 4, 5 }, new int[] { a.id_, a.line_, a.wait_, a.hour_, a.argi_[0], a.argi_[1] });
		Assert.Equal("x,y", a.args_);
		Assert.Equal("x,y", b.args_);
		Assert.Null(b.argi_);
		Assert.Equal(new int[] { 1, 2, 60, 18 }, new int[] { c.id_, c.line_, c.wait_, c.hour_ });
		Assert.Equal(ad.save_.strs[0], c.args_);
	}

	[Fact]
	public void PopupScriptBufferAndSearchScript()
	{
		AppData ad = Fresh();
		int n = ad.popupScriptBuffer_.elementCount;
		// A null line and null text are stored as an empty array and an empty string.
		ad.AddPopupScriptBuffer(null, 3, null);
		object[] e = (object[])ad.popupScriptBuffer_.elementData[n];
		Assert.Empty((int[])e[0]);
		Assert.Equal("", e[2]);
		ad.popupScriptBuffer_.RemoveElementAt(n);

		int[][] script = ad.eventData_[1].execsScript_;
		Assert.Same(script[1], ad.SearchScript(script, 5));
		Assert.Null(ad.SearchScript(script, 15));
	}

	static int[] Pos(AppData ad, int i)
	{
		// Element 1 of a popup record is its int[] of values.
		return (int[])((object[])ad.popupMessages_.elementData[i])[1];
	}

	[Fact]
	public void PopupMessageQueue()
	{
		AppData ad = Fresh();
		// The two type-2 calls create no record here; the one record reads {2, 1, 44, 5}, ending
		// with its key 5.
		ad.AddPopupMessage(1, "a", 5, 4, 44, 0);
		ad.AddPopupMessage(2, "a", 6, 2, 44, 0);
		ad.AddPopupMessage(2, "a", 6, 9, 44, 0);
		Assert.Equal(1, ad.popupMessages_.elementCount);
		Assert.Equal(new int[] { 2, 1, 44, 5 }, new int[] { Pos(ad, 0)[0], Pos(ad, 0)[1], Pos(ad, 0)[2], Pos(ad, 0)[3] });

		// Heights: the first record grows from start 2, the second is full, a waiting one counts nothing.
		ad.AddPopupMessage(1, "b", 6, 20, 44, 0);
		ad.AddPopupMessage(1, "c", 6, 20, 44, 3);
		// 21 * 2 is 42, and 42 / 8 is 5 in integer division, so the expected height is 5 + 19 =
		// 24.
		Assert.Equal(21 * 2 / 8 + 19, ad.GetPopupMessageHeight());

		// A wait of 3 holds for two updates; only key 6 moves.
		ad.UpdatePopupMessage(6);
		ad.UpdatePopupMessage(6);
		// After two key-6 updates record 1 reads 22, the waiting record is still 20 and the key-5
		// record stays at 2.
		Assert.Equal(new int[] { 2, 22, 20 }, new int[] { Pos(ad, 0)[0], Pos(ad, 1)[0], Pos(ad, 2)[0] });
		ad.UpdatePopupMessage(6);
		Assert.Equal(21, Pos(ad, 2)[0]);
		// With record 1's first value set to 60, an update with no key leaves two records.
		Pos(ad, 1)[0] = 60;
		ad.UpdatePopupMessage();
		Assert.Equal(2, ad.popupMessages_.elementCount);

		Assert.Same(ad.popupMessages_.elementData[1], ad.GetPopupMessage(6));
		Assert.Null(ad.GetPopupMessage(9));
		// Taking out the key-6 record leaves one.
		ad.RemovePopupMessages(6);
		Assert.Equal(1, ad.popupMessages_.elementCount);
		ad.ClearPopupMessages();
		Assert.Equal(0, ad.popupMessages_.elementCount);
	}

	static string[] Lines(Graphics g, string head)
	{
		// Picks the recorded Graphics calls that start with a given name.
		return g.calls_.FindAll(delegate(string l) { return l.StartsWith(head); }).ToArray();
	}

	[Fact]
	public void DrawPopupMessageStacksUpFromBottom()
	{
		AppData ad = Fresh();
		ad.AddPopupMessage(1, "a", 5, 20, 44, 0);
		ad.AddPopupMessage(2, "b", 6, 20, 44, 0);
		// c waits 3, so only a and b are drawn.
		ad.AddPopupMessage(2, "c", 6, 20, 44, 3);
		Graphics g = new Graphics();
		ad.DrawPopupMessage(g, 200);
		int y = 166 + (bririlin.unity.util.Language.Japanese() ? 0 : 1);
		string[] t = Lines(g, "TextLayout");
		Assert.Equal(2, t.Length);
		// b is drawn first at y and the older a 19 pixels lower; y is 166, or 167 when the
		// language is not Japanese.
		Assert.StartsWith("TextLayout b 8," + y + ",", t[0]);
		Assert.StartsWith("TextLayout a 8," + (y + 19) + ",", t[1]);

		// A narrow screen is drawn scaled at width 240; a key draws only its own.
		GameView.GetInstance().gameWidth_ = 120;
		g = new Graphics();
		ad.DrawPopupMessage(g, 100, 5);
		GameView.GetInstance().gameWidth_ = 240;
		Assert.StartsWith("PushMatrix 0.5,0.5,0,0 ", g.calls_[0]);
		// At scale 0.5 around 0,0, the recording Graphics maps a y of 100 to 0 + (100 - 0) / 0.5 =
		// 200. a therefore lands at the same y + 19 as in the 200-high draw.
		Assert.StartsWith("BeginLocalCoordination 0,200 ", g.calls_[1]);
		t = Lines(g, "TextLayout");
		Assert.Single(t);
		Assert.StartsWith("TextLayout a 8," + (y + 19) + ",", t[0]);
		Assert.StartsWith("PopMatrix", g.calls_[g.calls_.Count - 1]);

		g = new Graphics();
		ad.DrawPopupMessage(g, 3, "d", 100);
		// This overload draws one string through DrawString2 at 6,85, and the recorded state shows
		// colour FF1E1E1E.
		Assert.StartsWith("DrawString2 d,6,85 | c=FF1E1E1E", Lines(g, "DrawString2")[0]);
		ad.ClearPopupMessages();
	}
}
