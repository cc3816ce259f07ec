using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers the quests of its list in turn, one after each wait, and runs the accepted one against its
/// time limit and enemy count. The HUD reads the static state and listens to the static events.
/// </summary>
public class GTAQuestSystem : MonoBehaviour
{
    /// <summary>
    /// Texts are localization keys. A time of 0 means no limit; enemies 0 means none to kill.
    /// </summary>
    [Serializable]
    public class Quest
    {
        public string name;
        public string description;
        public string beginText;
        public string endingText;
        public Sprite icon;
        public float time;
        public int enemies;
        public int gold;
        public int xp;
        public bool isSubQuest;
    }

    public static GTAQuestSystem inst;

    public static string curQuestName;
    public static string curQuestDescr;
    public static string curQuestBeginText;
    public static string curQuestEndingText;
    public static Sprite curQuestIcon;
    public static int curGoldAd;
    public static int curXPAd;

    /// <summary>
    /// Seconds left of the running quest.
    /// </summary>
    public static float curQuestTime;

    /// <summary>
    /// Enemies left of the running quest; the game's enemies lower it.
    /// </summary>
    public static int curQuestEnemies;

    public static event Action OnQuestAvaibaile;
    public static event Action OnSubQuestAvaibaile;
    public static event Action OnSubQuestHide;
    public static event Action OnQuestStarted;
    public static event Action<bool> OnQuestCompleted;

    [SerializeField]
    private List<Quest> _quests = new List<Quest>();

    [SerializeField]
    private float _waitBetweenQuests = 30;

    private float _waitLeft;
    private int _nextQuest;
    private Quest _offeredQuest;
    private Quest _runningQuest;

    void Awake()
    {
        inst = this;
        _waitLeft = _waitBetweenQuests;
    }

    void Update()
    {
        if (_runningQuest != null)
        {
            if (_runningQuest.time > 0)
            {
                curQuestTime -= Time.deltaTime;
            }

            bool enemiesDone = _runningQuest.enemies > 0 && curQuestEnemies <= 0;
            bool timeOut = _runningQuest.time > 0 && curQuestTime <= 0;
            if (enemiesDone || timeOut)
            {
                _runningQuest = null;
                _waitLeft = _waitBetweenQuests;
                if (OnQuestCompleted != null) OnQuestCompleted(curQuestEnemies <= 0);
            }
        }
        else if (_offeredQuest == null)
        {
            _waitLeft -= Time.deltaTime;
            if (_waitLeft <= 0)
            {
                Offer(_quests[_nextQuest]);
                _nextQuest = (_nextQuest + 1) % _quests.Count;
            }
        }
    }

    /// <summary>
    /// Seconds until the next offer; 0 while a quest is offered or running.
    /// </summary>
    public double GetTimeOut()
    {
        if (_offeredQuest != null || _runningQuest != null)
            return 0;
        return _waitLeft;
    }

    private void Offer(Quest quest)
    {
        _offeredQuest = quest;

        curQuestName = quest.name;
        curQuestDescr = quest.description;
        curQuestBeginText = quest.beginText;
        curQuestEndingText = quest.endingText;
        curQuestIcon = quest.icon;
        curQuestTime = quest.time;
        curQuestEnemies = quest.enemies;
        curGoldAd = quest.gold;
        curXPAd = quest.xp;

        Action offered = quest.isSubQuest ? OnSubQuestAvaibaile : OnQuestAvaibaile;
        if (offered != null) offered();
    }

    public static void AcceptQuest()
    {
        inst._runningQuest = inst._offeredQuest;
        inst._offeredQuest = null;
        if (OnQuestStarted != null) OnQuestStarted();
    }

    /// <summary>
    /// A main quest stays offered; a sub quest's offer is withdrawn and the wait starts again.
    /// </summary>
    public static void DeclineQuest()
    {
        if (!inst._offeredQuest.isSubQuest)
            return;

        inst._offeredQuest = null;
        inst._waitLeft = inst._waitBetweenQuests;
        if (OnSubQuestHide != null) OnSubQuestHide();
    }
}
