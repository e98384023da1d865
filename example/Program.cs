using System;
using main;
using data;

// The start: plays the engine's part. It takes the player's and the village's names, starts a new
// game, runs event 0 (closing its window as the OK key would, then stepping frames until nothing
// waits), saves the game to slot 0, loads it back and prints what came back.
public static class Program
{
	public static void Main(string[] args)
	{
		AppData ad = AppData.GetInstance();
		ad.save_.strs[0] = args.Length > 0 ? args[0] : "Player";
		ad.save_.strs[1] = args.Length > 1 ? args[1] : "Village";
		ad.NewData();
		form.SubForm window = ad.ExecEvent(0);
		Console.WriteLine("Event 0 window: " + window.text_);
		form.FormManager.GetInstance().CloseForm(window);
		while (ad.delayEvents_.elementCount > 0) {
			ad.UpdateDelayEvents();
		}
		for (int i = 0; i < ad.popupMessages_.elementCount; i++) {
			Console.WriteLine("Event 0 popup: " + ((bririlin.unity.ui.TextLayout)((object[])ad.popupMessages_.elementData[i])[0]).GetText());
		}
		ad.currentSaveSlot_ = 0;
		ad.SaveGame();
		ad.LoadGame(0);
		Console.WriteLine("Player: " + ad.save_.strs[0] + ", village: " + ad.lordVillage_.name_ + " (" + ad.lordVillage_.fname_ + ")");
		Console.WriteLine("Lords:");
		for (int i = 0; i < ad.lordData_.Length; i++) {
			LordData lord = ad.lordData_[i];
			if (lord != null) {
				Console.WriteLine("  " + lord.id_ + " " + lord.name_ + " type " + lord.type_ + " state " + lord.state_);
			}
		}
		Console.WriteLine("World map: " + ad.worldMap_[0].Length + " x " + ad.worldMap_.Length);
		Console.WriteLine("People: " + ad.allHumans_.elementCount);
		for (int i = 0; i < ad.allHumans_.elementCount; i++) {
			game.Human h = (game.Human)ad.allHumans_.elementData[i];
			Console.WriteLine("  " + h.id_ + " " + ad.characters_[h.characterIndex_].name_ + " type " + h.type_);
		}
		byte[] record = bririlin.unity.io.RecordStore.ReadRecord(0, 1 + ad.currentSaveSlot_);
		Console.WriteLine("Save record " + (1 + ad.currentSaveSlot_) + " of store 0: " + record.Length + " bytes; player " + ad.sysSave_.strs[3 + ad.currentSaveSlot_] + ", money " + ad.sysSave_.strs[5 + ad.currentSaveSlot_] + ", delayed events " + ad.delayEvents_.elementCount);
	}
}
