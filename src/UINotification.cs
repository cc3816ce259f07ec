using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public enum UINotificationParameters
{
    TopSmall
}

/// <summary>
/// A message with an icon that hides itself after a while. It hides itself on Awake and appears
/// through ShowNotification.
/// </summary>
public class UINotification : MonoBehaviour
{
    private static UINotification _inst;

    public Image iconImage;
    public Text messageText;

    private Coroutine _hide;

    void Awake()
    {
        _inst = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// withSound, onClick and parameters are not used.
    /// </summary>
    public static void ShowNotification(Sprite icon, string text, float duration, bool withSound, Action onClick, UINotificationParameters parameters)
    {
        _inst.iconImage.sprite = icon;
        _inst.messageText.text = text;
        _inst.gameObject.SetActive(true);
        if (_inst._hide != null)
        {
            _inst.StopCoroutine(_inst._hide);
        }
        _inst._hide = _inst.StartCoroutine(_inst.HideAfter(duration));
    }

    private IEnumerator HideAfter(float duration)
    {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
    }
}
