/*
 * Represents one leaderboard row whose two buttons toggle its user's friend status through
 * GameManager and swap which button is visible. Handlers are attached in OnEnable and detached in
 * OnDisable, so a disabled row does not react and re-enabling it does not add the handlers twice.
 */
using UnityEngine;

public class LeaderBoard_rankItem : MonoBehaviour
{
    public tk2dTextMesh rankText;
    public tk2dTextMesh scoreText;
    public TextMesh userNameText;
    public tk2dUIItem activeButton;
    public tk2dUIItem addButton;

    void OnEnable()
    {
        addButton.OnRelease += addFriend;
        activeButton.OnRelease += removeFriend;
    }

    void OnDisable()
    {
        addButton.OnRelease -= addFriend;
        activeButton.OnRelease -= removeFriend;
    }

    // the user of this line becomes a friend
    void addFriend()
    {
        GameManager.Instance.addFriend(userNameText.text);
        addButton.gameObject.SetActive(false);
        activeButton.gameObject.SetActive(true);
    }

    // the user of this line is no friend anymore
    void removeFriend()
    {
        GameManager.Instance.removeFriend(userNameText.text);
        activeButton.gameObject.SetActive(false);
        addButton.gameObject.SetActive(true);
    }
}
