/*
 * Plays a scripted session through the scene that Scene builds and prints the HUD and object state
 * after each step. Game time advances only through Engine.Run, in whole 0.02 s frames, and input
 * comes only through Scene.Tap, Engine.Press and direct field changes. Sections depend on their
 * order: the quest taps need the offer that the first waits bring, and leaving the car needs the
 * entry before it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Runs the stand-in's frames through every job of the scene and prints what each produced.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var s = new Scene();
        // Five frames: Run stops once time reaches 0.1 minus half a step, 0.09, so every script
        // has had its Start before anything is read.
        Engine.Run(0.1f);

        Console.WriteLine("== Quests");
        // The increment runs after each print, so texts are read at about 0.1, 2.1 and 4.1 s and
        // the loop ends near 6.1 s, past the 5 s wait wired into GTAQuestSystem, so the first
        // quest is offered by then.
        for (int i = 0; i < 3; i++, Engine.Run(2))
            Console.WriteLine("wait text: " + s.waitTimerText.text);
        Console.WriteLine("quest button shown: " + s.questButton.gameObject.activeSelf + ", icon " + s.questButton.GetComponent<Image>().sprite);
        Scene.Tap(s.questButton);
        Console.WriteLine("dialog: " + Dialog(s));
        Scene.Tap(s.dialog.acceptButton);
        Engine.Run(0.1f);
        Console.WriteLine("accepted: '" + s.doneText.text + "', " + s.timeText.text + ", " + s.enemyText.text + ", info button: " + s.infoButton.gameObject.activeSelf);
        Scene.Tap(s.infoButton);
        Console.WriteLine("info dialog: " + Dialog(s));
        Scene.Tap(s.dialog.acceptButton);
        // Plays the enemies' part: the convoy quest starts with 3, so this reaches 0 and the next
        // GTAQuestSystem.Update ends the quest with OnQuestCompleted(true).
        GTAQuestSystem.curQuestEnemies -= 3;
        Engine.Run(0.1f);
        Console.WriteLine("enemies killed: notification '" + s.notification.messageText.text + "', icon " + s.notification.iconImage.sprite
            + ", counters: " + s.timeText.gameObject.activeSelf + ", info button: " + s.infoButton.gameObject.activeSelf + ", ending text '" + s.doneText.text + "'");
        // Runs past the 5 s wait that completion restarts, so the second list entry, the race sub
        // quest, is offered.
        Engine.Run(6);
        Console.WriteLine("sub quest button: " + s.subQuestButton.gameObject.activeSelf);
        Scene.Tap(s.subQuestButton);
        Console.WriteLine("dialog: " + Dialog(s));
        // GTAQuestSystem.DeclineQuest withdraws only a sub quest's offer and restarts the wait; a
        // main quest would stay offered.
        Scene.Tap(s.dialog.declineButton);
        Engine.Run(0.1f);
        Console.WriteLine("declined: sub quest button " + s.subQuestButton.gameObject.activeSelf + ", wait text " + s.waitTimerText.text);

        Console.WriteLine("== Enter a car");
        Engine.Press("Submit");
        // The player starts 4 units from the car, within the 5 unit reach that CarEnterBtn
        // compares as squares, 16 against 25.
        Engine.Run(6);
        Console.WriteLine("seated: " + Car(s));
        // Each frame moves a non-kinematic Rigidbody by velocity times 0.02, so one second carries
        // the car 3 units along z.
        s.car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
        Engine.Run(1);
        Console.WriteLine("car at 3 units/s: " + Car(s));

        Console.WriteLine("== Leave the car");
        Engine.Press("Submit");
        Engine.Run(2);
        Console.WriteLine("out: " + Car(s) + ", player velocity " + s.player.GetComponent<Rigidbody>().velocity);

        Console.WriteLine("== Crosshair");
        Console.WriteLine("no weapon: shown " + s.crosshair.enabled);
        s.player.GetComponent<ThirdPersonCharacter>().currentWeapon = s.player.AddComponent<RangedWeapon>();
        Engine.Run(1);
        Console.WriteLine("ranged weapon: shown " + s.crosshair.enabled);

        Console.WriteLine("== Energy drink");
        CharParameters.inst.tpc.staminaParam = 35;
        Scene.Tap(s.drinkButton);
        Console.WriteLine("stamina 35, after a drink: " + CharParameters.inst.tpc.staminaParam + ", drinks left " + CharParameters.inst.InventarEnergetics);

        Console.WriteLine("== AI character");
        Engine.Run(4);
        Console.WriteLine("distance to target after 4 s: " + (s.aiTarget.transform.position - s.ai.transform.position).magnitude.ToString("F2"));
        s.ai.GetComponent<AICharacterControl>().SetTarget(null);
        Vector3 before = s.ai.transform.position;
        Engine.Run(1);
        Console.WriteLine("target cleared, moved in 1 s: " + (s.ai.transform.position - before).magnitude.ToString("F2"));

        Console.WriteLine("== Screenshot");
        // Each pass holds the key for one frame, then runs 0.1 s; FileInfo.Length throws if the
        // file was not written.
        for (int i = 0; i < 2; i++, Engine.Run(0.1f))
            Engine.Press(KeyCode.Backslash);
        foreach (var file in new[] { "Screenshot_0.png", "Screenshot_1.png" })
            Console.WriteLine(file + ": " + new FileInfo(file).Length + " bytes, supersize " + s.screenshot.supersize);

        Console.WriteLine("== Bound tooltip");
        UnityEngine.UI.Extensions.BoundTooltipItem.Instance.ShowTooltip("Door", new Vector3(2, 0, 3));
        Console.WriteLine("'" + s.tooltip.TooltipText.text + "' at " + s.tooltip.transform.position + ", shown " + s.tooltip.IsActive);
        s.tooltip.HideTooltip();
        Console.WriteLine("hidden: shown " + s.tooltip.IsActive);

        Console.WriteLine("== Accordion");
        Console.WriteLine("layout group " + s.accordion.GetComponent<VerticalLayoutGroup>() + ", size fitter " + s.accordion.GetComponent<ContentSizeFitter>()
            + ", toggle group " + s.accordion.GetComponent<ToggleGroup>() + ", transition " + s.accordion.transition + " over " + s.accordion.transitionDuration + " s");
    }

    private static string Dialog(Scene s)
    {
        return "'" + s.dialog.titleText.text + "', '" + s.dialog.descriptionText.text + "', gold " + s.dialog.goldText.text + ", XP " + s.dialog.xpText.text;
    }

    private static string Car(Scene s)
    {
        return "player " + s.player.transform.position + ", seat " + s.seats.DriverSeatPlace.position + ", driver door opened " + s.driverDoor.IsOpened
            + ", passenger door opened " + s.passengerDoor.IsOpened + ", cloth on " + s.cloak.GetComponent<Cloth>().enabled
            + ", in car " + (s.player.GetComponent<CharSitInCarController>() != null);
    }
}
