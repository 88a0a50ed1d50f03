/*
 * Runs a paged tutorial that fades panels in and out in response to button events. Start and each
 * TurnOn choose the first page to match the current control scheme, writing that panel into
 * pages[0]; Start then switches everything off at once. Buttons advance currentPage only once the
 * current panel reports IsFull. The last page's button closes the tutorial, and it also starts the
 * game unless the tutorial was opened from the how-to-play button.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TutorialManager : ButtonListener {
	public SettingsManager settingsManager;
	public MainMenuManager mainMenuManager;
	public PanelFader[] pages;
	public PanelFader commonLayout;
	public UIBlinker continueBlinker;
	public TextMesh pageNoDisp;
	public Transform page1_tilt;
	public Transform page1_touch;
	public Transform page1_slide;
	private bool tutorialFinished;
	private int currentPage;
	private bool triggeredByButton;

	
	public virtual void  Start (){
		ConfigurePageOne();
		Kill();
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  WatchPage ( int which  ){
		// Page 0 has no previous page to fade out; indices past the end of the array are ignored.
		if( which == 0 )	{
			pages[ which ].FadeIn();
			PrintPageNo( which + 1 );
		}else if( which < pages.Length ){
			pages[ which - 1 ].FadeOut();
			pages[ which ].FadeIn();
			PrintPageNo( which + 1 );
		}
	}
	
	public virtual void  TurnOn (){
		ConfigurePageOne();
		commonLayout.FadeIn();
		currentPage = 0;
		tutorialFinished = false;
		WatchPage( currentPage );
		continueBlinker.gameObject.active = true;
		Camera.main.animation.CrossFade( "camera_superdefault", 0.1f );
	}
	
	public virtual void  TurnOff (){
		commonLayout.FadeOut();
		for( var i = 0; i < pages.Length; i++ )pages[ i ].FadeOut();
		continueBlinker.gameObject.active = false;
		Camera.main.animation.CrossFade( "menucamera_standard", 0.1f );
	}
	
	public virtual void  Kill (){
		// Unlike TurnOff, this switches the layout and every page off with SetOff instead of
		// fading them.
		commonLayout.SetOff();
		for( var i = 0; i < pages.Length; i++ )pages[ i ].SetOff();
		continueBlinker.gameObject.active = false;
		Camera.main.animation.CrossFade( "menucamera_standard", 0.1f );
	}
	
	public virtual void  PrintPageNo ( int no  ){
		// Page numbers are shown one-based: index 1 prints "page 2 of 4" when there are four
		// pages.
		pageNoDisp.text = "page " + no + " of " + pages.Length;
	}
	
	public override void  OnButtonUp ( string buttonID  ){
		if( buttonID == "how_to_play" ){
			triggeredByButton = true;
			TurnOn();
		}else{
			// Next buttons are ignored until the current page's panel reports IsFull.
			if( pages[ currentPage ].IsFull() )	{
				if( buttonID == "tutorial1_next" )	{
					currentPage = 1;
					WatchPage( currentPage );
				}
				if( buttonID == "tutorial2_next" )	{
					currentPage = 2;
					WatchPage( currentPage );
				}
				if( buttonID == "tutorial3_next" )	{
					currentPage = 3;
					WatchPage( currentPage );
				}
				if( buttonID == "tutorial4_next" )	
					if( !tutorialFinished ){
						tutorialFinished = true;
						if( triggeredByButton ){
							TurnOff();
							triggeredByButton = false;
						}else{
							TurnOff();
							commonLayout.fadeOutSpeed = 0.5f;
							mainMenuManager.StartTheGame();
						}
					}
			}
		}
	}
	
	public virtual void  ConfigurePageOne (){
		page1_tilt.gameObject.SetActiveRecursively( false );
		page1_touch.gameObject.SetActiveRecursively( false );
		page1_slide.gameObject.SetActiveRecursively( false );
		
		// A scheme that matches none of these cases leaves pages[0] as it was, with all three
		// first-page variants hidden.
		switch( settingsManager.iControlsScheme )
		{
			case ControlSchemes.tilt:
				
				pages[ 0 ] = page1_tilt.GetComponent( typeof( PanelFader ) ) as PanelFader;
				page1_tilt.gameObject.SetActiveRecursively( true );
			
				break;
		
			case ControlSchemes.touch:
			
				pages[ 0 ] = page1_touch.GetComponent( typeof( PanelFader ) ) as PanelFader;		
				page1_touch.gameObject.SetActiveRecursively( true );
				
				break;
			
			case ControlSchemes.slide:
			
				pages[ 0 ] = page1_slide.GetComponent( typeof( PanelFader ) ) as PanelFader;
				page1_slide.gameObject.SetActiveRecursively( true );
				
				break;  
		}
	}
}
