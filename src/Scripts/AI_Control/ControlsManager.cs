using UnityEngine;

/// <summary>
/// Controls the reading-in of input from the various types of control scheme.
/// Organises scoreSubmission.
/// </summary>
[RequireComponent(typeof(ComputerMovement))]
[RequireComponent(typeof(AccelerometerMovement))]
[RequireComponent(typeof(TouchMovement))]
[System.Serializable]
public class ControlsManager : MonoBehaviour 
{
    public ControlsMethods controlsMethod;
    public SettingsManager settingsManager;
    public ExternalManagerIngame externalManagerIngame;
    public CraftController theCraft;
    public CameraController theCamera;
    public GameStateManager gameStateManager;
    public SpecialStatesManager specialStatesManager;
	public UIPanelAnimator objectivesPanel;
	public UIPanelAnimator summaryPanel;
	public UIPanelAnimator continuePrompt;
	
	private ComputerMovement computerMovement;
	private AccelerometerMovement accelerometerMovement;
	private TouchMovement touchMovement;
    private SlideMovement slideMovement;
	private float input;
	
	
	/// <summary>
	/// Initialisation. Subclasses gotten, and settings manager class initialised and values set.
	/// </summary>
	public virtual void Awake()
	{
        computerMovement = (ComputerMovement)GetComponent( typeof( ComputerMovement ) );
        accelerometerMovement = (AccelerometerMovement)GetComponent( typeof( AccelerometerMovement ) );
        touchMovement = (TouchMovement)GetComponent( typeof( TouchMovement ) );
        // SlideMovement is not among the required components, so the slide method relies on one
        // being added separately.
        slideMovement = (SlideMovement)GetComponent(typeof(SlideMovement));

		// Load settings - this determines control method.
		settingsManager.Awake();
		
		// A computer method set in the inspector overrides the saved scheme. For any other value
		// the saved scheme decides, and if it matches none of the three, the inspector value
		// stays.
		if ( controlsMethod != ControlsMethods.computer )
		{
			if ( settingsManager.iControlsScheme == ControlSchemes.tilt )
				controlsMethod = ControlsMethods.tilt;
			else if ( settingsManager.iControlsScheme == ControlSchemes.touch )
				controlsMethod = ControlsMethods.touch;
			else if(settingsManager.iControlsScheme == ControlSchemes.slide)
				controlsMethod = ControlsMethods.slide;
		}
	}
	
	
	/// <summary>
	/// Applying input to the craft on a per physics frame rate.
	/// </summary>
	public virtual void FixedUpdate()
	{
		// This is captured before the switch overwrites input, so the sign check compares against
		// the previous physics step.
		float lastInput = input;
		
		switch ( controlsMethod ) 
		{
		case ( ControlsMethods.computer ) : 
			input = computerMovement.GetStandardInput();
			computerMovement.ApplyBoostControls();
			break;
			
		case ( ControlsMethods.tilt ) :
			input = accelerometerMovement.GetAccelerometerInput();
			break;
			
		case ( ControlsMethods.touch ) :
            input = touchMovement.GetTouchInput();
			break;
		
        case ( ControlsMethods.slide ) :
            input = slideMovement.GetSlideInput();
        break;

		// Any unlisted method falls back to the computer controls, including boost.
		default :
			input = computerMovement.GetStandardInput();
			computerMovement.ApplyBoostControls();
			break;
		}
		
		
		theCraft.horizInput = input;
			
		// If the direction flips, let us know as this is useful for various tweens.
		if ( Mathf.Sign( lastInput) != Mathf.Sign(input) )
			theCraft.dirChanged = true;
	}
	
	
	/// <summary>
	/// Update for things which don't update at a fixed physics rate.
	/// </summary>
	public virtual void Update()
	{
		ApplySkipControls();
	}
	
	
	/// <summary>
	/// Update each frame to see if button is pressed once game is over to skip immediately to the results.
	/// </summary>
	private void ApplySkipControls()
	{
        if (gameStateManager.GetGameState() == GameStates.endgame && Input.anyKeyDown)
        {
            // Only the first key press while the objectives panel is present swaps to the summary.
            // This keeps the score submission to one per panel swap, even if keys are held or
            // pressed again.
            if (objectivesPanel.IsPresent())
            {
                objectivesPanel.Appear(false);
                continuePrompt.Appear(false);
                summaryPanel.Appear(true);

                // Call to external system: submit score if this game set the high score.
                if (externalManagerIngame && gameStateManager.statsManager.overallStats.GetHiScore() == gameStateManager.GetPoints())
                    externalManagerIngame.submitScore(settingsManager.craftID, gameStateManager.statsManager.overallStats.GetHiScore());
            }
        }
    }
	
	
	/// <summary>
	/// Applying any special controls related to button posts (not related to movement of craft).
	/// </summary>
	/// <param name="buttonID">Button identifier as string.</param>
	public virtual void OnButtonDown( string buttonID )
	{	
		// Dash and slomo are ignored during the start and end states, and so are unknown button
		// IDs.
		if ( gameStateManager.GetGameState() != GameStates.endgame &&
		    gameStateManager.GetGameState() != GameStates.startgame  )
		{
			switch( buttonID )
			{
			case ( "dash" ) :
				specialStatesManager.DashSwitchTry( true );
				break;
				
			case ( "slomo" ) :
				specialStatesManager.SlomoSwitchTry( true );
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Stops button-pushing for special controls on the rectangles, but not for input controls on the move of the 
	/// craft.
	/// </summary>
	/// <param name="buttonID">Button identifier as string.</param>
	public virtual void OnButtonUp( string buttonID )
	{
		// Release and loss of focus are handled the same way, so sliding off a button still ends
		// dash or slomo.
		StoppedPushingButton( buttonID );
	}
	
	
	/// <summary>
	/// Stops button-pushing for special controls on the rectangles, but not for input controls on the move of the 
	/// craft.
	/// </summary>
	/// <param name="buttonID">Button identifier as string.</param>
	public virtual void OnButtonLoseFocus( string buttonID )
	{
		StoppedPushingButton( buttonID );
	}
	
	
	/// <summary>
	/// Called from OnButtonUp() and OnButtonLoseFocus() - resets the special controls for buttons not used for
	/// movement, or speeds up the start-of-game camera when skipping.
	/// </summary>
	/// <param name="buttonID">Button identifier as string.</param>
	public virtual void StoppedPushingButton( string buttonID )
	{
		if ( gameStateManager.GetGameState() != GameStates.endgame &&
		    gameStateManager.GetGameState() != GameStates.startgame  ) 
		{
			switch( buttonID )
			{
			case ( "dash" ) :
				specialStatesManager.DashSwitchTry( false );
				break;
				
			case ( "slomo" ) :
				specialStatesManager.SlomoSwitchTry( false );
				break;	
			}
		}
		else if ( gameStateManager.GetGameState() == GameStates.startgame )
		{
			// The skip only takes effect on release, and only in the start state.
			if ( buttonID == "startgame_skip" )
				theCamera.camAnims.CraneHeadAnimSpeed( "cam_crane_startgame", 5.0f );
		}
	}
}
