/*
 * Forwards in-game requests to a cs_ExternalManager on the same GameObject: achievements,
 * leaderboard scores, the app-rater prompt and showing or hiding two banners. Awake must run
 * before any forwarding call, since csScript is set only there. Releasing the "top_scores" button
 * opens the leaderboards for the craft selected in settingsManager.
 */
using System;

[Serializable]
public class ExternalManagerIngame : ButtonListener
{
    private cs_ExternalManager csScript;
    public SettingsManager settingsManager;

    public ExternalManagerIngame() { }

    public virtual void Awake() => csScript = (cs_ExternalManager)GetComponent(typeof(cs_ExternalManager));

    public override void OnButtonDown(string buttonID) { }

    public override void OnButtonUp(string buttonID)
    {
        if (buttonID == "top_scores") csScript.gameCenterGoToLeaderboards(settingsManager.craftID);
        return;
    }

    public virtual void submitAchievement(int nr) => csScript.addAchievement(nr);

    public virtual void submitScore(int ldb, int val) => csScript.submitToLeaderboards(ldb, val);

    public virtual void showAppRater() => csScript.appRaterTime();

    public virtual void showBan1() => csScript.showBanner1_();

    public virtual void showBan2() => csScript.showBanner2_();

    public virtual void hideBan1() => csScript.hideBanner1_();

    public virtual void hideBan2() => csScript.hideBanner2_();

    public void Main() { }
}
