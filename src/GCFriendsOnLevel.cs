/*
 * Places a marker object in the scene for each distinct Game Center friend score, showing the
 * friend's name, the score and a random character model. It works only when the user is
 * authenticated. It first requests the friend list, then the friends' scores, and spawns markers
 * inside the second callback. ClearFriendList destroys the markers and forgets the scores, so
 * SetFriendOnLevel can be run again without duplicates.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GCFriendsOnLevel : MonoBehaviour
{
    GameObject m_friendPrefab;
    /// <summary>
    /// Spawned markers, kept so ClearFriendList can destroy them.
    /// </summary>
    List<GameObject> m_friendsList = new List<GameObject>();
    /// <summary>
    /// Scores already placed. A second friend with the same score gets no marker, because the
    /// marker position depends only on the score.
    /// </summary>
    List<int> m_friendsScores = new List<int>();

    void Awake()
    {
		m_friendPrefab = Resources.Load("prefabs/friendOnLevel") as GameObject;
        // Markers are requested once in Awake. If the user is not authenticated yet, nothing is
        // spawned until SetFriendOnLevel is called again.
        SetFriendOnLevel();
    }

    public void SetFriendOnLevel()
    {
        if (MyGameCenterManager.Instance.IsUserAuthenticated)
        {
            MyGameCenterManager.Instance.GetMyFriendList(delegate(bool success) {
                MyGameCenterManager.Instance.GetFriendDataList(delegate(UnityEngine.SocialPlatforms.IScore[] scores) {
                    int size = MyGameCenterManager.Instance.FriendListWithScore.Count;
                    for (int index = 0; index < size; index++)
                    {
                        MyGCFriendData friendData = MyGameCenterManager.Instance.FriendListWithScore[index];

                        // The player's own entry is skipped.
                        if (friendData.FriendProfile.id == MyGameCenterManager.Instance.UserID)
                            continue;

                        string userName = friendData.FriendProfile.userName;
                        int score = (int)friendData.FriendScore.value;

                        if (!m_friendsScores.Contains(score)) {
                            m_friendsScores.Add(score);

                            // The marker's Z is 44 plus the score, so a score of 120 puts it at Z
                            // 164. X and Y are fixed at -3 and 1.5.
                            float Zpos = 44.0f + score;

                            GameObject friend = Instantiate(m_friendPrefab, new Vector3(-3.0f, 1.5f, Zpos), Quaternion.identity) as GameObject;

                            SpriteText friendName = friend.transform.Find("friend_name").GetComponent<SpriteText>();
                            friendName.Text = userName;

                            SpriteText friendScore = friend.transform.Find("friend_score").GetComponent<SpriteText>();
                            friendScore.Text = score.ToString();

                            // Random.Range with int arguments excludes the upper bound, so the
                            // index stays inside the catalogue.
                            int randomIndex = UnityEngine.Random.Range(0, CharacterShopManager.Instance.CharacterList.Count);
                            string thisCharacterName = CharacterShopManager.Instance.GetCharacterName(randomIndex);
                            // The model is loaded from the Characters resource folder by name,
                            // parented to the marker, doubled in size and turned 150 degrees
                            // around Y.
                            GameObject character = (GameObject)Instantiate(Resources.Load("Characters/" + thisCharacterName));
                            character.transform.parent = friend.transform;
                            character.transform.localPosition = new Vector3(0.0f, -0.68f, 0.0f);
                            character.transform.localScale = new Vector3(2, 2, 2);
                            character.transform.rotation = Quaternion.Euler(0.0f, 150.0f, 0.0f);

                            m_friendsList.Add(friend);
                        }


                    }
                });                 
                
            });

        }
    }

    /// <summary>
    /// Clearing the scores matters as well as destroying the markers. Otherwise a later
    /// SetFriendOnLevel would skip every score it had seen before.
    /// </summary>
    public void ClearFriendList()
    {
        foreach (GameObject obj in m_friendsList)
        {
            Destroy(obj);
        }

        m_friendsList.Clear();
        m_friendsScores.Clear();
    }
}
