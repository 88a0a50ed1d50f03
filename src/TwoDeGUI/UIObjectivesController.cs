/*
 * On startgame, pause or endgame, refreshes the current objectives and then prints them for that
 * state; other states are ignored.
 */
using UnityEngine;

public class UIObjectivesController : StateChangeListener {
	public ObjectivesManager objectivesManager;
	public TriDeObjectivesPrinter printer; 
	public override void OnStateChange(GameStates gs){
		switch(gs){
			case GameStates.startgame:
			case GameStates.pause:
			case GameStates.endgame:
				objectivesManager.UpdateCurrentObjectives();
				printer.Print(gs);
				break;
			default:
				break;
		}
		
	}
}
