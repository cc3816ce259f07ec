/*
 * Runs the quest flow through the UI buttons: an offer appears after about 5 of waiting, the
 * dialog shows title and gold, accepting starts the convoy quest with its enemy count and timer,
 * and the quest succeeds when curQuestEnemies reaches 0 or fails when the timer runs out.
 * SubOffered chains these steps to reach the second quest's offer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests
{
    [Fact]
    public void OfferAcceptAndSuccessThroughTheButtons()
    {
        var scene = new Scene();
        Engine.Run(5.1f);
        Assert.Same(scene.convoyIcon, scene.questButton.GetComponent<Image>().sprite);
        Scene.Tap(scene.questButton);
        Assert.Equal("Stop the convoy", scene.dialog.titleText.text);
        Assert.Equal("500", scene.dialog.goldText.text);

        Scene.Tap(scene.dialog.acceptButton);
        Engine.Run(0.1f);
        Assert.False(scene.questButton.gameObject.activeSelf);
        Assert.Equal("The convoy is on the move. Stop it!", scene.doneText.text);
        Assert.Equal("Enemies left : 3", scene.enemyText.text);
        Assert.Equal("Time left : 01 : 29", scene.timeText.text);

        // Zeroing the static enemy count finishes the quest without combat; the next step reports
        // the success.
        GTAQuestSystem.curQuestEnemies = 0;
        Engine.Run(0.1f);
        Assert.Equal("Quest completed", scene.notification.messageText.text);
        Assert.False(scene.infoButton.gameObject.activeSelf);
        Assert.Equal("The convoy is stopped. Well done!", scene.doneText.text);
    }

    [Fact]
    public void TimeRunningOutWithEnemiesLeftFails()
    {
        var scene = new Scene();
        Engine.Run(5.1f);
        Scene.Tap(scene.questButton);
        Scene.Tap(scene.dialog.acceptButton);
        // The timer reads 01 : 29 just after accepting, so 89 keeps the quest running and 1.1 more
        // runs it out.
        Engine.Run(89);
        Assert.True(scene.timeText.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("Quest failed", scene.notification.messageText.text);
        Assert.False(scene.timeText.gameObject.activeSelf);
    }

    /// <summary>Accepts and finishes the main quest, then opens the sub quest's offer.</summary>
    private static Scene SubOffered()
    {
        var scene = new Scene();
        Engine.Run(5.1f);
        Scene.Tap(scene.questButton);
        Scene.Tap(scene.dialog.acceptButton);
        // The 5.1 after the success is the wait before the next offer, here the sub quest.
        GTAQuestSystem.curQuestEnemies = 0;
        Engine.Run(5.1f);
        Scene.Tap(scene.subQuestButton);
        Assert.Equal("Street race", scene.dialog.titleText.text);
        return scene;
    }

    [Fact]
    public void DecliningKeepsAMainOfferAndWithdrawsASubOffer()
    {
        var scene = new Scene();
        Engine.Run(5.1f);
        Scene.Tap(scene.questButton);
        Scene.Tap(scene.dialog.declineButton);
        // Ten more seconds after declining a main offer still leave its button up: the offer is
        // kept.
        Engine.Run(10);
        Assert.True(scene.questButton.gameObject.activeSelf);

        scene = SubOffered();
        Scene.Tap(scene.dialog.declineButton);
        Assert.False(scene.subQuestButton.gameObject.activeSelf);
        // A declined sub offer starts the wait again, so GetTimeOut reads above 4.9 right after
        // the decline.
        Assert.True(GTAQuestSystem.inst.GetTimeOut() > 4.9);
    }

    [Fact]
    public void AnAcceptedSubQuestShowsItsOwnInfoButton()
    {
        var scene = SubOffered();
        Scene.Tap(scene.dialog.acceptButton);
        Assert.True(scene.subInfoButton.gameObject.activeSelf);
        Assert.False(scene.infoButton.gameObject.activeSelf);
    }

    [Fact]
    public void TheWaitTextCountsDownToTheNextOffer()
    {
        var scene = new Scene();
        Engine.Run(0.1f);
        // 5 - 0.1 = 4.9 shows as 04, and after 3 more, 1.9 shows as 01: whole seconds left before
        // the offer, rounded down.
        Assert.Equal("00 : 04", scene.waitTimerText.text);
        Engine.Run(3);
        Assert.Equal("00 : 01", scene.waitTimerText.text);
    }

    [Fact]
    public void GetReturnsTheTablesTextAndAMissingKeyAsItIs()
    {
        Assert.Equal("Street race", XLocalization.Get("race_name"));
        // A key the table lacks comes back unchanged, so plain text can be passed as a key.
        Assert.Equal("Quest failed", XLocalization.Get("Quest failed"));
    }
}
