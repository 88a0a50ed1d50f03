/*
 * Fades the _TintColor alpha of several particle emitters in when the game enters dash, and out on
 * endgame, pause or slomo. State changes arrive through OnStateChange from StateChangeListener.
 * Update moves each emitter's alpha toward its entry in emittersMaxAlpha, which needs at least as
 * many entries as emitters. Emitters are activated during the fade-in and deactivated once every
 * alpha reaches 0. Because the shared material is edited, every renderer using it fades together.
 */
using UnityEngine;

[System.Serializable]
public class FXDashAnimator : StateChangeListener {

	public ParticleEmitter[] emitters;
	public float[] emittersMaxAlpha;
	public float fadeInSpeed = 0.1f;
	public float fadeOutSpeed = 0.1f;
	
	private bool isAppearing;
	private bool isDisappearing;
	
	private Color[] emittersCurColor;

	public virtual void Awake () {
		emittersCurColor= new Color[emitters.Length];
		for(var i=0; i<emitters.Length; i++){
			emittersCurColor[i] = emitters[i].renderer.sharedMaterial.GetColor("_TintColor");
			emittersCurColor[i].a = 0;
			emitters[i].renderer.sharedMaterial.SetColor("_TintColor", emittersCurColor[i]);
		}
	}

	public virtual void Update () {
	
		if(isAppearing){
			
			for(var i=0; i<emitters.Length; i++){
				if(!emitters[i].gameObject.active)	emitters[i].gameObject.active = true;
				
				// Clamping keeps alpha between 0 and that emitter's own maximum. For example, a
				// maximum of 0.5 at a speed of 0.1 takes five seconds.
				emittersCurColor[i].a += fadeInSpeed * Time.deltaTime;
				emittersCurColor[i].a = Mathf.Clamp (emittersCurColor[i].a, 0, emittersMaxAlpha[i]);
				emitters[i].renderer.sharedMaterial.SetColor("_TintColor", emittersCurColor[i]);
				
			}
			
			var finished = true;
			for(var i=0; i<emitters.Length; i++){
				// The fade-in ends only when every emitter has reached its own maximum.
				if(!(emittersCurColor[i].a >= emittersMaxAlpha[i])){
					finished = false;
				}
			}	
			
			if(finished){
				isAppearing = false;
			}
		}
		
		if(isDisappearing){
			
			for(var i=0; i<emitters.Length; i++){

				emittersCurColor[i].a -= fadeOutSpeed * Time.deltaTime;
				emittersCurColor[i].a = Mathf.Clamp (emittersCurColor[i].a, 0, emittersMaxAlpha[i]);
				emitters[i].renderer.sharedMaterial.SetColor("_TintColor", emittersCurColor[i]);
			}
			
			var finished = true;
			for(var i=0; i<emitters.Length; i++){
				if(!(emittersCurColor[i].a <= 0)){
					finished = false;
				}
			}	
			
			if(finished){
				isDisappearing = false;
				for(var i=0; i<emitters.Length; i++){
					emitters[i].gameObject.active = false;
				}
			}
		}
	}
	
	public override void OnStateChange(GameStates gs) {
		// Any other state leaves the current fade running.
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
