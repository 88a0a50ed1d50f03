/*
 * Slides a UI panel between its on-screen pose and an offset out pose in response to game state
 * changes. Awake records the scene pose as the default, derives the out pose from the deltas, and
 * parks the panel there. OnStateChange turns the configured states into Appear requests. Appear
 * sets flags that Update acts on: a delay, then an eased move in, or an eased move out followed by
 * deactivation. Timing is divided by timeScale so slow motion does not slow the panel.
 */
using UnityEngine;

public class UIPanelAnimator : StateChangeListener {
	public float panelAppearingDamping;
	public float panelAppearingDelay;
	public GameStates[] statesToAppear;
	public float[] delayForStates;
	public Vector3 outPosDelta;
	
	public Vector3 outEulersDelta;
	
	private	Vector3 panelDefPos;
	private	Quaternion panelDefRot;
	private	Vector3 panelDefEulers;
	private Vector3 panelOutPos;
	private Quaternion panelOutRot;
	
	private float counterToAppear = 0;
	/// <summary>
	/// Set when Appear switches the panel on and cleared once a slide-out finishes, so the panel is
	/// activated only once per showing.
	/// </summary>
	private bool wasHonestlyActivated;
	
	private bool willAppear = false;
	private bool willDisappear = false;
	private float currentAppearingDelay;
	private bool isPresent = false;
	/// <summary>
	/// Starts false, so a hide request before any show is ignored by Appear.
	/// </summary>
	private bool lastShouldAppear;
	
	private AwesomeActivator activator;
	private MusicPlayer musicPlayer;
	public UIPanelAnimator(){
		panelAppearingDamping = 1;
		panelAppearingDelay = 1;
	}
	public virtual void Awake(){
		
		if (GetComponent<AwesomeActivator>()) activator = GetComponent<AwesomeActivator>();
				
		if (GetComponent<TriDeGuiElementPos>()) GetComponent<TriDeGuiElementPos>().SetElementPos();
		// Skipped when Appear has already switched the panel on, since that activation can be what
		// runs Awake; otherwise the panel would be turned straight back off.
		if(!wasHonestlyActivated)
			if (activator) activator.DeactivateAll();
			else transform.gameObject.SetActiveRecursively(false);
		// Captured after the optional element positioning, so the out pose is offset from the
		// final on-screen spot.
		panelDefPos = transform.localPosition;
		panelDefRot = transform.localRotation;
		panelDefEulers = transform.localEulerAngles;
		currentAppearingDelay = panelAppearingDelay;
		Setup();
		transform.localPosition = panelOutPos;
		transform.localRotation = panelOutRot;
		
		if (GameObject.Find("MusicPlayer"))
				musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
	}
	
	public virtual void OnEnable(){
		
	}
	public virtual void Setup(){
		panelOutPos = panelDefPos + outPosDelta;
		panelOutRot = Quaternion.Euler(panelDefEulers + outEulersDelta);
	}
	public virtual void SetHidden(){
		Setup();
		transform.localPosition = panelOutPos;
		transform.localRotation = panelOutRot;
	}
	public virtual void Update(){
		if (willAppear && counterToAppear < currentAppearingDelay && !isPresent){
			// Dividing by timeScale gives unscaled time: at timeScale 0.5, a 0.01 s frame adds
			// 0.02.
			counterToAppear += Time.deltaTime/Time.timeScale;
		}else if (willAppear){ 
			
			// isPresent stays true until a slide-out completes, so showing the panel again
			// mid-exit skips the delay and it slides straight back.
			if (counterToAppear >= currentAppearingDelay || isPresent){
				isPresent = true;
				
				counterToAppear = 0;
				// Lerping a fixed fraction each frame eases toward the target, getting closer
				// without a fixed end time.
				transform.localPosition = Vector3.Lerp(transform.localPosition, panelDefPos, Time.deltaTime * panelAppearingDamping/ Time.timeScale);
				transform.localRotation = Quaternion.Lerp(transform.localRotation, panelDefRot, Time.deltaTime * panelAppearingDamping/ Time.timeScale);
			}return;
		}else if (willDisappear){
			 
			 
			transform.localPosition = Vector3.Lerp(transform.localPosition, panelOutPos, Time.deltaTime  * panelAppearingDamping/ Time.timeScale);
			transform.localRotation = Quaternion.Lerp(transform.localRotation, panelOutRot, Time.deltaTime * panelAppearingDamping/ Time.timeScale);
			// Unity's Vector3 equality is approximate, so the easing eventually passes this test
			// and the panel is switched off.
			if (transform.localPosition == panelOutPos){
				isPresent = false;
				if (activator) activator.DeactivateAll();
				else transform.gameObject.SetActiveRecursively(false);
				wasHonestlyActivated = false;
			}
		}
	}
	public override void OnStateChange(GameStates gs){
		bool shouldAppear = false;
		for (int i = 0; i < statesToAppear.Length; i++)
			if (gs == statesToAppear[i]){
					shouldAppear = true;
					float delay;
					
					// Per-state delays are used only when both arrays have the same length, as
					// parallel lists.
					if (delayForStates.Length == statesToAppear.Length)
						delay = delayForStates[i];
					else delay = panelAppearingDelay;
					Appear(true, delay);
			}
		// Any state not listed hides the panel.
		if (!shouldAppear) Appear(false, 0f);
	}
	public virtual void Appear(bool shouldAppear, float delay){
		// Repeat requests are ignored, so listing a state twice still causes just one transition
		// and one sound.
		if (shouldAppear == lastShouldAppear) return;
		lastShouldAppear = shouldAppear;
		currentAppearingDelay = delay;
		if (shouldAppear){
			
			willAppear = true;
			willDisappear = false;
			if (!wasHonestlyActivated){
				wasHonestlyActivated = true;
				if (activator) activator.ActivateAll();
				else gameObject.SetActiveRecursively(true);
			}
		}else{
			willDisappear = true;
			willAppear = false;
		}
		// The music player is looked up again here if Awake did not find it.
		if (!musicPlayer && GameObject.Find("MusicPlayer")) musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
		if (musicPlayer) musicPlayer.PlaySound(SFXes.button_up);
	}
	public virtual void Appear(bool shouldAppear){
		Appear(shouldAppear, panelAppearingDelay);
	}
	public virtual bool IsPresent(){
		return isPresent;
	}
	public virtual float GetDelay(){
		return panelAppearingDelay;
	}
}
