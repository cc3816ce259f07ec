/*
 * A single offer window: the static Show fills the texts of the instance that last woke, keeps
 * both callbacks and shows it. Each button hides it and then runs its callback. Show needs Awake
 * to have run, since _inst is set there.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest offer window. It hides itself on Awake and appears through Show.
/// </summary>
public class GTADialogWindow : MonoBehaviour
{
    private static GTADialogWindow _inst;

    public Text titleText;
    public Text descriptionText;
    public Text goldText;
    public Text xpText;

    public Button acceptButton;
    public Button declineButton;

    private Action _onAccept;
    private Action _onDecline;

    void Awake()
    {
        _inst = this;
        acceptButton.onClick.AddListener(AcceptButton_OnClick);
        declineButton.onClick.AddListener(DeclineButton_OnClick);
        gameObject.SetActive(false);
    }

    public static void Show(string title, string description, int gold, int xp, Action onAccept, Action onDecline)
    {
        _inst.titleText.text = title;
        _inst.descriptionText.text = description;
        _inst.goldText.text = gold.ToString();
        _inst.xpText.text = xp.ToString();
        _inst._onAccept = onAccept;
        _inst._onDecline = onDecline;
        _inst.gameObject.SetActive(true);
    }

    private void AcceptButton_OnClick()
    {
        gameObject.SetActive(false);
        // Hiding first means a callback that calls Show again leaves the window shown.
        _onAccept();
    }

    private void DeclineButton_OnClick()
    {
        gameObject.SetActive(false);
        if (_onDecline != null) _onDecline();
    }
}
