/*
 * Sits on the object named "Canvas": changes scenes, remembering the one left in lastScene, and
 * fills and shows the popups under Canvas/PopUps. A dialog's Yes and No buttons close it and run
 * the callback given with this opening, replacing those of the one before.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public static string lastScene;

    public void LoadSceneWithComingTransition(string sceneName)
    {
        lastScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(sceneName);
    }

    public void ShowPopUpMenu(GameObject popUp)
    {
        popUp.SetActive(true);
    }

    public void ShowPopUpMessage(string title, string message)
    {
        ShowPopUpMenu(FillPopUp("PopUps/PopUpMessage", title, message).gameObject);
    }

    public void ShowPopUpDialog(string title, string message, UnityAction yes, UnityAction no)
    {
        ShowDialog("PopUps/PopUpDialog", title, message, yes, no);
    }

    public void ShowPopUpDialogNoCoins(string title, string message, UnityAction yes, UnityAction no)
    {
        ShowDialog("PopUps/PopUpDialogNoCoins", title, message, yes, no);
    }

    void ShowDialog(string path, string title, string message, UnityAction yes, UnityAction no)
    {
        Transform popUp = FillPopUp(path, title, message);
        Button yesButton = popUp.Find("AnimationHolder/Body/ButtonYes").GetComponent<Button>();
        Button noButton = popUp.Find("AnimationHolder/Body/ButtonNo").GetComponent<Button>();

        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(delegate { popUp.gameObject.SetActive(false); yes(); });
        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(delegate { popUp.gameObject.SetActive(false); no(); });

        ShowPopUpMenu(popUp.gameObject);
    }

    Transform FillPopUp(string path, string title, string message)
    {
        Transform popUp = transform.Find(path);
        popUp.Find("AnimationHolder/Body/Title").GetComponent<Text>().text = title;
        popUp.Find("AnimationHolder/Body/Message").GetComponent<Text>().text = message;
        return popUp;
    }
}
