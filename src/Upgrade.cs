/*
 * Holds one upgrade's per-level values, its shop items and its current level. ApplyUpgrade wakes
 * the target first and then passes it the value stored for the current level.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Upgrade {
	public int id;
	public string name;
	public float[] valuesForLevels;
	public ShopItem[] itemsForLevels;
	public Upgradable target;
	private int currentLevel;
	
	public virtual void  ApplyUpgrade (){
		if (target)	{
			target.Awake();
			target.OnUpgrade( valuesForLevels[ currentLevel ] );
		}
	}
	
	public virtual int GetCurrentLevel(){
		return currentLevel;
	}
	
	public virtual void  SetCurrentLevel ( int _l  ){
		currentLevel = _l;
	}
	
	public virtual void  ResetCurrentLevel (){
		currentLevel = 0;
	}
	
	public virtual void  AddCurrentLevel ( int _l  ){
		SetCurrentLevel( currentLevel + _l );
	}
	
	public virtual void  AddCurrentLevel (){
		AddCurrentLevel( 1 );
	}
}
