/*
 * Scrolls the texture of component1 horizontally, pulses its own x and y scale between two bounds,
 * and fades its first child's shared material when the game enters or leaves dash. Awake makes the
 * scale uniform by copying x into y and z. It then turns the percentage settings into absolute
 * scales based on that x. Update performs all three effects every frame. The fade flags are driven
 * from OnStateChange through willAppear.
 */
using UnityEngine;

[System.Serializable]
public class FXDashAnimatorOLD : StateChangeListener {

	public Renderer component1;
	public Renderer component2;
	public float speed;
	public float minScalePerc;
	public float maxScalePerc;
	public float scalePercChange;
	public float fadeInSpeed = 0.1f;
	public float fadeOutSpeed = 0.1f;
	
	private float minScale;
	private float maxScale;
	private float initialMaxScale;
	private float scaleChange;
	private bool isScaleGrowing = true;
	private bool isAppearing;
	private bool isDisappearing;

	public virtual void Awake () {
		var newY = transform.localScale.x;
		var s = transform.localScale;
		s.y = newY;
		transform.localScale = s;
		var newZ = transform.localScale.x;	//If X scale is uneven, the particles look super weird D:
		s = transform.localScale;
		s.z = newZ;
		transform.localScale = s;
		// With an x of 2, a minScalePerc of 80 and a maxScalePerc of 120, the bounds become 1.6
		// and 2.4.
		minScale = minScalePerc * transform.localScale.x / 100;
		maxScale = maxScalePerc * transform.localScale.x / 100;
		scaleChange = scalePercChange * transform.localScale.x / 100;
		var newAlpha = 0;
		var c = transform.GetChild(0).renderer.sharedMaterial.color;
		c.a = newAlpha;
		transform.GetChild(0).renderer.sharedMaterial.color = c;
	}
	
	public virtual void Update () {
		
		var newX = component1.sharedMaterial.mainTextureOffset.x + speed * Time.deltaTime;
		var o = component1.sharedMaterial.mainTextureOffset;
		o.x = newX;
		component1.sharedMaterial.mainTextureOffset = o;
		// The remainder wraps the offset, so 0.95 plus 0.1 becomes 0.05. A negative speed keeps
		// the offset between -1 and 0.
		newX = component1.sharedMaterial.mainTextureOffset.x % 1;
		o = component1.sharedMaterial.mainTextureOffset;
		o.x = newX;
		component1.sharedMaterial.mainTextureOffset = o;
		
		if(isScaleGrowing){
			// The step is per frame, not scaled by Time.deltaTime. It changes x and y only, so z
			// keeps the value set in Awake.
			transform.localScale = transform.localScale + new Vector3(scaleChange, scaleChange, 0);
		} else {
			transform.localScale = transform.localScale - new Vector3(scaleChange, scaleChange, 0);
		}
		
		// The direction flips once x reaches or passes a bound, so x can overshoot by up to one
		// step. If minScalePerc is above 100 the starting x is already below the floor, and the
		// direction flips every frame.
		if(transform.localScale.x <= minScale ||
			transform.localScale.x >= maxScale){
			isScaleGrowing = !isScaleGrowing;
		}
		
		if(isAppearing){
			var newAlpha = transform.GetChild(0).renderer.sharedMaterial.color.a + fadeInSpeed * Time.deltaTime;
			var c = transform.GetChild(0).renderer.sharedMaterial.color;
			c.a = newAlpha;
			transform.GetChild(0).renderer.sharedMaterial.color = c;
			
			// Alpha is clamped at 1, and the fade-out is clamped at 0 the same way.
			if(transform.GetChild(0).renderer.sharedMaterial.color.a >= 1){
				newAlpha = 1;
				c = transform.GetChild(0).renderer.sharedMaterial.color;
				c.a = newAlpha;
				transform.GetChild(0).renderer.sharedMaterial.color = c;
				isAppearing = false;
			}
		}
		
		if(isDisappearing){
			var newAlpha = transform.GetChild(0).renderer.sharedMaterial.color.a - fadeOutSpeed * Time.deltaTime;
			var c = transform.GetChild(0).renderer.sharedMaterial.color;
			c.a = newAlpha;
			transform.GetChild(0).renderer.sharedMaterial.color = c;
			
			if(transform.GetChild(0).renderer.sharedMaterial.color.a <= 0){
				newAlpha = 0;
				c = transform.GetChild(0).renderer.sharedMaterial.color;
				c.a = newAlpha;
				transform.GetChild(0).renderer.sharedMaterial.color = c;
				isDisappearing = false;
			}
		}
	}
	
	public override void OnStateChange(GameStates gs) {
		// Dash fades in; endgame, pause and slomo fade out; other states leave the fade as it is.
		switch(gs){
			case GameStates.dash:
				willAppear(true);
				break;
			case GameStates.endgame:
			case GameStates.pause:
			case GameStates.slomo:
				willAppear(false);
				break;
		}
	}
	
	public virtual void willAppear (bool willIt) { 
		if(willIt){
			isAppearing = true;
			isDisappearing = false;
		} else {
			isAppearing = false;
			isDisappearing = true; 
		}
	}
}
