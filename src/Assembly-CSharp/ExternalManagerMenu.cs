/*
 * Bridges the menu to cs_ExternalManager on the same object: it hides all banners on Start, routes
 * button releases to game center, more games and the currency panel, and each frame moves any
 * kions credited by the external script into the saved overall stats.
 */
using System;

[Serializable]
public class ExternalManagerMenu : ButtonListener
{
    public StatsManager statsManager;
    public CreditsPrinter creditsPrinter;
    public KionExchangePanel kionPanel;
    private cs_ExternalManager csScript;

    public ExternalManagerMenu() { }

    public virtual void Awake() => csScript = (cs_ExternalManager)GetComponent(typeof(cs_ExternalManager));

    public virtual void Start() => csScript.hideAllBanners_();

    public virtual void Update()
    {
        // kions works as a pending amount: it is added, printed and saved, then zeroed so the same
        // credit is not applied again next frame.
        if (csScript.kions > 0)
        {
            statsManager.overallStats.AddMyCredits(csScript.kions);
            creditsPrinter.Print();
            statsManager.overallStats.SaveStats();
            csScript.kions = 0;
        }
    }

    public override void OnButtonDown(string buttonID) { }

    public override void OnButtonUp(string buttonID)
    {
        // When buttonData.buttons_active is false, a release only re-enables the buttons, so that
        // press has no other effect.
        if (buttonData.buttons_active)
        {
            if (buttonID == "gamecenter") csScript.gameCenterPressed();
            else if (buttonID == "get_creds")
            {
                if (buttonData.buttons_active) kionPanel.activate();
                else buttonData.buttons_active = true;
            }
            else if (buttonID == "more_games") csScript.moreGamesPressed();
        }
        else buttonData.buttons_active = true;

        return;
    }

    public virtual void showInter() => csScript.showInterstitial_();

    public void Main() { }
}
