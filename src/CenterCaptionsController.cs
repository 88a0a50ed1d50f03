using UnityEngine;

[System.Serializable]
public class CenterCaptionsController : MonoBehaviour {
	
	//this script controls center captions appearing on the screen
	
	// SPECIAL METHODS **************************************************************
	//Awake				local				Turn caption panel off (call SetOff method)
	//Update			local				once a text has been shown for howLong, fade the panel out

	// FUNCTIONS ********************************************************************
	// ShowText			input: line1            Displays the text to me
	// ShowText			input: line1, line2     Displays the text to me
	
	// TRANSFORMS *******************************************************************
	// centerPanel	public				Background panel where we (dis)appear text
	// centerText		public				In the center of the screen animated text
	// centerTextLine1	public				In the center of the screen animated text - Line 1
	// centerTextLine2	public				In the center of the screen animated text - Line 2
	
	// VARIABLES ********************************************************************
	// howLong    		public				How long to (not) wait
	// counter  		local				Time tracker
	// wasShown			local				Our indicator (has to do with text)
	
	
	public PanelFader centerPanel;
	
	public TextMesh centerText;
	public TextMesh centerTextLine1;
	public TextMesh centerTextLine2;
	
	public float howLong=1;
	private float counter=0; //synonim for timer
	
	private bool wasShown=false;
	
	
	/// <summary>
	/// The panel starts hidden until a ShowText call.
	/// </summary>
	public virtual void Awake () {
		
		centerPanel.SetOff();
	}
	
	public virtual void Update () {
		
		// The fade-out fires once per display, howLong seconds after it started.
		if(wasShown)
		{
			counter+=Time.deltaTime;
			
			if(counter>=howLong)
			{
				wasShown=false;
				counter=0;
				
				centerPanel.FadeOut();
				
			}
		}
	}
	
	/// <summary>
	/// Clears the single centered line, so only the two-line layout is visible.
	/// </summary>
	public virtual void ShowText (string line1, string line2) {
		
		centerTextLine1.text=line1;
		centerTextLine2.text=line2;
		centerText.text=string.Empty;
		
		centerPanel.FadeIn();
		// The counter is not reset here. A call made while a caption is already up keeps the
		// earlier start time.
		wasShown=true;
		
	}
	
	/// <summary>
	/// Clears both lines, so only the single centered line is visible.
	/// </summary>
	public virtual void ShowText (string line) {
		
		centerText.text=line;
		centerTextLine1.text=string.Empty;
		centerTextLine2.text=string.Empty;
		
		centerPanel.FadeIn();
		wasShown=true;
		
	}
	
}
