/*
 * Each LateUpdate, CameraController passes the shared game state to two helpers. CamAnims watches
 * the crane-head intro clip during startgame and moves the game to standard once the clip stops.
 * EndgameCam turns the camera toward the wreck during endgame, but only after SetCraftWreckMain
 * has been given one.
 */
using UnityEngine;

[System.Serializable]
public class EndgameCam
{
	private Transform craftWreckMain;
	
	public virtual void SetCraftWreckMain(Transform wreck)
	{
		craftWreckMain = wreck;
	}
	
	//after the crash the camera follows the wreck
	public virtual void UpdateMe(Transform cam)
	{
		// Until a wreck is set, the camera is left where it is.
		if (craftWreckMain) cam.LookAt(craftWreckMain);
	}
}

[System.Serializable]
public class CamAnims
{
	public Transform craneHead;
	
	/// <summary>
	/// This flag records that the intro was seen playing, so the state changes on the first frame
	/// after the clip stops, not before the clip has started.
	/// </summary>
	private bool introPlaying = false;
	
	public virtual void CraneHeadAnimSpeed(string clip, float speed)
	{
		craneHead.animation[clip].speed = speed;
	}
	
	//the race begins when the crane intro has run to its end
	public virtual void UpdateMe(GameStateManager gameStateManager)
	{
		if (gameStateManager.GetGameState() != GameStates.startgame) return;
		
		if (craneHead.animation.IsPlaying("cam_crane_startgame")) introPlaying = true;
		else if (introPlaying)
		{
			introPlaying = false;
			gameStateManager.SetGameState(GameStates.standard);
		}
	}
}

[System.Serializable]
public class CameraController : MonoBehaviour
{
	public GameStateManager gameStateManager;
	public EndgameCam endgameCam = new EndgameCam();
	public CamAnims camAnims = new CamAnims();
	
	public virtual void LateUpdate()
	{
		camAnims.UpdateMe(gameStateManager);
		
		if (gameStateManager.GetGameState() == GameStates.endgame) endgameCam.UpdateMe(transform);
	}
}
