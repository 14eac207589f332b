/*
 * Lazily created singleton that loads the character catalogue (name, nickname, gold price) from a
 * text resource and tracks which characters the player owns. Ownership persists in PlayerPrefs
 * under one key per character name. The in-memory owned list is rebuilt from those keys on the
 * first access to Instance and is then extended by BuyCharacter. Lookups by name scan the
 * catalogue list from the start.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterShopManager {

    #region Fields
    /// <summary>
    /// Prefix of the PlayerPrefs key. Any non-empty value stored under prefix plus name marks that
    /// character as owned.
    /// </summary>
    private const string KeyCharacterPurchased = "CharacterPurchased_";
	private static CharacterShopManager m_instance;
	
	private List<CharacterData> m_characterList;
	private List<string> m_ownedCharacterList;
    #endregion

    private CharacterShopManager()
    {
		ReadCharacterData();
	}
	
	public static CharacterShopManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CharacterShopManager();
            }
			return m_instance;
        }
    }

    public List<CharacterData> CharacterList
    {
        get
        {
            return m_characterList;
        }
    }

    public List<string> OwnedCharacterList
    {
        get
        {
            return m_ownedCharacterList;
        }
    }

    /// <summary>
    /// Reads the character data.
    /// </summary>
    void ReadCharacterData()
    {
        m_characterList = new List<CharacterData>();
        m_ownedCharacterList = new List<string>();
        

		TextAsset textFile = (TextAsset)Resources.Load("data/character");
        // Only '\n' is split on. A trailing '\r' from CRLF files is removed later by Trim, and a
        // line holding only '\r' or spaces is skipped as blank.
        string[] lines = textFile.text.Split(new char[]{'\n'});

        foreach (string line in lines)
        {
            // A line containing '#' anywhere is skipped, not only a line that starts with it.
            if(line.Contains("#") || string.IsNullOrWhiteSpace(line))
            {
                continue;
            }
            
            // Fields are name, nickname and price. Extra fields are ignored. Fewer than three
            // fields throw IndexOutOfRangeException, and a non-integer price makes int.Parse
            // throw. Example: "hero, Hero One, 250" gives name hero, nickname Hero One and price
            // 250.
            string[] data = line.Split(new char[]{','});
            
            string name = data[0].Trim();
			string nickName = data[1].Trim();
            int characterGoldValue = int.Parse(data[2].Trim());           
            
            CharacterData characterData = new CharacterData(name, nickName, characterGoldValue);
            m_characterList.Add(characterData);
			
			if(!string.IsNullOrEmpty(PlayerPrefs.GetString(KeyCharacterPurchased + name)))
			{
            	m_ownedCharacterList.Add(name);
				
			}
        }
		// The currently selected character is recorded as owned every time the catalogue loads. If
		// its key was already stored, its name is now in the owned list twice.
		BuyCharacter(Globals.SelectedCharacter);
    }

    /// <summary>
    /// FindIndex returns -1 for an unknown name, and indexing with -1 throws
    /// ArgumentOutOfRangeException. GetCharacterNickName behaves the same way.
    /// </summary>
    public int GetCharacterPrice(string characterName)
    {
        int indexInList = m_characterList.FindIndex(
            delegate(CharacterData a) {
                return a.CharacterName == characterName;
            }
        );

        return m_characterList[indexInList].CharacterGoldValue;
    }

	public string GetCharacterNickName(string characterName)
    {
        int indexInList = m_characterList.FindIndex(
            delegate(CharacterData a) {
                return a.CharacterName == characterName;
            }
        );

        return m_characterList[indexInList].CharacterNickName;
    }

    public string GetCharacterName(int index)
    {
        return m_characterList[index].CharacterName;
    }
	
	/// <summary>
	/// Saves the ownership key and appends the name without checking for an existing entry. Coins
	/// are not touched here; the caller deducts them, as CharacterSelectionScreen does.
	/// </summary>
	public void BuyCharacter(string characterName)
	{
		PlayerPrefs.SetString(KeyCharacterPurchased + characterName, characterName);
		m_ownedCharacterList.Add(characterName);
	}
	
}
