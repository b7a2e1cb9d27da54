/*
 * Slides one of three panels into view for a few seconds and back out, using coroutines. Start
 * parks every panel offset by its own height, which MovePanel treats as the hidden position, with
 * zero as the shown one. A success shows the panel that matches gp.lock mode, and an error shows
 * the error panel. Calls are not queued: each starts its own timeline, even on a panel that is
 * already moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
    public RectTransform NotificationSuccessNoGPPanel;
    public RectTransform NotificationSuccessGPPanel;
    public RectTransform NotificationErrorPanel;

    public static NotificationManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    private void Start()
    {
        NotificationSuccessNoGPPanel.anchoredPosition = new Vector2(0f, NotificationSuccessNoGPPanel.sizeDelta.y);
        NotificationSuccessGPPanel.anchoredPosition = new Vector2(0f, NotificationSuccessGPPanel.sizeDelta.y);
        NotificationErrorPanel.anchoredPosition = new Vector2(0f, NotificationErrorPanel.sizeDelta.y);
    }

    public void DisplaySuccessNotification()
    {
        if (System.IO.File.Exists((Application.dataPath + "/../gp.lock")))
        {
            StartCoroutine(ShowNotificationForSeconds(NotificationSuccessGPPanel, 3f));
        }
        else
        {
            StartCoroutine(ShowNotificationForSeconds(NotificationSuccessNoGPPanel, 3f));
        }
    }

    public void DisplayErrorNotification()
    {
        StartCoroutine(ShowNotificationForSeconds(NotificationErrorPanel, 3f));
    }

    private IEnumerator ShowNotificationForSeconds(RectTransform notificationPanel, float sec)
    {
        // Half a second passes before the panel starts to open; the close starts sec seconds after
        // the open begins.
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(MovePanel(notificationPanel, true));

        yield return new WaitForSeconds(sec);
        StartCoroutine(MovePanel(notificationPanel, false));
    }

    private IEnumerator MovePanel(RectTransform notificationPanel, bool opening)
    {
        float time = 0f;
        Vector2 from = opening ? new Vector2(0f, notificationPanel.sizeDelta.y) : Vector2.zero;
        Vector2 to = opening ? Vector2.zero : new Vector2(0f, notificationPanel.sizeDelta.y);
        while (time < 1.5f)
        {
            // Time runs five times faster than real time. The interpolation value reaches 1 after
            // about 0.2 s, where Lerp holds at the target, and the loop ends at 1.5, about 0.3 s.
            time += Time.deltaTime * 5f;
            notificationPanel.anchoredPosition = Vector2.Lerp(from, to, time);
            yield return new WaitForEndOfFrame();
        }
    }
}
