/*
 * Drives the quest HUD from static quest-system events: Start localizes the messages, subscribes
 * the handlers and hides every quest button and text, and OnDestroy unsubscribes them. The
 * availability events show the main or sub-quest button and record which mode is active. The quest
 * button opens a dialog whose accept path starts the quest and a begin-text coroutine, and the
 * start event swaps in the matching info button. Update polls the quest system each frame and
 * rewrites the enemy count, quest timer and wait timer only when the shown value changes.
 * Completion posts a notification, hides the quest widgets, may show an interstitial, and on
 * success shows the ending text.
 */
using System;
using System.Collections;


using UnityEngine;
using UnityEngine.UI;

public class QuestUI : MonoBehaviour
{
    #region Public Fields

    public Button questButton;
    public Button infoButton;
    public Button waitButton;

    public Text waitTimerText;

    public Text enemyText;
    public Text timeText;
    public Text doneText;

    #endregion

    #region Private Fields

    /// <summary>
    /// Set by whichever availability event fired last; OnQuestStarted reads it to choose between
    /// infoButton and _subInfoButton.
    /// </summary>
    private bool _subQuestMode;

    /// <summary>
    /// Caches of the last values drawn, compared in Update so a text is rebuilt only on change;
    /// they all start at 0.
    /// </summary>
    private int _lastCurrentEnemes;
    private int _lastMinuts;
    private int _lastSeconds;
    private int _lastMinuts2;
    private int _lastSeconds2;

    #endregion


    #region Localize

    /// <summary>
    /// Each message string doubles as its localization key and is replaced by LocalizeStrings with
    /// the translated text.
    /// </summary>
    private string completeMsg = "Quest completed";

    private string failedMsg = "Quest failed";

    private string enemiesLeft = "Enemies left";

    private string timeLeft = "Time left";

    private void LocalizeStrings()
    {
        completeMsg = XLocalization.Get(completeMsg);
        failedMsg = XLocalization.Get(failedMsg);
        enemiesLeft = XLocalization.Get(enemiesLeft);
        timeLeft = XLocalization.Get(timeLeft);
    }

    #endregion

    #region Unity Event Functions
    
    private void Start()
    {
        // Runs before any handler is subscribed, since OnQuestCompleted and Update read these
        // messages.
        LocalizeStrings();

        GTAQuestSystem.OnQuestAvaibaile += OnQuestAvailable;
        GTAQuestSystem.OnSubQuestAvaibaile += OnSubQuestAvailable;
        GTAQuestSystem.OnSubQuestHide += OnSubQuestHide;
        GTAQuestSystem.OnQuestStarted += OnQuestStarted;
        GTAQuestSystem.OnQuestCompleted += OnQuestCompleted;


        // All quest widgets start hidden, so the activeSelf checks in Update keep the timer and
        // count idle until an event shows them.
        questButton.gameObject.SetActive(false);
        infoButton.gameObject.SetActive(false);
        _subQuestButton.gameObject.SetActive(false);
        _subInfoButton.gameObject.SetActive(false);

        enemyText.gameObject.SetActive(false);
        timeText.gameObject.SetActive(false);
        doneText.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Static events keep references to this component's handlers, so they are removed here to
        // stop them running after destruction.
        GTAQuestSystem.OnQuestAvaibaile -= OnQuestAvailable;
        GTAQuestSystem.OnSubQuestAvaibaile -= OnSubQuestAvailable;
        GTAQuestSystem.OnSubQuestHide -= OnSubQuestHide;
        GTAQuestSystem.OnQuestStarted -= OnQuestStarted;
        GTAQuestSystem.OnQuestCompleted -= OnQuestCompleted;
    }

    private void OnQuestAvailable()
    {
        _subQuestMode = false;

        questButton.gameObject.SetActive(true);

        // Without an icon the button keeps the sprite it already had.
        if (GTAQuestSystem.curQuestIcon != null)
        {
            questButton.GetComponent<Image>().sprite = GTAQuestSystem.curQuestIcon;
        }

        timeText.gameObject.SetActive(false);
        enemyText.gameObject.SetActive(false);
    }

