/*
 * Keeps a single dialog that callers reach through static calls. GetDialog instantiates the prefab
 * when no dialog exists and relies on the copy's Awake to fill _instance before reparenting it
 * under FWindow. A shown dialog stores four callbacks. Each button handler reads its callback,
 * closes the dialog, then calls the callback, so a callback may open a new dialog without the
 * close hiding it again. The warning strip can show over a dialog or on its own, and hides itself
 * after warningMessageDuration seconds through a timed Invoke.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The modal message box, built from the "Prefab/MessageDialog" view when the scene has none. Its
/// buttons call the callbacks its callers pass, with the button pressed. A warning shows in its own strip.
/// </summary>
public class Dialog : MonoBehaviour
{
    private static Dialog _instance;

    public bool inShowing;
    public float warningMessageDuration = 2f;
    public GameObject box;
    public Text contentText;
    public Button okButton;
    public Button cancelButton;
    public Button closeButton;
    public Button moreGamesButton;
    public Text okText;
    public Text cancelText;
    public GameObject warningPanel;
    public Text warningText;

    private Action<Button> okCallback;
    private Action<Button> cancelCallback;
    private Action<Button> closeCallback;
    private Action<Button> moreGamesCallback;

    void Awake()
    {
        _instance = this;
    }

    public static Dialog GetDialog()
    {
        if (_instance == null)
        {
            // Awake on the new copy sets _instance, which the reparenting below and the return
            // both rely on.
            Instantiate(Resources.Load("Prefab/MessageDialog"));
            GameObject window = GameObject.Find("FWindow");
            if (window != null)
            {
                // Passing false keeps the prefab's local layout under the new parent instead of
                // preserving its world position.
                _instance.transform.SetParent(window.transform, false);
            }
        }
        return _instance;
    }

    /// <summary>
    /// Returns null when no dialog exists yet, rather than creating one.
    /// </summary>
    public static Dialog GetDialogWithoutCreate()
    {
        return _instance;
    }

    public static void ShowDialog(string content, Action<Button> enableMenuButton = null)
    {
        // The menu callback serves as both the OK and the close action, and no cancel callback is
        // given, so the cancel button is hidden.
        GetDialog().CurrentDialogShowDialog(content, enableMenuButton, null, "OK", null, false, enableMenuButton, null);
    }

    public static void ShowWarningMessage(string message)
    {
        Dialog dialog = GetDialog();
        // Without a dialog showing, only the warning shows.
        dialog.box.SetActive(dialog.inShowing);
        dialog.gameObject.SetActive(true);
        dialog.warningText.text = message;
        dialog.warningPanel.SetActive(true);
        // Cancelling the pending hide restarts the timer, so a second warning gets its full
        // duration instead of vanishing when the first one's time runs out.
        dialog.CancelInvoke("HideWarningMessage");
        dialog.Invoke("HideWarningMessage", dialog.warningMessageDuration);
    }

    void HideWarningMessage()
    {
        warningPanel.SetActive(false);
        // The object stays active only while a dialog is showing, so a warning that was shown
        // alone takes the whole object down with it.
        gameObject.SetActive(inShowing);
    }

    public void CurrentDialogShowDialog(string content, Action<Button> ok, Action<Button> cancel, string okString, string cancelString, bool showMoreGames, Action<Button> close, Action<Button> moreGames)
    {
        okCallback = ok;
        cancelCallback = cancel;
        closeCallback = close;
        moreGamesCallback = moreGames;
        contentText.text = content;
        okText.text = okString ?? "OK";
        cancelText.text = cancelString ?? "Cancel";
        // Only the cancel and more-games buttons are toggled here; OK and close keep whatever
        // state the prefab gives them.
        cancelButton.gameObject.SetActive(cancel != null);
        moreGamesButton.gameObject.SetActive(showMoreGames);
        box.SetActive(true);
        gameObject.SetActive(true);
        inShowing = true;
    }

    /// <summary>
    /// Deactivating the whole object also hides the warning strip, whichever button is passed.
    /// </summary>
    public void CloseDialog(Button evt)
    {
        inShowing = false;
        gameObject.SetActive(false);
    }

    public void OnOk()
    {
        Action<Button> callback = okCallback;
        CloseDialog(okButton);
        if (callback != null) callback(okButton);
    }

    public void OnCancel()
    {
        Action<Button> callback = cancelCallback;
        CloseDialog(cancelButton);
        if (callback != null) callback(cancelButton);
    }

    public void OnClose()
    {
        Action<Button> callback = closeCallback;
        CloseDialog(closeButton);
        if (callback != null) callback(closeButton);
    }

    public void OnMoreGames()
    {
        // Unlike the other handlers, this one leaves the dialog open.
        if (moreGamesCallback != null) moreGamesCallback(moreGamesButton);
    }
}
