/*
 * Builds and clears leaderboard rows from a prefab and scrolls the list by keyboard or gamepad.
 * addRankItem stacks rows under any given parent and records them in allRankItems. deleteAllRanks
 * destroys those rows plus any found under the scroll content. Update scrolls only while
 * scrollBarIsActive is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderBoard : MonoBehaviour
{
    public tk2dUIScrollableArea scrollbar;
    public GameObject rankItemPrefab;
    public float rankItemSpacing = 70f;
    public float scrollSpeed = 1f;
    [HideInInspector]
    public bool scrollBarIsActive = false;

    private List<LeaderBoard_rankItem> allRankItems = new List<LeaderBoard_rankItem>();

    // creates one line of the board (rank, user name, score) under the given parent, below the lines already there
    public void addRankItem(string userName, int score, int rank, Transform parent, bool isTop3)
    {
        // Counts only rows this board created under the same parent. The third row added to a
        // parent gets index 2 and sits at y = -140 with the default spacing.
        int itemsInParent = 0;
        foreach (LeaderBoard_rankItem item in allRankItems)
        {
            if (item.transform.parent == parent)
            {
                itemsInParent++;
            }
        }

        GameObject newRankObj = (GameObject)Instantiate(rankItemPrefab);
        newRankObj.transform.parent = parent;
        newRankObj.transform.localPosition = new Vector3(0, -rankItemSpacing * itemsInParent, 0);
        newRankObj.transform.localScale = Vector3.one;
        newRankObj.SetActive(true);

        LeaderBoard_rankItem rankItem = newRankObj.GetComponent<LeaderBoard_rankItem>();
        rankItem.rankText.text = rank.ToString() + ".";
        rankItem.userNameText.text = userName;
        // A negative score leaves the score field blank, so a row can show a name without a score.
        if (score < 0)
        {
            rankItem.scoreText.text = string.Empty;
        }
        else
        {
            rankItem.scoreText.text = score.ToString();
        }

        allRankItems.Add(rankItem);
    }

    // removes every line of this board, the top 3 included
    public void deleteAllRanks()
    {
        // Works on a copy and adds rows found under the content container, inactive ones included,
        // so rows not created here are destroyed too.
        List<LeaderBoard_rankItem> ranksToDelete = new List<LeaderBoard_rankItem>(allRankItems);
        foreach (LeaderBoard_rankItem item in scrollbar.contentContainer.GetComponentsInChildren<LeaderBoard_rankItem>(true))
        {
            if (!ranksToDelete.Contains(item))
            {
                ranksToDelete.Add(item);
            }
        }

        foreach (LeaderBoard_rankItem item in ranksToDelete)
        {
            // Skips rows already destroyed elsewhere, which Unity's overloaded null check reports
            // as null.
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        allRankItems.Clear();
    }

    // scrolls the list with the arrow keys, the dpad or the left stick while the board is active
    public virtual void Update()
    {
        if (scrollBarIsActive)
        {
            InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;
            float scrollDir = 0;

            if (Input.GetKey(KeyCode.UpArrow) || inputDevice.DPad.Up.IsPressed || inputDevice.LeftStick.Up.Value > 0.5f)
            {
                scrollDir = -1;
            }
            // Checked after up, so pressing both directions scrolls down.
            if (Input.GetKey(KeyCode.DownArrow) || inputDevice.DPad.Down.IsPressed || inputDevice.LeftStick.Down.Value > 0.5f)
            {
                scrollDir = 1;
            }

            if (scrollDir != 0)
            {
                // Unscaled time keeps scrolling working under any time scale. At speed 1 the bar
                // crosses its full 0 to 1 range in one second.
                scrollbar.scrollBar.Value = Mathf.Clamp(scrollbar.scrollBar.Value + scrollDir * scrollSpeed * Time.unscaledDeltaTime, 0, 1);
            }
        }
    }
}