    private void OnSubQuestAvailable()
    {
        _subQuestMode = true;

        _subQuestButton.gameObject.SetActive(true);

        if (GTAQuestSystem.curQuestIcon != null)
        {
            _subQuestButton.GetComponent<Image>().sprite = GTAQuestSystem.curQuestIcon;
        }

        timeText.gameObject.SetActive(false);
        enemyText.gameObject.SetActive(false);
    }

    private void OnSubQuestHide()
    {
        _subQuestButton.gameObject.SetActive(false);
        _subInfoButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// sTamplate1 gives "label : value" and also the wait timer's "minutes : seconds"; sTamplate3
    /// pads a number to two digits, so 5 becomes 05.
    /// </summary>
    private const string sTamplate1 = "{0} : {1}";

    private const string sTamplate2 = "{0} : {1} : {2}";

    private const string sTamplate3 = "00";

    [SerializeField]
    private Button _subQuestButton;

    [SerializeField]
    private Button _subInfoButton;

    private void Update()
    {
        if (enemyText.gameObject.activeSelf)
        {
            // Rebuilds the string only when the count changes, e.g. going from 4 to 3 writes
            // "Enemies left : 3".
            if (_lastCurrentEnemes != GTAQuestSystem.curQuestEnemies)
            {
                _lastCurrentEnemes = GTAQuestSystem.curQuestEnemies;
                enemyText.text = string.Format(sTamplate1, enemiesLeft, 
                    GTAQuestSystem.curQuestEnemies.ToString());
            }
        }

        if (timeText.gameObject.activeSelf)
        {
            // curQuestTime is in seconds: 125 gives 2 min 5 s and "Time left : 02 : 05"; Minutes
            // is only the minutes component, so whole hours are not shown.
            TimeSpan t = TimeSpan.FromSeconds(GTAQuestSystem.curQuestTime);

            bool needChange = false;
            // With the else-if, a frame where the minutes change does not store the seconds, so
            // the next frame sees the seconds differ and redraws once more.
            if (_lastMinuts != t.Minutes)
            {
                _lastMinuts = t.Minutes;
                needChange = true;
            }
            else if (_lastSeconds != t.Seconds)
            {
                _lastSeconds = t.Seconds;
                needChange = true;
            }

            if (needChange)
            {
                timeText.text = string.Format(sTamplate2, timeLeft,
                    t.Minutes.ToString(sTamplate3),
                    t.Seconds.ToString(sTamplate3));
            }
        }


        // Queried every frame, even while the wait timer text is hidden; a value of 0 or less
        // leaves the last shown text in place.
        double waitTime = GTAQuestSystem.inst.GetTimeOut();

        if (waitTimerText.gameObject.activeSelf && waitTime > 0)
        {
            TimeSpan t2 = TimeSpan.FromSeconds(waitTime);

            bool needChange = false;

            if (_lastMinuts2 != t2.Minutes)
            {
                _lastMinuts2 = t2.Minutes;
                needChange = true;
            }
            else if (_lastSeconds2 != t2.Seconds)
            {
                _lastSeconds2 = t2.Seconds;
                needChange = true;
            }

            if (needChange)
            {
                // The wait timer has no label: 90 seconds shows "01 : 30".
                waitTimerText.text = string.Format(sTamplate1,
                    t2.Minutes.ToString(sTamplate3),
                    t2.Seconds.ToString(sTamplate3));
            }
        }
    }

    private void OnQuestStarted()
    {
        questButton.gameObject.SetActive(false);
        _subQuestButton.gameObject.SetActive(false);

        if (!_subQuestMode) infoButton.gameObject.SetActive(true);
        else
        {
            _subInfoButton.gameObject.SetActive(true);
        }

        // The timer and enemy texts appear only for quests with a time limit or an enemy count.
        timeText.gameObject.SetActive(GTAQuestSystem.curQuestTime > 0);
        enemyText.gameObject.SetActive(GTAQuestSystem.curQuestEnemies > 0);
    }

    private void OnQuestCompleted(bool success)
    {
        string finalMsg = success ? completeMsg : failedMsg;

        UINotification.ShowNotification(GTAQuestSystem.curQuestIcon,
            finalMsg, 3.0f, false, null, UINotificationParameters.TopSmall);

        timeText.gameObject.SetActive(false);
        enemyText.gameObject.SetActive(false);

        infoButton.gameObject.SetActive(false);
        _subInfoButton.gameObject.SetActive(false);

        if (AdsManager.Instance)
        {
            if (GameMenu.Instance)
            {
                // Deactivating and reactivating leaves the menu active and, if it was already
                // active, runs its OnDisable and OnEnable again.
                GameMenu.Instance.gameObject.SetActive(false);
                GameMenu.Instance.gameObject.SetActive(true);
            }

            AdsManager.Instance.ShowInterstitial();
        }

        // Show text in quest

        if (success)
        {
            // Both coroutines write doneText, so the begin text is stopped first to keep it from
            // hiding the ending text early.
            if (showBeginText != null)
            {
                StopCoroutine(showBeginText);
            }

            showDoneText = StartCoroutine(ShowDoneText());
        }
    }
    
    #endregion

    #region UI Buttons Events

    public void QuestButton_OnClick()
    {
        MediatorUnityAnalytics.ClickButton("open_quest_panel");

        GTADialogWindow.Show(
            XLocalization.Get(GTAQuestSystem.curQuestName),
            XLocalization.Get(GTAQuestSystem.curQuestDescr),
            GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd,
            AcceptQuestButton_OnClick,
            DeclineQuestButton_OnClick);

        // The ending text is captured when the dialog opens and read later by ShowDoneText when
        // the quest succeeds.
        _endingText = GTAQuestSystem.curQuestEndingText;
    }

    public void InfoButton_OnClick()
    {
        GTADialogWindow.Show(
            XLocalization.Get(GTAQuestSystem.curQuestName),
            XLocalization.Get(GTAQuestSystem.curQuestDescr),
            GTAQuestSystem.curGoldAd, GTAQuestSystem.curXPAd,
            delegate { print("info_button"); },
            null);
    }

    #endregion


    #region User Events Quest

    private void AcceptQuestButton_OnClick()
    {
        MediatorUnityAnalytics.ClickButton("quest_accept");

        GTAQuestSystem.AcceptQuest();

        // Stops a running ending-text coroutine so it cannot hide doneText partway through the
        // begin text.
        if (showDoneText != null)
        {
            StopCoroutine(showDoneText);
        }

        showBeginText = StartCoroutine(ShowBeginText());
    }

    private void DeclineQuestButton_OnClick()
    {
        MediatorUnityAnalytics.ClickButton("quest_decline");

        GTAQuestSystem.DeclineQuest();
    }
    #endregion

    #region In Quest Functions

    private Coroutine showDoneText;

    private Coroutine showBeginText;

    private string _endingText = string.Empty;

    /// <summary>
    /// Characters per second used to size the display time: a 35-character text stays 5 seconds.
    /// </summary>
    private const float _readingSpeed = 7;

    private IEnumerator ShowDoneText()
    {
        doneText.gameObject.SetActive(true);

        doneText.text = XLocalization.Get(_endingText);

        // Length is measured after localization, so the wait follows the text actually shown.
        yield return new WaitForSeconds(doneText.text.Length/_readingSpeed);

        doneText.gameObject.SetActive(false);
    }

    private IEnumerator ShowBeginText()
    {
        doneText.gameObject.SetActive(true);

        doneText.text = XLocalization.Get(GTAQuestSystem.curQuestBeginText);

        yield return new WaitForSeconds(doneText.text.Length/_readingSpeed);

        doneText.gameObject.SetActive(false);

    }

    #endregion
}
