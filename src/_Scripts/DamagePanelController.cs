/*
 * Fades the alpha of a damage material up and then down, and keeps two screen elements positioned
 * while it shows. DoDamage starts the fade-in. Update raises alpha by fadeSpeed per second until
 * it reaches maxAlpha, then lowers it to minAlpha. Both elements' activators are switched on
 * during the fade-in and switched off only if the alpha settles at 0. SetSick and SetDead raise
 * the floor so the overlay stays partly visible.
 */
using UnityEngine;

[System.Serializable]
public class DamagePanelController : MonoBehaviour {

	public TriDeGuiElementPos damageLeft;
	public TriDeGuiElementPos damageRight;
	public Material damageMaterial;
	public float fadeSpeed = 0.1f;
	
	private bool isAppearing;
	private bool isDisappearing ;
	private float minAlpha;
	private float maxAlpha = 1;
	
	private AwesomeActivator damageLeftActivator;
	private AwesomeActivator damageRightActivator;

	public virtual void Awake () {
		// Starts fully transparent so nothing shows until DoDamage is called.
		var c = damageMaterial.color;
		c.a = 0;
		damageMaterial.color = c;
		damageLeftActivator = (AwesomeActivator)damageLeft.GetComponent(typeof(AwesomeActivator));
		damageRightActivator = (AwesomeActivator)damageRight.GetComponent(typeof(AwesomeActivator));
	}

	public virtual void Update () {	
	
		if(isAppearing){
			if(damageLeftActivator && damageRightActivator){
				damageLeftActivator.ActivateAll();
				damageRightActivator.ActivateAll();
			}
			// With the default fadeSpeed of 0.1, going from alpha 0 to 1 takes about ten seconds.
			var newAlpha = damageMaterial.color.a + fadeSpeed * Time.deltaTime;
			var c = damageMaterial.color;
			c.a = newAlpha;
			damageMaterial.color = c;
			if(damageMaterial.color.a >= maxAlpha){
				var d = damageMaterial.color;
				d.a = maxAlpha;
				damageMaterial.color = d;
				isAppearing = false;
				isDisappearing = true;
			}
		}
		
		if(isDisappearing){
			var newAlpha = damageMaterial.color.a - fadeSpeed * Time.deltaTime;
			var c = damageMaterial.color;
			c.a = newAlpha;
			damageMaterial.color = c;
			if(damageMaterial.color.a <= minAlpha){
				var d = damageMaterial.color;
				d.a = minAlpha;
				damageMaterial.color = d;
				isDisappearing = false;
				// With SetSick's floor of 0.3 the alpha stops at 0.3, so the elements stay active.
				if(damageMaterial.color.a <= 0 && damageLeftActivator && damageRightActivator){
					damageLeftActivator.DeactivateAll();
					damageRightActivator.DeactivateAll();
				}
			}
		}
		
		if(damageMaterial.color.a > 0){
			damageLeft.SetElementPos();
			damageRight.SetElementPos();
		}
	}
	
	public virtual void DoDamage () {
		isAppearing = true;
	}
	
	public virtual void SetHealthy () {
		minAlpha = 0;
		maxAlpha = 1;
		isAppearing = false;
		isDisappearing = true;
	}
	
	public virtual void SetSick () {
		// SetSick and SetDead leave the fade flags alone, so they take effect on the next fade.
		minAlpha = 0.3f;
		maxAlpha = 1;
	}
	
	public virtual void SetDead () {
		// With the floor equal to the ceiling, the fade-in stops at 0.7 and the fade-out clamps
		// straight back to 0.7, so the overlay holds at 0.7.
		minAlpha = 0.7f;
		maxAlpha = 0.7f;
	}
}
