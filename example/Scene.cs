/*
 * Builds every object of the scene in code, wires public fields directly and private serialized
 * fields by reflection, and only then activates the roots. Root creates each top-level object
 * inactive and records it in _roots. Child and Add hang objects under a parent, so they wake with
 * their root. The constructor therefore needs all wiring done before the final loop, because Awake
 * methods such as GTADialogWindow's read the fields set here. Tap presses a button the way a click
 * would.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Builds in code the scene that Unity would load, with the inspector's wiring. Each root is built
/// inactive and wakes once the scene is wired, as when Unity loads a scene.
/// </summary>
public class Scene
{
    /// <summary>
    /// Every root in creation order; the final loop activates them in this order, which is the
    /// order their Awake methods run.
    /// </summary>
    private readonly List<GameObject> _roots = new List<GameObject>();

    public readonly GameObject car, player, cloak, ai, aiTarget;
    public readonly CarSeatsSystem seats;
    public readonly CarInteractiveDoor driverDoor, passengerDoor;
    public readonly Button drinkButton, questButton, infoButton, subQuestButton, subInfoButton;
    public readonly Image crosshair;
    public readonly Text waitTimerText, enemyText, timeText, doneText;
    public readonly GTADialogWindow dialog;
    public readonly UINotification notification;
    public readonly Sprite convoyIcon = new Sprite("convoy_icon");
    public readonly TakeScreenshot screenshot;
    public readonly BoundTooltipItem tooltip;
    public readonly Accordion accordion;

    public Scene()
    {
        // Destroys objects left by an earlier Scene and sets time back to 0, so CarEnterBtn's
        // FindObjectsOfType sees only this car and Program's timings start from 0.
        Engine.Reset();

        // The car: the driver door on its left, the passenger door on its right, an enter point
        // beside each facing the car.
        car = Root("Car", Vector3.zero);
        // Engine moves non-kinematic Rigidbodies by their velocity each frame, which is how
        // Program drives the car.
        car.AddComponent<Rigidbody>();
        seats = car.AddComponent<CarSeatsSystem>();
        // The names must match the private fields exactly; GetField returns null for a wrong name
        // and SetValue then throws.
        Wire(seats, "_driverDoor", driverDoor = Child("DriverDoor", car, new Vector3(-1, 0.5f, 0.5f)).AddComponent<CarInteractiveDoor>());
        Wire(seats, "_driverPassangerDoor", passengerDoor = Child("PassengerDoor", car, new Vector3(1, 0.5f, 0.5f)).AddComponent<CarInteractiveDoor>());
        // Yaw 90 turns the point's forward from +z to +x, facing the car from x = -1.8; the -90
        // below faces it from x = 1.8.
        Wire(seats, "_driverEnterPoint", Child("DriverEnterPoint", car, new Vector3(-1.8f, 0, 0.5f), 90).transform);
        Wire(seats, "_driverPassangerEnterPoint", Child("PassengerEnterPoint", car, new Vector3(1.8f, 0, 0.5f), -90).transform);
        Wire(seats, "_driverSeatPlace", Child("DriverSeat", car, new Vector3(-0.4f, 0.5f, 0.2f)).transform);

        player = Root("Player", new Vector3(-4, 0, 0));
        // CarEnterBtn.OnClick finds the player by this tag.
        player.tag = "Player";
        player.AddComponent<ThirdPersonCharacter>();
        // Two drinks, which Program prints after one is used.
        player.AddComponent<CharParameters>().InventarEnergetics = 2;
        cloak = Child("Cloak", player, new Vector3(0, 1, 0));
        cloak.AddComponent<Cloth>();
        cloak.AddComponent<SkinnedMeshRenderer>();

        GameObject enter = Root("EnterButton", Vector3.zero);
        // The inner AddComponent runs first, so the listener is the OnClick of this object's
        // CarEnterBtn.
        enter.AddComponent<Button>().onClick.AddListener(enter.AddComponent<CarEnterBtn>().OnClick);
        enter.AddComponent<CallOnClickByEnterBtn>();
        crosshair = Root("Crosshair", Vector3.zero).AddComponent<Image>();
        crosshair.gameObject.AddComponent<TargetImage>();
        drinkButton = Root("DrinkButton", Vector3.zero).AddComponent<Button>();
        drinkButton.gameObject.AddComponent<UseEnergetic>();

        // The quests: a main quest with a time limit and enemies, then a sub quest.
        GTAQuestSystem quests = Root("QuestSystem", Vector3.zero).AddComponent<GTAQuestSystem>();
        // Replaces the 30 s default; Program's waits of about 6 s rely on it.
        Wire(quests, "_waitBetweenQuests", 5f);
        // Offered in turn, wrapping modulo 2. The race has no enemies, so only its 60 s limit ends
        // it, since enemiesDone needs enemies above 0.
        Wire(quests, "_quests", new List<GTAQuestSystem.Quest>
        {
            new GTAQuestSystem.Quest { name = "convoy_name", description = "convoy_descr", beginText = "convoy_begin",
                endingText = "convoy_ending", icon = convoyIcon, time = 90, enemies = 3, gold = 500, xp = 120 },
            new GTAQuestSystem.Quest { name = "race_name", description = "race_descr", beginText = "race_begin",
                endingText = "race_ending", icon = new Sprite("race_icon"), time = 60, gold = 200, xp = 50, isSubQuest = true },
        });

        GameObject hud = Root("QuestUI", Vector3.zero);
        QuestUI questUI = hud.AddComponent<QuestUI>();
        // The main and sub quest buttons share QuestButton_OnClick; the wait button gets no
        // listener because ImageButton skips a null action.
        questUI.questButton = questButton = ImageButton("QuestButton", hud, questUI.QuestButton_OnClick);
        questUI.infoButton = infoButton = ImageButton("InfoButton", hud, questUI.InfoButton_OnClick);
        questUI.waitButton = ImageButton("WaitButton", hud, null);
        Wire(questUI, "_subQuestButton", subQuestButton = ImageButton("SubQuestButton", hud, questUI.QuestButton_OnClick));
        Wire(questUI, "_subInfoButton", subInfoButton = ImageButton("SubInfoButton", hud, questUI.InfoButton_OnClick));
        questUI.waitTimerText = waitTimerText = Add<Text>("WaitTimerText", hud);
        questUI.enemyText = enemyText = Add<Text>("EnemyText", hud);
        questUI.timeText = timeText = Add<Text>("TimeText", hud);
        questUI.doneText = doneText = Add<Text>("DoneText", hud);

        // GTADialogWindow.Awake subscribes to both buttons and hides the window, so they must be
        // assigned before activation.
        GameObject window = Root("DialogWindow", Vector3.zero);
        dialog = window.AddComponent<GTADialogWindow>();
        dialog.titleText = Add<Text>("Title", window);
        dialog.descriptionText = Add<Text>("Description", window);
        dialog.goldText = Add<Text>("Gold", window);
        dialog.xpText = Add<Text>("XP", window);
        dialog.acceptButton = Add<Button>("Accept", window);
        dialog.declineButton = Add<Button>("Decline", window);

        GameObject note = Root("Notification", Vector3.zero);
        notification = note.AddComponent<UINotification>();
        notification.iconImage = Add<Image>("Icon", note);
        notification.messageText = Add<Text>("Message", note);

        Root("GameMenu", Vector3.zero).AddComponent<GameMenu>();
        Root("AdsManager", Vector3.zero).AddComponent<AdsManager>();

        ai = Root("AICharacter", new Vector3(20, 0, 0));
        aiTarget = Root("AITarget", new Vector3(20, 0, 4));
        ai.AddComponent<AICharacterControl>().target = aiTarget.transform;
        // Stops within 0.5 of the 4 unit gap to the target.
        ai.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;

        screenshot = Root("ScreenshotCamera", Vector3.zero).AddComponent<TakeScreenshot>();

        GameObject tip = Root("Tooltip", Vector3.zero);
        Add<Text>("TooltipText", tip);
        tooltip = tip.AddComponent<BoundTooltipItem>();
        tooltip.ToolTipOffset = new Vector3(0, 1, 0);

        accordion = Root("Accordion", Vector3.zero).AddComponent<Accordion>();

        // Activating only now lets each Awake see the finished wiring.
        foreach (var root in _roots)
            root.SetActive(true);
    }

    /// <summary>
    /// A tap reaches a button only while it shows.
    /// </summary>
    public static void Tap(Button button)
    {
        // A hidden window or button is inactive, so a tap on it does nothing.
        if (button.isActiveAndEnabled)
            button.onClick.Invoke();
    }

    private GameObject Root(string name, Vector3 position)
    {
        var g = new GameObject(name);
        // Inactive before any component is added, so no Awake runs during building.
        g.SetActive(false);
        g.transform.position = position;
        _roots.Add(g);
        return g;
    }

    private static GameObject Child(string name, GameObject parent, Vector3 localPosition, float yaw = 0)
    {
        var g = new GameObject(name);
        // The local position and yaw are relative to the parent, and the child stays inactive
        // while its root does.
        g.transform.SetParent(parent.transform);
        g.transform.localPosition = localPosition;
        g.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        return g;
    }

    private static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent, Vector3.zero).AddComponent<T>();
    }

    private static Button ImageButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        // The Image and the Button share one child object.
        Button button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Sets a serialized field, private too, as Unity does when it loads a scene.
    /// </summary>
    private static void Wire(object component, string field, object value)
    {
        // Instance and NonPublic find only non-public instance fields declared on the component's
        // own type; public fields are set directly.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
