/*
 * Loads saved upgrade levels from PlayerPrefs once and applies every upgrade, and saves or clears
 * those levels on request. Each level is stored under a key built from its upgrade id, and a
 * separate flag marks that a save exists.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeManager : MonoBehaviour  {
	public Upgrade[] upgrades;
	private bool wasAwaken = false;

	
	public virtual void  Awake (){
		if( !wasAwaken )	{
			Load();
			for( var i = 0; i < upgrades.Length; i++ )upgrades[ i ].ApplyUpgrade();
			wasAwaken = true;
		}
	}
	
	public virtual void  Save (){
		
		for( var i = 0; i < upgrades.Length; i++ )
			PlayerPrefs.SetInt( ( "upgrade" + upgrades[ i ].id ) + "CurLevel", upgrades[ i ].GetCurrentLevel() );
			
		PlayerPrefs.SetInt( "upgradesSaved", 1 );
	}
	
	public virtual void  Load (){
		
		// Without the saved flag, the levels keep their serialized values.
		if( PlayerPrefs.GetInt( "upgradesSaved" ) != 0 ){
			
			for( var i = 0; i < upgrades.Length; i++ )
				upgrades[ i ].SetCurrentLevel( PlayerPrefs.GetInt( ( "upgrade" + upgrades[ i ].id ) + "CurLevel" ) );
		}
	}
	
	public virtual void  Clear (){
		
		PlayerPrefs.SetInt( "upgradesSaved", 0 );
		
		for( var i = 0; i < upgrades.Length; i++ )
			upgrades[ i ].ResetCurrentLevel();
	}
}
